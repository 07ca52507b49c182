/*
 * Declares the dialogs a UI layer must provide and keeps its single instance in Current; a second
 * construction throws. Handled binds a DialogSender's dialog events to these methods, so code
 * holding only the sender can open them.
 */
using At.Application.Model;
using System;
using System.Windows;

namespace At.Application.Core.Manager
{
    public abstract class DialogManagerBase
    {
        /// <summary>
        /// Protected, yet still reachable by callers through the ChooseFolderDialog event wired in
        /// Handled.
        /// </summary>
        protected abstract void ChooseFolderDialog(Action<string> pathresultcallback);

        public abstract void SaveFileDialog(string extension, string defaultName, Action<string> pathResultCallback);
        public abstract void OpenFileDialog(string extension, Action<string> pathResultCallback);
        public abstract void ShowMessage(string message, string caption);
        public abstract void ShowAlert(string message, string caption);
        public abstract void ShowAlert(FrameworkElement content, string caption);
        public abstract int ShowCustomAlert(string message, string caption, string[] buttonsText);
        public abstract void ShowQuestion(string message, string caption, MessageBoxResult[] buttonsRequired, Action<MessageBoxResult> resultCallback);
        public abstract void ShowContentQuestion(FrameworkElement content, string caption, MessageBoxResult[] buttonsRequired, Action<MessageBoxResult> resultCallback);
        public abstract MessageBoxResult ShowQuestionDialog(string message, string caption, MessageBoxResult[] buttonsRequired);

        public static DialogManagerBase Current { get; private set; }
        protected DialogManagerBase()
        {
            if (Current != null)
            {
                throw new Exception("DialogManager object can bee one");
            }
            Current = this;
        }

        /// <summary>
        /// Every handler is removed before being added, so repeated calls for the same sender leave
        /// one subscription per event. ShowAlert is bound to both ShowAlert and
        /// ShowAllertWithContent, and the compiler picks the string or FrameworkElement overload
        /// from each event's delegate type.
        /// </summary>
        public void Handled(DialogSender dialogSender)
        {
            if(dialogSender == null)
            {
                throw new ArgumentNullException(nameof(dialogSender));
            }
            dialogSender.SaveFileDialog -= SaveFileDialog;
            dialogSender.OpenFileDialog -= OpenFileDialog;
            dialogSender.ShowQuestion -= ShowQuestion;
            dialogSender.ShowContntQuestion -= ShowContentQuestion;
            dialogSender.ShowAlert -= ShowAlert;
            dialogSender.ShowCustomAlert -= ShowCustomAlert;
            dialogSender.ShowMessage -= ShowMessage;
            dialogSender.ChooseFolderDialog -= ChooseFolderDialog;
            dialogSender.ShowAllertWithContent -= ShowAlert;
            
            dialogSender.SaveFileDialog += SaveFileDialog;
            dialogSender.OpenFileDialog += OpenFileDialog;
            dialogSender.ShowQuestion += ShowQuestion;
            dialogSender.ShowAlert += ShowAlert;
            dialogSender.ShowAllertWithContent += ShowAlert;
            dialogSender.ShowCustomAlert += ShowCustomAlert;
            dialogSender.ShowMessage += ShowMessage;
            dialogSender.ChooseFolderDialog += ChooseFolderDialog;
            // ShowQuestionDialog returns a result and is handed over through SetShowQuestionDialog
            // rather than subscribed to an event.
            dialogSender.SetShowQuestionDialog(ShowQuestionDialog);
            dialogSender.ShowContntQuestion += ShowContentQuestion;

        }

    }
}

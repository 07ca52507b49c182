/*
 * Connects code that needs dialogs with the UI that shows them. Callers use the On... methods, and
 * the UI subscribes to the matching events. Most requests return their answer through a callback,
 * so if nothing is subscribed, the request is dropped and the callback never runs. Two requests
 * return a value directly instead: custom alerts through the event's return value, and question
 * dialogs through a delegate set once by SetShowQuestionDialog.
 */
using System;
using System.Windows;

namespace At.Application.Model
{
    public class DialogSender : IDisposable
    {
        /// <summary>
        /// This is a single synchronous delegate rather than an event. It is assigned only through
        /// SetShowQuestionDialog and is not cleared by Dispose.
        /// </summary>
        private Func<string, string, MessageBoxResult[], MessageBoxResult> _questionDialog;

        public event ShowMessageEventHandler ShowMessage;

        public event ShowContentMessageEventHandler ShowAllertWithContent;

        public event ShowMessageEventHandler ShowAlert;

        public event ShowCustomMessageEventHandler ShowCustomAlert;

        public event SaveFileDialogEventHandler SaveFileDialog;

        public event OpenFileDialogEventHandler OpenFileDialog;

        public event ChooseFolderDialogEventHandler ChooseFolderDialog;

        public event ShowQuestionEventHandler ShowQuestion;

        public event ShowContentQuestionEventHandler ShowContntQuestion;

        public event ShowContentBottomEventHandler ShowContentBottom;
        
        /// <summary>
        /// Removes every event subscriber, so later On... calls become no-ops.
        /// </summary>
        public void Dispose()
        {
            ShowMessage = null;
            ShowAlert = null;
            SaveFileDialog = null;
            OpenFileDialog = null;
            ShowQuestion = null;
            ShowCustomAlert = null;
            ChooseFolderDialog = null;
            ShowAllertWithContent = null;
            ShowContntQuestion = null;
            ShowContentBottom = null;
        }

        public void OnShowMessage(string message,string caption)
        {
            var handler = ShowMessage;
            handler?.Invoke(message,caption);
        }
        public void OnShowAllertWithContent(FrameworkElement control, string caption)
        {
            var handler = ShowAllertWithContent;
            handler?.Invoke(control, caption);
        }

        public void OnShowAlert(string message, string caption)
        {
            var handler = ShowAlert;
            handler?.Invoke(message, caption);
        }

        /// <summary>
        /// Returns null when there is no subscriber. With several subscribers, the multicast invoke
        /// returns only the last handler's value.
        /// </summary>
        public int? OnShowCustomAlert(string message, string caption,string[] buttonsText)
        {
            return ShowCustomAlert?.Invoke(message, caption, buttonsText);
        }

        public void OnSaveFileDialog(string extenstion, string defaultname, Action<string> pathResultCallback)
        {
            var handler = SaveFileDialog;
            handler?.Invoke(extenstion, defaultname, pathResultCallback);
        }

        public void OnOpenFileDialog(string extenstion, Action<string> pathResultCallback)
        {
            var handler = OpenFileDialog;
            handler?.Invoke(extenstion, pathResultCallback);
        }

        public void OnChooseFolderDialog(Action<string> pathResultCallback)
        {
            var handler = ChooseFolderDialog;
            handler?.Invoke(pathResultCallback);
        }

        /// <summary>
        /// The answer arrives through resultCallback, which is invoked only by a subscribed
        /// handler.
        /// </summary>
        public void OnShowQuestion(string message, string caption, MessageBoxResult[] buttonsrequired, Action<MessageBoxResult> resultCallback)
        {
            ShowQuestion?.Invoke(message, caption, buttonsrequired, resultCallback);
        }
        /// <summary>
        /// This overload shows a FrameworkElement instead of text and is routed to the separate
        /// ShowContntQuestion event.
        /// </summary>
        public void OnShowQuestion(FrameworkElement content, string caption, MessageBoxResult[] buttonsrequired, Action<MessageBoxResult> resultCallback)
        {
            ShowContntQuestion?.Invoke(content, caption, buttonsrequired, resultCallback);
        }
        /// <summary>
        /// Blocks for an answer from the delegate set by SetShowQuestionDialog, and returns null
        /// when no delegate has been set.
        /// </summary>
        public MessageBoxResult? OnShowQuestionDialog(string message, string caption, MessageBoxResult[] buttonsrequired)
        {
            return _questionDialog?.Invoke(message, caption, buttonsrequired);
        }

        public void SetShowQuestionDialog(Func<string, string, MessageBoxResult[], MessageBoxResult> questionDialog)
        {
            // Each call replaces the previous delegate, and passing null makes
            // OnShowQuestionDialog return null.
            _questionDialog = questionDialog;
        }

        public void SetContentBottom(FrameworkElement content, Action closeCallback)
        {
            ShowContentBottom?.Invoke(content, closeCallback);
        }
    }
}

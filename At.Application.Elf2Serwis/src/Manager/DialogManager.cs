/*
 * Gives the rest of the program one shared entry point, Current, for message boxes, questions and
 * file dialogs. Each call is passed unchanged to a DialogSender, which must first be supplied
 * through SetSender. Until then, and again after Dispose clears it, every forwarding call fails
 * with a NullReferenceException. Results come back through callbacks or, for OnShowQuestionDialog,
 * as a return value.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using At.Application.Model;

namespace At.Application.Elf2Serwis.Manager
{
    public class DialogManager : IDisposable
    {
        #region Fields
        /// <summary>
        /// Set only by SetSender and cleared by Dispose. Every dialog call goes through it.
        /// </summary>
        private DialogSender _sender;
        #endregion
        #region Properties
        public static DialogManager Current => _current ?? (_current = new DialogManager());
        private static DialogManager _current;
        #endregion
        #region Public methods
        public void OnShowAlert(FrameworkElement control, string caption)
        {
            _sender.OnShowAllertWithContent(control, caption);
        }
        /// <summary>
        /// Replaces any earlier sender without disposing it.
        /// </summary>
        public void SetSender(DialogSender sender)
        {
            _sender=sender;
        }
        public void OnShowMessage(string message, string caption)
        {
            _sender.OnShowMessage(message, caption);
        }
        public void OnShowAlert(string message, string caption)
        {
            _sender.OnShowAlert(message, caption);
        }
        public void OnSaveFileDialog(string extenstion, string defaultname, Action<string> pathResultCallback)
        {
            _sender.OnSaveFileDialog(extenstion, defaultname, pathResultCallback);
        }
        public void OnOpenFileDialog(string extenstion, Action<string> pathResultCallback)
        {
            _sender.OnOpenFileDialog(extenstion, pathResultCallback);
        }
        public void OnShowQuestion(string message, string caption, MessageBoxResult[] buttonsrequired, Action<MessageBoxResult> resultCallback)
        {
            _sender.OnShowQuestion(message, caption, buttonsrequired, resultCallback);
        }
        public void OnShowQuestion(FrameworkElement content, string caption, MessageBoxResult[] buttonsrequired, Action<MessageBoxResult> resultCallback)
        {
            _sender.OnShowQuestion(content, caption, buttonsrequired, resultCallback);
        }
        /// <summary>
        /// The sender's result is returned directly. The nullable type lets the sender report that
        /// no answer was given.
        /// </summary>
        public MessageBoxResult? OnShowQuestionDialog(string message, string caption, MessageBoxResult[] buttonsrequired)
        {
            return _sender.OnShowQuestionDialog(message, caption, buttonsrequired);
        }
        public void SetShowQuestionDialog(Func<string, string, MessageBoxResult[], MessageBoxResult> questionDialog)
        {
            _sender.SetShowQuestionDialog(questionDialog);
        }
        /// <summary>
        /// Disposes the sender but keeps this shared instance, so SetSender must run again before
        /// any further dialog call.
        /// </summary>
        public void Dispose()
        {
            _sender.Dispose();
            _sender = null;
        }
        #endregion
        #region Private methods
        #endregion

    }
}

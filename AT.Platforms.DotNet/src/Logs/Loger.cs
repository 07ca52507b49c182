/*
 * Logs text messages, either by redirecting Console output into a TextStreamWriter or by writing
 * to that writer directly, and raises AddNewLog for every message. Each Write and WriteLine
 * overload funnels into WriteLine(KeyValuePair<string, string>, bool), where the key is handed to
 * the writer with the text as value. A message whose text contains "exception" in any letter case
 * is written a second time under "error_" plus the original key. UpdateFileNames swaps the writer
 * at run time, and Dispose releases it.
 */
namespace AT.Platforms.DotNet.Logs
{
    using System;
    using System.Collections.Generic;
    using System.IO;

    using AT.Core;

    public class Loger : DisposableBase
    {
        public delegate void AddNewLogEventHandler(string msg);

        /// <summary>
        ///     Folder for log files
        /// </summary>
        public string LogDir;

        /// <summary>
        ///     Name of log files
        /// </summary>
        public string LogFileName;

        /// <summary>
        /// Chooses the write path: true sends messages through Console.Out, which the folder
        /// constructors point at the writer; false writes to the writer directly.
        /// </summary>
        private readonly bool _isConsoleOut;

        /// <summary>
        /// Null after the constructors that take no folder; non-console messages then reach only
        /// AddNewLog subscribers.
        /// </summary>
        private TextStreamWriter _textStreamWriter;

        public event AddNewLogEventHandler AddNewLog;

        /// <summary>
        /// Delegates to the FileWriter; it reads false and ignores sets while there is no writer.
        /// </summary>
        public bool IsSuspended
        {
            get
            {
                return this._textStreamWriter != null && this._textStreamWriter.IsSuspended;
            }
            set
            {
                if (this._textStreamWriter != null)
                {
                    this._textStreamWriter.IsSuspended = value;
                }
            }
        }

        public Loger(bool isConsoleOut)
        {
            _isConsoleOut = isConsoleOut;
        }

        /// <summary>
        /// Defaults to console mode with no writer, so messages go to whatever Console.Out
        /// currently is.
        /// </summary>
        public Loger()
        {
            _isConsoleOut = true;
        }

        /// <summary>
        /// </summary>
        /// <param name="logDir">
        ///     Folder for log files
        /// </param>
        /// <param name="logFileName">
        ///     Name of log file
        /// </param>
        /// <param name="fileExtension"></param>
        /// <param name="isConsoleOut">
        ///     True  - log passed to Console.Writeline
        ///     False - all messages are written to
        ///     the log file.
        /// </param>
        public Loger(string logDir, string logFileName, string fileExtension, bool isConsoleOut, bool dateFolder)
            : this(logDir, logFileName, fileExtension, isConsoleOut, dateFolder, false)
        {
        }

        public Loger(
            string logDir,
            string logFileName,
            string fileExtension,
            bool isConsoleOut,
            bool dateFolder,
            bool dateWithinMonth)
        {
            this._isConsoleOut = isConsoleOut;

            // Checked before any writer is made, so a bad name leaves no writer behind.
            if (string.IsNullOrEmpty(logFileName))
            {
                throw new ArgumentNullException("logFileName");
            }

            if (string.IsNullOrEmpty(logDir))
            {
                throw new ArgumentNullException("logDir");
            }

            // Only the folder reaches the FileWriter; LogFileName is used later as the key of each
            // message.
            var fileWriter = new FileWriter(logDir, dateFolder, dateWithinMonth, fileExtension);
            this._textStreamWriter = new TextStreamWriter(fileWriter);

            this.LogFileName = logFileName;
            this.LogDir = logDir;

            if (this._isConsoleOut)
            {
                // Synchronized serializes concurrent Console writes into the one writer.
                Console.SetOut(TextWriter.Synchronized(this._textStreamWriter));
            }
        }

        public Loger(string logFilePath, string logFileName, bool isConsoleOut)
            : this(logFilePath, logFileName, "log", isConsoleOut, false)
        {
        }

        public Loger(
            AddNewLogEventHandler addNewLog,
            string logDir,
            string logFileName,
            string fileExtension,
            bool isConsoleOut,
            bool dateFolder)
            : this(addNewLog, logDir, logFileName, fileExtension, isConsoleOut, dateFolder, false)
        {
        }

        public Loger(
            AddNewLogEventHandler addNewLog,
            string logDir,
            string logFileName,
            string fileExtension,
            bool isConsoleOut,
            bool dateFolder,
            bool dateWithinMonth)
        {
            // Takes the folder and name without the empty checks that the other full constructor
            // makes.
            var fileWriter = new FileWriter(logDir, dateFolder, dateWithinMonth, fileExtension);
            this._textStreamWriter = new TextStreamWriter(fileWriter);

            this._isConsoleOut = isConsoleOut;
            this.AddNewLog = addNewLog;

            this.LogFileName = logFileName;
            this.LogDir = logDir;

            if (this._isConsoleOut)
            {
                Console.SetOut(TextWriter.Synchronized(this._textStreamWriter));
            }
        }

        /// <summary>
        ///     Please unsubscribe all subscribes from old writer if there are some
        /// </summary>
        /// <param name="logDir"></param>
        /// <param name="logFileName"></param>
        /// <param name="dateFolder"></param>
        /// <param name="dateWithinMonth"></param>
        /// <param name="fileExtension"></param>
        public void UpdateFileNames(
            string logDir,
            string logFileName,
            bool dateFolder,
            bool dateWithinMonth,
            string fileExtension)
        {
            // The new writer is installed and Console is redirected before the old writer is
            // disposed, so this method never leaves Console.Out on a disposed writer.
            var fileWriter = new FileWriter(logDir, dateFolder, dateWithinMonth, fileExtension);
            var oldWriter = this._textStreamWriter;
            this._textStreamWriter = new TextStreamWriter(fileWriter);
            this.LogDir = logDir;
            this.LogFileName = logFileName;

            if (this._isConsoleOut)
            {
                Console.SetOut(TextWriter.Synchronized(this._textStreamWriter));
            }

            if (oldWriter != null)
            {
                oldWriter.Dispose();
            }
        }

        public void Write(Exception exception)
        {
            // The key is the exception type name, not LogFileName. The text from GetExceptionText
            // always contains "Inner exception:", so every such entry is also copied under
            // "error_" plus the type name.
            this.WriteLine(new KeyValuePair<string, string>(exception.GetType().ToString(), GetExceptionText(exception)));
        }

        public void Write(string comment, Exception exception)
        {
            this.WriteLine(
                new KeyValuePair<string, string>(
                    exception.GetType().ToString(),
                    string.Format("{0}\r\n{1}", comment, GetExceptionText(exception))));
        }

        public void WriteLine(string format, bool addTimeStamp, params object[] parameters)
        {
            this.WriteLine(
                new KeyValuePair<string, KeyValuePair<string, object[]>>(
                    this.LogFileName,
                    new KeyValuePair<string, object[]>(format, parameters)),
                addTimeStamp);
        }

        public void WriteLine(string msg, bool addTimeStamp)
        {
            this.WriteLine(new KeyValuePair<string, string>(this.LogFileName, msg), addTimeStamp);
        }

        public void WriteLine(string msg)
        {
            this.WriteLine(new KeyValuePair<string, string>(this.LogFileName, msg), true);
        }

        public void WriteLine(KeyValuePair<string, KeyValuePair<string, object[]>> msg, bool addTimeStamp)
        {
            // string.Format throws FormatException if the placeholders and parameters do not
            // match.
            this.WriteLine(new KeyValuePair<string, string>(msg.Key, string.Format(msg.Value.Key, msg.Value.Value)), addTimeStamp);
        }

        public void WriteLine(KeyValuePair<string, string> fileNameAndMsg, bool addTimeStamp)
        {
            // When Console.Out is this writer's redirect, Console.WriteLine reaches
            // TextStreamWriter.WriteLine(string), which uses the key "log" and always adds a
            // timestamp, whatever key and flag were passed. Example: WriteLine("port open")
            // becomes a "log" entry; only the "error_" copy keeps the given key and flag.
            if (this._isConsoleOut)
            {
                if (fileNameAndMsg.Value != null && fileNameAndMsg.Value.ToLower().Contains("exception")
                    && this._textStreamWriter != null)
                {
                    this._textStreamWriter.WriteLine(
                        new KeyValuePair<string, string>(
                            string.Format("error_{0}", fileNameAndMsg.Key),
                            fileNameAndMsg.Value),
                        addTimeStamp);
                }

                Console.WriteLine(fileNameAndMsg.Value);
            }
            else if (this._textStreamWriter != null)
            {
                if (fileNameAndMsg.Value != null && fileNameAndMsg.Value.ToLower().Contains("exception"))
                {
                    this._textStreamWriter.WriteLine(
                        new KeyValuePair<string, string>(
                            string.Format("error_{0}", fileNameAndMsg.Key),
                            fileNameAndMsg.Value),
                        addTimeStamp);
                }

                this._textStreamWriter.WriteLine(fileNameAndMsg, addTimeStamp);
            }

            // Raised in both modes, even with no writer; subscribers get only the text, without
            // the key.
            this.OnAddNewLog(fileNameAndMsg.Value);
        }

        public void WriteLine(KeyValuePair<string, string> fileNameAndMsg)
        {
            this.WriteLine(fileNameAndMsg, true);
        }

        protected virtual void OnAddNewLog(string msg)
        {
            var handler = this.AddNewLog;
            if (handler != null)
            {
                handler(msg);
            }
        }

        protected override void Dispose(bool disposing)
        {
            // Disposing the writer also disposes its FileWriter; clearing AddNewLog drops every
            // subscriber.
            if (this._textStreamWriter != null)
            {
                this._textStreamWriter.Dispose();
            }

            this.AddNewLog = null;
            base.Dispose(disposing);
        }

        private string GetExceptionText(Exception exception)
        {
            // Ends the recursion over inner exceptions, so the last link of the chain prints NULL.
            if (exception == null)
            {
                return "NULL";
            }

            return string.Format(
                "\r\n--------------------\r\nError Message: {0}\r\nError stack trace:\r\n{1}\r\n\r\nInner exception:\r\n{2}\r\n\r\n--------------------\r\n",
                exception.Message,
                exception.StackTrace,
                GetExceptionText(exception.InnerException));
        }
    }
}

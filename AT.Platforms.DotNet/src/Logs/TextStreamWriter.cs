/*
 * A TextWriter that turns each written string into a key and message pair and hands it to a
 * FileWriter, which it owns and disposes along with itself. Only the string overloads of Write and
 * WriteLine are overridden. Both use the key "log" and add a timestamp, so Write never joins text
 * onto a line and each call becomes its own entry.
 */
namespace AT.Platforms.DotNet.Logs
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Text;

    public class TextStreamWriter : TextWriter
    {
        private readonly FileWriter _fileWriter;

        /// <summary>
        /// When overridden in a derived class, returns the character encoding in which the output is written.
        /// </summary>
        /// <returns>
        /// The character encoding in which the output is written.
        /// </returns>
        public override Encoding Encoding
        {
            get
            {
                return Encoding.UTF8;
            }
        }

        public bool IsSuspended
        {
            get
            {
                return this._fileWriter.IsSuspended;
            }
            set
            {
                this._fileWriter.IsSuspended = value;
            }
        }

        public TextStreamWriter(FileWriter fileWriter)
        {
            this._fileWriter = fileWriter;
        }

        public override void Write(string value)
        {
            this.WriteLine(new KeyValuePair<string, string>("log", value), true);
        }

        public void WriteLine(KeyValuePair<string, string> msg, bool addTimeStamp)
        {
            // The timestamp is local time as hours, minutes, seconds and milliseconds followed by
            // a space, for example "09:05:03.042 ready".
            this._fileWriter.Add(
                addTimeStamp
                    ? new KeyValuePair<string, string>(msg.Key, string.Format("{0} {1}", DateTime.Now.ToString("HH:mm:ss.fff"), msg.Value))
                    : msg);
        }

        public override void WriteLine(string value)
        {
            this.WriteLine(new KeyValuePair<string, string>("log", value), true);
        }

        protected override void Dispose(bool disposing)
        {
            // The FileWriter is disposed too, so a caller must not keep using the FileWriter it
            // passed in.
            base.Dispose(disposing);
            if (this._fileWriter != null)
            {
                this._fileWriter.Dispose();
            }
        }
    }
}

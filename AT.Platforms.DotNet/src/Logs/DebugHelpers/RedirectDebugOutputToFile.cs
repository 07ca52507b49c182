/*
 * Routes System.Diagnostics.Debug output into log files for as long as an instance lives. The
 * constructor builds a FileWriter, wraps it in a TextStreamWriter and a trace listener, and
 * registers that listener. Dispose unregisters the listener and disposes in reverse order; its
 * null checks make a second call harmless.
 */
namespace AT.Platforms.DotNet.Logs.DebugHelpers
{
    using System;
    using System.Diagnostics;

    public class RedirectDebugOutputToFile : IDisposable
    {
        private FileWriter _fileWriter;

        private TextStreamWriter _streamWriter;

        private TextWriterTraceListener _traceListener;

        public RedirectDebugOutputToFile(string filePath, bool dateFolder, bool dateWithinMonth, string fileExtension)
        {
            this._fileWriter = new FileWriter(filePath, dateFolder, dateWithinMonth, fileExtension);
            this._streamWriter = new TextStreamWriter(this._fileWriter);
            this._traceListener = new TextWriterTraceListener(this._streamWriter);
            Debug.Listeners.Add(this._traceListener);
        }

        public void Dispose()
        {
            if (this._traceListener != null)
            {
                Debug.Listeners.Remove(this._traceListener);
                this._traceListener.Dispose();
                this._traceListener = null;
            }

            if (this._streamWriter != null)
            {
                this._streamWriter.Dispose();
                this._streamWriter = null;
            }

            // The FileWriter was already disposed through the stream writer, so the reference is
            // only released here.
            this._fileWriter = null;
        }
    }
}

/*
 * Queues key/value pairs, where the key picks the target file and the value is one line of text,
 * and a background thread started by the constructor drains and writes them. Add and that thread
 * share the queue, and each access locks on it. WriteToFile builds the folder and file names from
 * the current clock, groups the lines by key and writes each group through one StreamWriter.
 * Dispose stops the loop, writes anything still queued on the calling thread, then clears the
 * queue and drops it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using SIO = System.IO;
using System.Threading;

namespace AT.Platforms.DotNet.Logs
{
    public class FileWriter : IDisposable
    {
		private readonly bool _dateFolder;
        private readonly bool _dateWithinMonth;
        private readonly string _fileExtension;
        /// <summary>
        /// Keeps StartThread looping; Dispose clears it.
        /// </summary>
        private bool _backgrounThreadDo;
        private string _fileDir;
        private Queue<KeyValuePair<string, string>> _queue;
        private readonly object _writeLock = new object();

        /// <summary>
        /// While true, Add silently drops new messages, but entries already queued are still
        /// written.
        /// </summary>
        public bool IsSuspended
        {
            get;
            set;
        }

        public FileWriter(string filePath, bool dateFolder, bool dateWithinMonth, string fileExtension)
        {
            _fileDir = filePath;
			_dateFolder = dateFolder;
            _fileExtension = fileExtension;
            _dateWithinMonth = dateWithinMonth;
            _queue = new Queue<KeyValuePair<string, string>>();

            // A background thread does not keep the process alive, so pending entries depend on
            // Dispose being called.
            Thread thread = new Thread(StartThread);
            thread.IsBackground = true;

            _backgrounThreadDo = true;
            thread.Start();
        }

        ~FileWriter()
        {
            Dispose(false);
        }

        /// <summary>
        /// All exceptions are swallowed, so a caller never sees a logging failure.
        /// </summary>
        public void Add(KeyValuePair<string, string> msg)
        {
            try
            {
                if (IsSuspended == false)
                {
                    lock (_queue)
                    {
                        _queue.Enqueue(msg);
                    }
                }
            }
            // ReSharper disable EmptyGeneralCatchClause
            catch { }
            // ReSharper restore EmptyGeneralCatchClause
        }

        public void Dispose()
        {
            try
            {
                Dispose(true);
                GC.SuppressFinalize(this);
            }
            // ReSharper disable EmptyGeneralCatchClause
            catch { }
            // ReSharper restore EmptyGeneralCatchClause
        }

        /// <summary>
        /// Pending entries are flushed only when disposing is true; the finalizer path just stops
        /// the loop and releases the fields.
        /// </summary>
        public virtual void Dispose(bool disposing)
        {
            _backgrounThreadDo = false;
            lock (_writeLock)
            {
                if (disposing)
                {
                    if (_queue != null)
                    {
                        lock (_queue)
                        {
                            List<KeyValuePair<string, string>> list = _queue.ToList();
                            if (list.Any())
                            {
                                WriteToFile(list);
                            }
                        }
                        lock (_queue)
                        {
                            _queue.Clear();
                        }
                    }
                }
                _fileDir = null;
                if (_queue != null)
                {
                    lock (_queue)
                    {
                        _queue = null;
                    }
                }
            }
        }

        public void StartThread()
        {
            while (_backgrounThreadDo)
            {
                try
                {
                    List<KeyValuePair<string, string>> lines = new List<KeyValuePair<string, string>>();
                    int i = 0;
                    lock (_writeLock)
                    {
                        lock (_queue)
                        {
                            // Taking at most 1000 entries per pass keeps the lock short, so Add is not
                            // held up by a long drain.
                            while (_queue != null && (_queue.Any() && i < 1000))
                            {
                                lines.Add(_queue.Dequeue());
                                i++;
                            }
                        }
                        if (lines.Any())
                        {
                            WriteToFile(lines);
                            lines.Clear();
                        }
                    }
                    if (i == 0)
                        Thread.Sleep(1000);
                    lines.Clear();

                    if (i < 1000)
                        Thread.Sleep(1000);
                }
                // ReSharper disable EmptyGeneralCatchClause
                catch { }
                // ReSharper restore EmptyGeneralCatchClause
            }
        }

        private void WriteToFile(IEnumerable<KeyValuePair<string, string>> lines)
        {
			StringBuilder sb = new StringBuilder();
			sb.Append(_fileDir);

			string fileCompleteDir;
			// With _dateWithinMonth true, the folder is the month number and files are named by
			// day, so key "app" on the 5th of March goes to "\03\app_05"; otherwise both use
			// yyyy-MM-dd.
			if (_dateFolder)
				fileCompleteDir = string.Format("{0}{1}", _fileDir, _dateFolder ? string.Format(@"\{0}", _dateWithinMonth ? DateTime.Now.ToString("MM") : DateTime.Now.ToString("yyyy-MM-dd")) : "");
			else
				fileCompleteDir = _fileDir;
			if (!SIO.Directory.Exists(fileCompleteDir))
				SIO.Directory.CreateDirectory(fileCompleteDir);
            
			var fileGroups = lines.GroupBy(e => e.Key).ToList();
			foreach (var fileGroup in fileGroups)
			{
				string fileName = string.Format("{0}_{1}", fileGroup.Key, _dateWithinMonth ? DateTime.Now.ToString("dd") : DateTime.Now.ToString("yyyy-MM-dd"));

				// Colons are stripped from the key because Windows file names cannot contain them.
				string finalTextFile = string.Format(@"{0}\{1}.{2}", fileCompleteDir, fileName.Replace(":", ""), _fileExtension);
				bool append = false;
				// An existing file is appended to only if it was last written in the current month
				// number; otherwise the StreamWriter overwrites it, so a day-named file reused in
				// a later month starts over.
				if (SIO.File.Exists(finalTextFile) && SIO.File.GetLastWriteTime(finalTextFile).Month == DateTime.Now.Month)
					append = true;

				using (SIO.StreamWriter writer = new SIO.StreamWriter(finalTextFile, append))
				{
					var strLines = fileGroup.Select(e => e.Value);
					foreach (var line in strLines)
						writer.WriteLine(line);
				}
			}
        }
    }
}

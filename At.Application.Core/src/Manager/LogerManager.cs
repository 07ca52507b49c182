/*
 * Collects log entries from senders and from the exception and trace helpers, queues the ones
 * meant for files, and a background loop appends them to text files grouped by directory and by a
 * file name built from a date prefix and the log key. The first access to Current builds the
 * instance, starts that loop and registers the exception and trace definitions. Registered
 * external definitions are kept in a separate queue, and LoggerSender_ExternalLogSend passes them
 * to ExternalLogsManager one at a time behind an AutoResetEvent gate. Dispose only sets a flag:
 * the file loop stops once its queue is empty, and later external sends are skipped.
 */
using At.Application.Model.Logs;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.Eventing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;

namespace At.Application.Core.Manager
{
    public class LogerManager : IDisposable
    {
        #region Event
        /// <summary>
        /// Raised for every entry passed to LoggerSender_LogSend, whether or not it is also queued
        /// for a file.
        /// </summary>
        public event LogEventHandler LogSend;
        public event RegistrationLogEventHandler RegistrationLog;
        #endregion
        #region Field
        /// <summary>
        /// ProcessFileLog swaps this reference for a new queue under the lock, so each pass owns
        /// the batch it took and never shares it with writers.
        /// </summary>
        private Queue<Log> _fileLog = new Queue<Log>();
        /// <summary>
        /// Holds one definition per LogKey; nothing in this class dequeues from it, so every send
        /// pass walks all registered definitions.
        /// </summary>
        private Queue<IDefinitionExternalLog> _externalLogs = new Queue<IDefinitionExternalLog>();
        /// <summary>
        /// Created signaled so the first WaitOne passes at once; after that it lets only one
        /// SendLogs call run at a time across overlapping send tasks.
        /// </summary>
        private AutoResetEvent _resetEvent;
        private const string Ext = ".txt";
        private static LogerManager _current;
        private static readonly object _currentLock = new object();
        #endregion
        #region Property
        /// <summary>
        /// Used both as a folder segment in LogFolderPath and as the event log name when an event
        /// source is created.
        /// </summary>
        private static string Company => (Assembly.GetEntryAssembly()?.GetCustomAttributes(typeof(AssemblyCompanyAttribute), true)[0] as AssemblyCompanyAttribute)?.Company;
        private static string ProductName => GetProdctName();
        /// <summary>
        /// For company "C" and product "P" this gives "C\P\Logs", which LogFolderPath places under
        /// LocalApplicationData.
        /// </summary>
        private static string LogFolderName => Path.Combine(Company, ProductName, "Logs");
        public static string LogFolderPath => Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), LogFolderName);
        public static LogerManager Current
        {
            get
            {
                // The lock ensures two threads on first access cannot each build an instance and
                // start two file loops.
                lock (_currentLock)
                    return _current ?? (_current = new LogerManager());
            }
        }
        #endregion
        #region Constructors
        /// <summary>
        /// Read by the file loop and the external send path; once true, the loop exits on its next
        /// empty pass.
        /// </summary>
        private bool _disposable;
        private LogerManager()
        {
            _resetEvent = new AutoResetEvent(true);
            Task.Factory.StartNew(ProcessFileLog);
            LoggerSender_RegistrationLog(new ExeptionLog());
            LoggerSender_RegistrationLog(new TraceLog());
        }
        #endregion
        #region Methods
        #region Public
        /// <summary>
        /// After clearing, the next Current call builds a fresh instance with its own background
        /// loop.
        /// </summary>
        public static void DispiseInstance()
        {
            _current.Dispose();
            _current = null;
        }

        public void HandleLogerSender(LogerSender loggerSender, bool on = true)
        {
            if (loggerSender == null)
                throw new ArgumentNullException(nameof(loggerSender));

            // Removing before adding keeps repeated calls from subscribing the same handler twice.
            loggerSender.RegistrationLog -= LoggerSender_RegistrationLog;
            loggerSender.LogSend -= LoggerSender_LogSend;
            loggerSender.ExternalLogSend -= LoggerSender_ExternalLogSend;

            loggerSender.RegistrationLog += LoggerSender_RegistrationLog;
            loggerSender.LogSend += LoggerSender_LogSend;
            loggerSender.ExternalLogSend += LoggerSender_ExternalLogSend;
            // With on false, the sender ends up with none of these handlers attached.
            if (!on)
            {
                loggerSender.RegistrationLog -= LoggerSender_RegistrationLog;
                loggerSender.LogSend -= LoggerSender_LogSend;
                loggerSender.ExternalLogSend -= LoggerSender_ExternalLogSend;
            }
        }
        public void ExeptionLogSend(object sender, Exception ex)
        {
            var exeptionLog = new ExeptionLog(sender, ex);
            LoggerSender_LogSend(exeptionLog);
            // The event source is the sender's assembly name, falling back to ProductName when
            // sender is null.
            LogSystemEvent(sender?.GetType()?.Assembly?.GetName()?.Name ?? ProductName, exeptionLog.Content, EventLogEntryType.Error);
        }

        public void TraceLogSend(object sender, string processName, string traceInfo)
        {
            LoggerSender_LogSend(new TraceLog(processName, traceInfo));
        }
        public void LogSystemEvent(string logSource, string msg, EventLogEntryType logType)
        {
            try
            {
                // A missing source is created under the log named by Company; any failure here is
                // written to the console and not thrown.
                if (!EventLog.SourceExists(logSource))
                    EventLog.CreateEventSource(logSource, Company);
                EventLog.WriteEntry(logSource, msg, logType);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.ToString());
            }
        }

        public void Dispose()
        {
            _disposable = true;
        }
        #endregion

        #region Handle

        internal void LoggerSender_ExternalLogSend()
        {
            if (_disposable)
                return;
            // Runs on a worker task, so the caller returns before any logs are sent.
            Task.Factory.StartNew(() =>
            {
                IDefinitionExternalLog[] externalLogs;
                lock (_externalLogs)
                    externalLogs = _externalLogs.ToArray();
                foreach (var extrenalLog in externalLogs)
                {

                    try
                    {
                        _resetEvent.WaitOne();
                        ExternalLogsManager.Current.SendLogs(extrenalLog.LogKey, extrenalLog.DirectoryPath, extrenalLog.DeleteDirectoryAfterSend);
                        _resetEvent.Set();
                    }
                    catch (Exception ex)
                    {
                        // Signaling again here releases the gate so a failed send does not block
                        // later sends.
                        _resetEvent.Set();
                        // The exception message picks one of three fixed trace entries, which go
                        // through the normal file and LogSend path.
                        switch (ex.Message)
                        {
                            case "ExternalLogsManager;SendZipFileError":
                                Current.TraceLogSend(this, "Wysyłka zipowanych logów", "Połączenie z web serwisem nie powiodło się.");
                                break;
                            case "ExternalLogsManager;CreateZipFileError":
                                Current.TraceLogSend(this, "Wysyłka zipowanych logów", "Spakowanie plików nie powiodło się.");
                                break;
                            default:
                                Current.TraceLogSend(this, "Wysyłka zipowanych logów", "Wysyłka nie podwiodła się.");
                                break;
                        }
                    }
                }
            });
        }

        protected virtual void OnRegistrationAditional(IDefinitionLog log)
        {
            RegistrationLog?.Invoke(log);
        }

        internal void LoggerSender_RegistrationLog(IDefinitionLog definitionLog)
        {

            // External definitions are queued by key, a duplicate key is dropped, and
            // RegistrationLog is not raised for them.
            if (definitionLog is IDefinitionExternalLog)
            {
                lock (_externalLogs)
                {
                    if (_externalLogs.FirstOrDefault(x => x.LogKey == definitionLog.LogKey) == null)
                        _externalLogs.Enqueue(definitionLog as IDefinitionExternalLog);
                }
                return;
            }
            // A null argument does not match the type test above, so it reaches this throw.
            if (definitionLog == null)
                throw new ArgumentNullException(nameof(definitionLog));
            OnRegistrationAditional(definitionLog);
        }

        #endregion
        #region Private
        /// <summary>
        /// A non-empty ApplicationName takes precedence over the entry assembly's product
        /// attribute.
        /// </summary>
        private static string GetProdctName() => string.IsNullOrEmpty(ConntentManagerBase.Current?.CurrentMain?.ApplicationName)
            ? (Assembly.GetEntryAssembly()?.GetCustomAttributes(typeof(AssemblyProductAttribute), true)[0] as AssemblyProductAttribute)?.Product
            : ConntentManagerBase.Current.CurrentMain.ApplicationName;

        private void LoggerSender_LogSend(Log logBase)
        {
            if (logBase == null)
                throw new ArgumentNullException(nameof(logBase));
            // Only file-log entries are written to disk by ProcessFileLog.
            if (logBase is IDefinitionFileLog)
            {
                lock (_fileLog)
                {
                    _fileLog.Enqueue(logBase);
                }
            }
            LogSend?.Invoke(logBase);
        }


        private void ProcessFileLog()
        {
            while (true)
            {
                Queue<Log> logs;
                lock (_fileLog)
                {
                    logs = _fileLog;
                    _fileLog = new Queue<Log>();
                }

                // An empty pass sleeps 500 ms, which sets how soon new entries are written.
                if (logs.Count == 0)
                {
                    if (_disposable)
                        break;
                    Thread.Sleep(500);
                    continue;
                }
                foreach (var keyFileLog in logs.GroupBy(gb => gb.LogKey))
                {
                    // One task per key group lets different keys be written in parallel.
                    Task.Factory.StartNew(() => { ProcessFileLog(keyFileLog.Key, keyFileLog); });
                }
            }
        }

        private void ProcessFileLog(string logKey, IEnumerable<Log> fileLogs)
        {
            try
            {
                // Entries are grouped first by target directory and then by file name, so each
                // file is opened once per batch.
                foreach (var directories in fileLogs.GroupBy(s => GetDirectoryPath(s)))
                {
                    if (!Directory.Exists(directories.Key))
                        Directory.CreateDirectory(directories.Key);
                    foreach (var files in directories.GroupBy(gb => GetFileName(gb)))
                    {
                        string path = Path.Combine(directories.Key, $"{files.Key}{Ext}");
                        // Tasks for different keys, or for the same key from later passes, can run
                        // together; this lock makes only one of them write to a file at a time.
                        lock (this)
                        {
                            using (var streamWriter = new StreamWriter(path, true))
                            {
                                foreach (var content in files)
                                {
                                    streamWriter.WriteLine(content.Content);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Write failures go to the event log under ProductName; if that also fails, they
                // go to the console.
                try
                {
                    if (!EventLog.SourceExists(ProductName))
                        EventLog.CreateEventSource(ProductName, Company);
                    EventLog.WriteEntry(ProductName, $"Błąd zapisu logów {Environment.NewLine} ======== Exception======{Environment.NewLine} {ex} ", EventLogEntryType.Error);
                }
                catch (Exception iex)
                {
                    Console.WriteLine(iex.ToString());
                }
            }
        }


        /// <summary>
        /// For a Day-fragmented entry with key "Trace" in year Y, month 3, day 5, this gives
        /// "Y.03.5_Trace", and ".txt" is added later.
        /// </summary>
        private object GetFileName(IDefinitionLog log)
        {
            var name = log.LogKey;
            if (log is IDefinitionFileLog)
                name = GetFirstPartOfFileName((IDefinitionFileLog)log) + name;
            return name;
        }
        private string GetFirstPartOfFileName(IDefinitionFileLog log)
        {
            switch (log.LogFragmentationType)
            {
                case LogFragmentationType.Day:
                    // The month is padded to two digits and the day is not; a four-digit year is
                    // unchanged by PadLeft(2).
                    return $"{DateTime.Now.Year.ToString().PadLeft(2, '0')}.{DateTime.Now.Month.ToString().PadLeft(2, '0')}.{DateTime.Now.Day}_";
                case LogFragmentationType.Month:
                    // Unlike the Day case, the month here is not padded, so March gives "Y.3_".
                    return $"{DateTime.Now.Year.ToString().PadLeft(2, '0')}.{DateTime.Now.Month}_";
                case LogFragmentationType.Year:
                    return $"{DateTime.Now.Year}_";
                default:
                    return string.Empty;
            }
        }
        /// <summary>
        /// A non-empty LogDirectoryPath on a file-log entry is used; any other entry goes to
        /// LogFolderPath.
        /// </summary>
        private string GetDirectoryPath(IDefinitionLog log) => !string.IsNullOrEmpty((log as IDefinitionFileLog)?.LogDirectoryPath)
                ? (log as IDefinitionFileLog)?.LogDirectoryPath : LogFolderPath;


        #endregion

        #endregion
    }
}

/*
 * Collects log entries, passes them to LogSend subscribers, and appends file-backed entries to
 * text files from a background loop. The lock-guarded singleton starts that loop in its
 * constructor and registers the built-in exception and trace definitions. Senders reach it through
 * HandleLogerSender or the TraceLogSend and ExeptionLogSend helpers. Queued entries are grouped by
 * key, directory and file name and written in batches, and the loop waits 500 ms whenever the
 * queue is empty. External log definitions are kept apart and sent through ExternalLogsManager on
 * request, while Dispose only sets a flag that ends the loop once the queue is empty.
 */
using At.Application.Model.Logs;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;

namespace At.Application.Core.Manager
{
    public class LoggerManager:IDisposable
    {
        private const string Ext = ".txt";

        /// <summary>
        /// Taken from the entry assembly's AssemblyCompanyAttribute; used both as a log folder
        /// level and as the event log name.
        /// </summary>
        private static string Company =>
            ((AssemblyCompanyAttribute)Assembly.GetEntryAssembly()?.GetCustomAttributes(typeof(AssemblyCompanyAttribute), true)[0])?.Company;

        /// <summary>
        /// Resolves to LocalApplicationData\&lt;Company&gt;\&lt;Product&gt;\Logs. The product part
        /// is recomputed on each access, so the folder follows the selected application once one is
        /// set.
        /// </summary>
        public static string LogFolderPath => Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), LogFolderName);

        private static LoggerManager _current;
        private static readonly object _currentLock = new object();
        public static LoggerManager Current
        {
            get
            {
                // The lock makes concurrent first callers share one instance, so only one write
                // loop is started.
                lock (_currentLock)
                {
                    return _current ?? (_current = new LoggerManager());
                }
            }
        }

        public event LogEventHandler LogSend;
        public event RegistrationLogEventHandler RegistrationLog;

        private Queue<Log> _fileLog = new Queue<Log>();
        private Queue<IDefinitionExternalLog> _externalLogs = new Queue<IDefinitionExternalLog>();
        private AutoResetEvent _resetEvent;
        private bool _disposable;
        private static string ProductName => GetProductName();

        private static string LogFolderName => Path.Combine(Company, ProductName, "Logs");

        private LoggerManager()
        {
            // Starts signaled, so the first external send proceeds at once; afterwards it lets
            // only one SendLogs call run at a time.
            _resetEvent = new AutoResetEvent(true);
            Task.Run(async () =>
            {
                await ProcessFileLog();
            });
            LoggerSender_RegistrationLog(new ExeptionLog());
            LoggerSender_RegistrationLog(new TraceLog());
        }





        /// <summary>
        /// With on true, the sender ends with exactly one subscription to each event; with on
        /// false, the handlers are added and then removed, leaving the sender detached.
        /// </summary>
        public void HandleLogerSender(LogerSender loggerSender, bool on = true)
        {
            if (loggerSender == null)
            {
                throw new ArgumentNullException(nameof(loggerSender));
            }
            loggerSender.RegistrationLog -= LoggerSender_RegistrationLog;
            loggerSender.LogSend -= LoggerSender_LogSend;
            loggerSender.ExternalLogSend -= LoggerSender_ExternalLogSend;

            loggerSender.RegistrationLog += LoggerSender_RegistrationLog;
            loggerSender.LogSend += LoggerSender_LogSend;
            loggerSender.ExternalLogSend += LoggerSender_ExternalLogSend;
            if (on)
            {
                return;
            }
            loggerSender.RegistrationLog -= LoggerSender_RegistrationLog;
            loggerSender.LogSend -= LoggerSender_LogSend;
            loggerSender.ExternalLogSend -= LoggerSender_ExternalLogSend;
        }

        public void ExeptionLogSend(object sender, Exception ex)
        {
            // The entry goes through the normal queue and event. Its content is also written to
            // the Windows event log under the sender's assembly name, or under the product name
            // when sender is null.
            ExeptionLog exeptionLog = new ExeptionLog(sender, ex);
            LoggerSender_LogSend(exeptionLog);
            Log log = exeptionLog;
            LogSystemEvent(sender?.GetType()?.Assembly?.GetName().Name ?? GetProductName(), log.Content, EventLogEntryType.Error);
        }

        public void TraceLogSend(object sender, string processName, string traceInfo)
        {
            LoggerSender_LogSend(new TraceLog(processName, traceInfo));
        }

        public void LogSystemEvent(string logSource, string msg, EventLogEntryType logType)
        {
            // Any failure, such as lacking the rights to create a source, is ignored.
            try
            {
                if (!EventLog.SourceExists(logSource))
                {
                    EventLog.CreateEventSource(logSource, Company);
                }
                EventLog.WriteEntry(logSource, msg, logType);
            }
            catch(Exception)
            { }            
        }

        public void Dispose()
        {
            _disposable = true;
        }

        /// <summary>
        /// Works on a snapshot taken under the lock, so registrations made during a send don't
        /// affect this pass. The reset event is set again on both the success and the error path,
        /// and a failure only traces a message while the next definition is still sent.
        /// </summary>
        internal void LoggerSender_ExternalLogSend()
        {
            if (_disposable)
            {
                return;
            }
            Task.Run(() =>
            {
                IDefinitionExternalLog[] externalLogs;
                lock (_externalLogs)
                {
                    externalLogs = _externalLogs.ToArray();
                }
                foreach (var item in externalLogs)
                {
                    try
                    {
                        _resetEvent.WaitOne();
                        ExternalLogsManager.Current.SendLogs(item.LogKey, item.DirectoryPath, item.DeleteDirectoryAfterSend);
                        _resetEvent.Set();
                    }
                    catch (Exception e)
                    {
                        _resetEvent.Set();
                        SetLogErrorMessage(e.Message);
                    }
                }

            });                
        }

        /// <summary>
        /// Maps messages of the form "ExternalLogsManager;…" to fixed trace messages; any other
        /// text gets a general one.
        /// </summary>
        private void SetLogErrorMessage(string errorType)
        {
            switch (errorType)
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

        internal void LoggerSender_RegistrationLog(IDefinitionLog definitionLog)
        {
            // External definitions are kept for sending and deduplicated by LogKey, so the first
            // registration wins; they are not raised through RegistrationLog. A null argument
            // fails this type test and reaches the null check below.
            if (definitionLog is IDefinitionExternalLog ext)
            {
                lock (_externalLogs)
                {
                    var log = _externalLogs.FirstOrDefault(x => x.LogKey == definitionLog.LogKey);
                    if (log == null)
                    {
                        _externalLogs.Enqueue(ext);
                    }
                }
                return;
            }

            if (definitionLog == null)
            {
                throw new ArgumentNullException(nameof(definitionLog));
            }
            OnRegistrationAditional(definitionLog);
        }

        protected virtual void OnRegistrationAditional(IDefinitionLog log)
        {
            RegistrationLog?.Invoke(log);
        }

        private static string GetProductName()
        {
            if (string.IsNullOrEmpty(ConntentManagerBase.Current?.CurrentMain?.ApplicationName))
            {
                return ((AssemblyProductAttribute)Assembly.GetEntryAssembly()?.GetCustomAttributes(typeof(AssemblyProductAttribute), true)[0])?.Product;
            }
            return ConntentManagerBase.Current.CurrentMain.ApplicationName;
        }
        /// <summary>
        /// Every entry is raised through LogSend; only IDefinitionFileLog entries are also queued
        /// for writing.
        /// </summary>
        private void LoggerSender_LogSend(Log logBase)
        {
            if (logBase == null)
            {
                throw new ArgumentNullException(nameof(logBase));
            }
            if (logBase is IDefinitionFileLog)
            {
                lock (_fileLog)
                {
                    _fileLog.Enqueue(logBase);
                }
            }
            LogSend?.Invoke(logBase);
        }

        private async Task ProcessFileLog()
        {
            while (true)
            {
                Queue<Log> fileLogs;
                // Swapping the queue under the lock lets senders keep enqueuing while this batch
                // is written without holding it. The loop ends only when Dispose has been called
                // and a pass finds nothing queued.
                lock (_fileLog)
                {
                    fileLogs = _fileLog;
                    _fileLog = new Queue<Log>();
                }

                if (fileLogs.Count == 0)
                {
                    if (_disposable)
                    {
                        break;
                    }
                    await Task.Delay(500);
                    continue;
                }


                // An error in one key group is reported through ExeptionLogSend, and the other
                // groups still run.
                foreach (var item in fileLogs.GroupBy(gb => gb.LogKey))
                {
                    try
                    {
                        ProcessFileLog(item.Key, item);
                    }
                    catch (Exception e)
                    {
                        Current.ExeptionLogSend(this, e);
                    }
                }
            }
        }

        private void ProcessFileLog(string logKey, IEnumerable<Log> fileLogs)
        {
            try
            {
                // Entries are split by target directory, then by file name, and each file is
                // opened once in append mode per batch. A failure stops the rest of this key's
                // groups and is reported to the event log, or to the console if that fails too.
                foreach (var dGroup in fileLogs.GroupBy(s => GetDirectoryPath(s)))
                {
                    if (!Directory.Exists(dGroup.Key))
                    {
                        Directory.CreateDirectory(dGroup.Key);
                    }
                    foreach (var fGroup in dGroup.GroupBy(gb => GetFileName(gb)))
                    {
                        string filePath = Path.Combine(dGroup.Key, $"{fGroup.Key}{Ext}");
                        lock (this)
                        {
                            using (StreamWriter logFile = new StreamWriter(filePath, true))
                            {
                                foreach (Log log in fGroup)
                                {
                                    logFile.WriteLine(log.Content);
                                }
                            }
                        }
                    }
                }
                
            }
            catch (Exception e)
            {
                try
                {
                    if (!EventLog.SourceExists(ProductName))
                    {
                        EventLog.CreateEventSource(ProductName, Company);
                    }
                    EventLog.WriteEntry(ProductName, $"Błąd zapisu logów {Environment.NewLine} ======== Exception======{Environment.NewLine} {e} ", EventLogEntryType.Error);
                    
                }
                catch(Exception ex)
                {
                    Console.WriteLine(ex.ToString());
                }
            }
        }
        /// <summary>
        /// File logs get a date prefix before the key. With key Trace, Daily fragmentation on day 5
        /// of month 3 gives "&lt;year&gt;.03.5_Trace", Monthly gives "&lt;year&gt;.3_Trace", and
        /// Annualy gives "&lt;year&gt;_Trace". The date is taken at write time, not when the entry
        /// was created.
        /// </summary>
        private object GetFileName(IDefinitionLog log)
        {
            string name = log.LogKey;
            if(log is IDefinitionFileLog file)
            {
                name = GetFirstPartOfFileName(file) + name;
            }
            return name;
        }
        private string GetFirstPartOfFileName(IDefinitionFileLog log)
        {
            switch (log.LogFragmentationType)
            {
                case LogFragmentationType.Daily:
                    return $"{DateTime.Now.Year.ToString().PadLeft(2, '0')}.{DateTime.Now.Month.ToString().PadLeft(2, '0')}.{DateTime.Now.Day.ToString()}_";
                case LogFragmentationType.Monthly:
                    return $"{DateTime.Now.Year.ToString().PadLeft(2, '0')}.{DateTime.Now.Month.ToString()}_";
                case LogFragmentationType.Annualy:
                    return $"{DateTime.Now.Year.ToString()}_";
                default:
                    return string.Empty;
            }
        }
        /// <summary>
        /// A file log's own non-empty LogDirectoryPath wins; otherwise entries go to LogFolderPath.
        /// </summary>
        private string GetDirectoryPath(IDefinitionLog log)
        {
            if(!string.IsNullOrEmpty((log as IDefinitionFileLog)?.LogDirectoryPath))
            {
                return (log as IDefinitionFileLog)?.LogDirectoryPath;
            }
            return LogFolderPath;
        }
    }
}

/*
 * Decides whether a directory of logs may be sent to the log service, zips it, uploads it and
 * records each outcome in small XML files under a shared application-data folder. SendLogs is the
 * entry point: CheckSendLogs reads cached local settings and refreshes them from the server when
 * due, GetLastSend reads the per-key record, and ZipAndSend compresses the files and uploads
 * either one archive or a multi-file package. Each upload outcome is stored through SaveLastSend,
 * which counts failed attempts and resets after the third. The class is a lazily created singleton
 * whose only field is the serializer; all other state lives in the files.
 */
using At.Application.Core.LogService;
using At.Application.Core.Models;
using At.Application.Model;
using At.Application.Model.Helpers;
using System;
using System.IO;
using System.Linq;
using System.Security.AccessControl;
using System.Security.Principal;

namespace At.Application.Core.Manager
{
    internal class ExternalLogsManager
    {
        #region Static members

        private static ExternalLogsManager _current;

        #endregion

        #region Private members

        /// <summary>
        /// The file name starts with the first 8 characters of the application guid, e.g. a guid
        /// beginning 3f2a9c1b- gives 3f2a9c1b_LogSettings.xml, so several applications can share
        /// the folder.
        /// </summary>
        private string LogSettingsPath
        {
            get
            {
                var logSettingsPath = Path.Combine(DirectoryPath, Main.Current.ApplicationGuid.ToString().Substring(0, 8) + "_LogSettings.xml");
                return logSettingsPath;
            }
        }

        /// <summary>
        /// Each read of this property hits the file system and creates the folder on first use.
        /// </summary>
        private string DirectoryPath
        {
            get
            {
                var applicationDataFolderPath = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
                var directoryLogPath = Path.Combine(applicationDataFolderPath, "Nornelin Telemetria");
                // Only on creation does the folder get a rule granting the World SID full control,
                // so processes of any user can later write its files; an existing folder keeps
                // whatever rules it has.
                if (!Directory.Exists(directoryLogPath))
                {
                    Directory.CreateDirectory(directoryLogPath);

                    DirectoryInfo d = new DirectoryInfo(directoryLogPath);
                    DirectorySecurity ds = d.GetAccessControl();
                    ds.AddAccessRule(new FileSystemAccessRule(new SecurityIdentifier(WellKnownSidType.WorldSid, null), FileSystemRights.FullControl, AccessControlType.Allow));

                    d.SetAccessControl(ds);
                }

                return directoryLogPath;
            }
        }

        private readonly XmlSerializer _serializer;

        #endregion

        #region Constructors

        private ExternalLogsManager(XmlSerializer serializer)
        {
            _serializer = serializer;
        }

        #endregion

        #region Public members

        /// <summary>
        /// Created on first access and reused for the life of the process.
        /// </summary>
        public static ExternalLogsManager Current => _current ?? (_current = new ExternalLogsManager(new XmlSerializer()));

        #endregion

        #region Private Methods

        /// <summary>
        /// Compresses the log directory, passing the last send date to the compressor, and uploads
        /// the result. Only the two known error messages are rethrown; any other exception,
        /// including one from compression, is swallowed. The finally block always deletes the
        /// temporary archives and, when requested, the log directory.
        /// </summary>
        private void ZipAndSend(string logKey, string logsPath, bool deleteDirectoryAfterSend, LogServiceLastSend lastSendInfo)
        {
            string[] resultZipPaths = null;
            // With no previous record the date is null and the attempt count 0.
            var lastSendDate = lastSendInfo?.Date;
            var sendAttempts = lastSendInfo?.SendAttempts ?? 0;

            try
            {
                resultZipPaths = ZipManager.Current.CompressAllFiles(logsPath, logKey + "_zippedLogs.zip", Main.Current.ApplicationGuid.ToString(), lastSendDate);

                var filesToSend = resultZipPaths.Count();
                // More than one archive goes out as a package; zero archives sends nothing and
                // writes no record.
                if (filesToSend > 1)
                {
                    SendZipPackage(logKey, resultZipPaths, lastSendDate, sendAttempts);
                }
                else if (filesToSend == 1)
                {
                    var resultZipPath = resultZipPaths.FirstOrDefault();
                    SendZip(logKey, resultZipPath, lastSendDate, sendAttempts);
                }
            }
            catch (Exception e)
            {
                // Rethrowing builds a new Exception with the same message, so the original stack
                // trace is not kept.
                switch (e.Message)
                {
                    case "ExternalLogsManager;SendZipFileError":
                        throw new Exception(e.Message);
                    case "ExternalLogsManager;CreateZipFileError":
                        throw new Exception(e.Message);
                    default:
                        break;
                }
            }
            finally
            {
                if (resultZipPaths != null)
                {
                    foreach (var fileToDelete in resultZipPaths)
                    {
                        if (String.IsNullOrEmpty(fileToDelete) == false)
                        {
                            File.Delete(fileToDelete);
                        }
                    }
                }
                // This runs after a failed upload too, so with deleteDirectoryAfterSend the logs
                // are removed whether or not they reached the server.
                if (deleteDirectoryAfterSend) Directory.Delete(logsPath, true);
            }
        }

        /// <summary>
        /// Uploads one archive. On failure the attempt count is raised while the stored date stays,
        /// e.g. 0 becomes 1 and 1 becomes 2; a failure while the count is already 2 stores the
        /// current time and resets the count to 0. Success stores the current time with count 0.
        /// </summary>
        private void SendZip(string logKey, string zipPath, DateTime? modifiedAfter, int sendAttempts)
        {
            if (String.IsNullOrEmpty(zipPath) == false)
            {
                var logFileContent = File.ReadAllBytes(zipPath);
                // A service error, a connection error and a false or null result all count as
                // failure.
                var result = LogServiceManager.AddExternalLogs(null, logFileContent).InvokeAndWait();
                if (result.HasError || result.HasConnectionError || !result.Result.Result.GetValueOrDefault())
                {
                    if (sendAttempts == 2) // Należy zakończyć próby i zaczynamy liczenie od nowa 24
                    {
                        SaveLastSend(logKey, new LogServiceLastSend { Date = DateTime.Now, SendAttempts = 0 });
                    }
                    else
                    {
                        SaveLastSend(logKey, new LogServiceLastSend { Date = modifiedAfter, SendAttempts = ++sendAttempts });
                    }

                    // Thrown only after the attempt is recorded; ZipAndSend rethrows it by its
                    // message.
                    throw new Exception("ExternalLogsManager;SendZipFileError");
                }
                else
                {
                    SaveLastSend(logKey, new LogServiceLastSend { Date = DateTime.Now, SendAttempts = 0 });
                }
            }
            else
            {
                // A null or empty path means no archive was produced, and no record is written.
                throw new Exception("ExternalLogsManager;CreateZipFileError");
            }
        }

        /// <summary>
        /// Every archive is sent with one new package guid, the total file count and its own file
        /// name. The first failing file records the attempt and throws, so later files are not sent
        /// in that run; success is recorded only after all files went through.
        /// </summary>
        private void SendZipPackage(string logKey, string[] zipPaths, DateTime? modifiedAfter, int sendAttempts)
        {
            var packageIdentifier = Guid.NewGuid();
            var numberOfFiles = zipPaths.Length;
            foreach (var zipPath in zipPaths)
            {
                if (String.IsNullOrEmpty(zipPath) == false)
                {
                    var logFileContent = File.ReadAllBytes(zipPath);
                    var fileName = Path.GetFileName(zipPath);
                    var result = LogServiceManager
                        .AddExternalLogsPackage(null, packageIdentifier, numberOfFiles, fileName, logFileContent)
                        .InvokeAndWait();
                    if (result.HasError
                        || result.HasConnectionError
                        || !result.Result.Result.GetValueOrDefault())
                    {
                        if (sendAttempts == 2) // Należy zakończyć próby i zaczynamy liczenie od nowa 24
                        {
                            SaveLastSend(logKey, new LogServiceLastSend { Date = DateTime.Now, SendAttempts = 0 });
                        }
                        else
                        {
                            SaveLastSend(logKey, new LogServiceLastSend { Date = modifiedAfter, SendAttempts = ++sendAttempts });
                        }

                        throw new Exception("ExternalLogsManager;SendZipFileError");
                    }
                }
                else
                {
                    throw new Exception("ExternalLogsManager;CreateZipFileError");
                }
            }
            SaveLastSend(logKey, new LogServiceLastSend { Date = DateTime.Now, SendAttempts = 0 });
        }

        /// <summary>
        /// Returns whether logs may be sent now, fetching server settings when the local file is
        /// missing or unreadable. Sending on: settings are refetched and saved, and the result
        /// stays true even if the new settings turn sending off. Off without SuspendDays: returns
        /// false without contacting the server, for as long as the local file stays. Off with
        /// SuspendDays: settings are refetched once activation date plus those days is before
        /// today, e.g. activated on the 1st with 3 days, from the 5th on. A server failure throws
        /// from here.
        /// </summary>
        private bool CheckSendLogs()
        {
            var result = false;

            // Pobranie danych z pliku
            var localSettings = GetLocalSettings();

            if (localSettings == null)
                localSettings = SaveSereverSettingsAsLocal();

            if (localSettings.SendLogs)
            {
                result = true;
                localSettings = SaveSereverSettingsAsLocal();
            }
            else if (localSettings.SendLogs == false && localSettings.SuspendDays == null)
            {
                return false;
            }
            else if (localSettings.SendLogs == false && localSettings.SuspendDays != null)
            {
                var schedule = localSettings.SettingsActivateDate.AddDays(localSettings.SuspendDays.Value).Date;
                if (schedule < DateTime.Now.Date)
                {
                    result = true;
                    localSettings = SaveSereverSettingsAsLocal();
                }
                else
                {
                    result = false;
                }
            }
            return result;
        }

        /// <summary>
        /// Copies the server values into local settings stamped with today's date and saves them;
        /// throws when the server gave nothing usable.
        /// </summary>
        private LogServiceLocalSettings SaveSereverSettingsAsLocal()
        {
            var serverSettings = GetServerSettings();
            if (serverSettings == null)
                throw new Exception("ExternalLogsManager;ServerSettingsError");

            var localSettings = new LogServiceLocalSettings
            {
                SendLogs = serverSettings.SendLogs,
                SuspendDays = serverSettings.SuspendDays,
                SettingsActivateDate = DateTime.Now.Date
            };
            SaveLocalSettings(localSettings);
            return localSettings;
        }

        /// <summary>
        /// Returns null on any service or connection error, on a result flagged with errors, or
        /// when the XML fails to deserialize, since that exception is swallowed.
        /// </summary>
        private LogServiceServerSettings GetServerSettings()
        {
            LogServiceServerSettings result = null;

            var invokerResult = LogServiceManager.GetSettings(null).InvokeAndWait();

            if (!invokerResult.HasError &&
                !invokerResult.HasConnectionError &&
                !invokerResult.Result.HasErrors)
            {
                var serverSettings = invokerResult.Result.SettingsContent;

                try
                {
                    result = _serializer.DeserializeString<LogServiceServerSettings>(serverSettings);
                }
                catch (Exception) { }
            }

            return result;
        }

        /// <summary>
        /// Writes the file and then adds a World SID full-control rule to it, as is done for the
        /// folder.
        /// </summary>
        private void SaveLocalSettings(LogServiceLocalSettings settings)
        {
            var settingsStringContent = _serializer.SerializeToString(settings);

            File.WriteAllText(LogSettingsPath, settingsStringContent);
            FileInfo fileInfo = new FileInfo(LogSettingsPath);
            FileSecurity fileSecurity = fileInfo.GetAccessControl();
            fileSecurity.AddAccessRule(new System.Security.AccessControl.FileSystemAccessRule(new System.Security.Principal.SecurityIdentifier(WellKnownSidType.WorldSid, null), FileSystemRights.FullControl, AccessControlType.Allow));
            fileInfo.SetAccessControl(fileSecurity);
        }

        /// <summary>
        /// Same write-then-grant pattern, into the per-key last-send file.
        /// </summary>
        private void SaveLastSend(string logKey, LogServiceLastSend lastSend)
        {
            var settingsStringContent = _serializer.SerializeToString(lastSend);

            File.WriteAllText(LogLastSendPath(logKey), settingsStringContent);
            FileInfo fileInfo = new FileInfo(LogLastSendPath(logKey));
            FileSecurity fileSecurity = fileInfo.GetAccessControl();
            fileSecurity.AddAccessRule(new System.Security.AccessControl.FileSystemAccessRule(new System.Security.Principal.SecurityIdentifier(WellKnownSidType.WorldSid, null), FileSystemRights.FullControl, AccessControlType.Allow));
            fileInfo.SetAccessControl(fileSecurity);
        }

        /// <summary>
        /// Returns null when the file is missing; an unparsable file is deleted, so the next check
        /// fetches settings from the server.
        /// </summary>
        private LogServiceLocalSettings GetLocalSettings()
        {
            LogServiceLocalSettings result = null;

            if (LogSettingsPath != null && File.Exists(LogSettingsPath))
            {
                var localSettings = File.ReadAllText(LogSettingsPath);

                if (localSettings != null)
                {
                    try
                    {
                        result = _serializer.DeserializeString<LogServiceLocalSettings>(localSettings);
                    }
                    catch (Exception)
                    {
                        File.Delete(LogSettingsPath);
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// A missing file gives null, which SendLogs treats as never sent; an unparsable file is
        /// deleted and also gives null.
        /// </summary>
        private LogServiceLastSend GetLastSend(string logKey)
        {
            LogServiceLastSend result = null;

            var path = LogLastSendPath(logKey);
            if (path != null && File.Exists(path))
            {
                var lastSend = File.ReadAllText(path);

                if (lastSend != null)
                {
                    try
                    {
                        result = _serializer.DeserializeString<LogServiceLastSend>(lastSend);
                    }
                    catch (Exception)
                    {
                        File.Delete(path);
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Per-key record path, e.g. key Errors gives the 8-character guid prefix followed by
        /// _Errors_LastSend.xml in the shared folder.
        /// </summary>
        private string LogLastSendPath(string logKey)
        {
            var logLastSendPath = Path.Combine(DirectoryPath, Main.Current.ApplicationGuid.ToString().Substring(0, 8) + "_" + logKey + "_LastSend.xml");
            return logLastSendPath;
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Sends when the settings allow it and either no record exists or the recorded date is
        /// earlier than now.
        /// </summary>
        public void SendLogs(string logKey, string logsPath, bool deleteDirectoryAfterSend)
        {
            var isSendLogs = CheckSendLogs();

            if (isSendLogs)
            {
                var somethingToLogs = GetLastSend(logKey);
                if (somethingToLogs != null)
                {
                    // With a null Date the lifted comparison is false, so the second condition is
                    // what lets a record without a date send.
                    if (DateTime.Now > somethingToLogs.Date ||
                        somethingToLogs.Date == null)
                    {
                        ZipAndSend(logKey, logsPath, deleteDirectoryAfterSend, somethingToLogs);
                    }
                }
                else
                {
                    ZipAndSend(logKey, logsPath, deleteDirectoryAfterSend, null);
                }
            }
        }
        #endregion
    }
}

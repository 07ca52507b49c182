/*
 * Finds plug-in applications as At.Application.*.dll assemblies in an Application folder under the
 * working directory, and tracks which one is selected. OnInitialize loads each assembly, creates
 * its Main type and wraps it in an ApplicationMain, and GetApplicationMains returns that list.
 * SetMain accepts one selection. It first checks, through a named mutex and a GUID file in the
 * roaming application data folder, that the same application isn't already running. It then
 * subscribes to the selection's state changes so that a locked state disposes and clears it.
 * DisplayCurrentMain raises DisplayMain with the current selection.
 */
using At.Application.Core.Languages;
using At.Application.Core.Models;
using At.Application.Model;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;

namespace At.Application.Core.Manager
{
    public class ConntentManagerBase : InitializeBase
    {
        private static ConntentManagerBase _current;

        public static ConntentManagerBase Current => _current ?? (_current = new ConntentManagerBase());

        private ApplicationMain[] _applicationNames;
        private Mutex _instanceMutex;
        public ApplicationMain CurrentMain { get; private set; }
        public event DisplayMainHandler DisplayMain;

        private ConntentManagerBase()
        {
        }

        /// <summary>
        /// The named mutex is requested with initial ownership, and createNew is false when another
        /// process already holds the name. A duplicate is reported only if the GUID file also names
        /// this same application. Otherwise the file is overwritten with this application's GUID,
        /// so a different application can start alongside.
        /// </summary>
        private void StarValidation(ApplicationMain applicationMain)
        {
            bool createNew;
            Mutex mutex = new Mutex(true, "At.Application", out createNew);
            // Kept in a field so the mutex stays referenced while this object lives.
            _instanceMutex = mutex;

            string path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "At.Application.guid");

            Guid getGuid;

            if (!createNew && File.Exists(path) && Guid.TryParse(File.ReadAllText(path),out getGuid) && getGuid == applicationMain.Main.ApplicationGuid)
            {
                DialogManagerBase.Current.ShowAlert(LanguageManager.Current.GetString("ApplicationIsRunning", false), applicationMain.ApplicationName);
                ApplicationManagerBase.Current.ShutdownApp();
                return;
            }

            File.WriteAllText(path, $"{applicationMain.Main.ApplicationGuid}");

        }

        private void Main_StateChanging(ApplicationCoreStates oldState, ApplicationCoreStates newState)
        {
            // Only the two locked states drop the selection; clearing CurrentMain lets SetMain
            // accept a new one afterwards.
            if (newState == ApplicationCoreStates.LockedAccess || newState == ApplicationCoreStates.LockedService)
            {
                CurrentMain.Main.Dispose();
                CurrentMain = null;
            }
        }

        protected override void OnInitialize()
        {
            LoggerManager.Current.TraceLogSend(this, GetType().Name, "OnInitialize");
            // Relative to the working directory, not necessarily the executable's folder.
            string applicationDirectory = Environment.CurrentDirectory + $"\\Application";
            LoggerManager.Current.TraceLogSend(this, GetType().Name, "ApplicationDirectory: " + applicationDirectory);

            // With no folder the list stays null, so GetApplicationMains returns null rather than
            // an empty array.
            if (!Directory.Exists(applicationDirectory))
            {
                return;
            }
            IEnumerable<string> files =
                Directory.GetFiles(applicationDirectory)
                .Where(s =>
                {
                    string fileName = Path.GetFileName(s);
                    // The match is case-sensitive: "At.Application.Reports.dll" is taken, but a
                    // ".DLL" extension is not.
                    return Path.GetExtension(fileName) == ".dll" && fileName.StartsWith("At.Application.");
                });



            List<Main> mainList = new List<Main>();
            foreach (var path in files)
            {
                try
                {
                    LoggerManager.Current.TraceLogSend(this, GetType().Name, "FilesApplication: " + path);
                    if (string.IsNullOrEmpty(path))
                    {
                        continue;
                    }
                    Assembly assembly = Assembly.LoadFile(path);
                    // The first part of FullName is the simple assembly name, so
                    // At.Application.Reports.dll is searched for the type
                    // At.Application.Reports.Main.
                    string nameSpace = assembly.FullName.Split(',').FirstOrDefault();

                    var mainType = assembly.GetType(nameSpace + ".Main");
                    if (mainType == null)
                    {
                        continue;
                    }
                    LoggerManager.Current.TraceLogSend(this, GetType().Name, "FilesApplicationType: " + mainType.AssemblyQualifiedName);
                    // The type needs a constructor taking ApplicationInfo, which requires
                    // ApplicationManagerBase.Current to exist. A type not deriving from Main
                    // yields null and is skipped.
                    var mainItem = Activator.CreateInstance(mainType, ApplicationManagerBase.Current.ApplicationInfo) as Main;
                    
                    if (mainItem == null)
                    {
                        continue;
                    }
                    // Content sits in a folder named after the DLL, for example
                    // Application\At.Application.Reports; an empty path marks that none exists.
                    mainItem.ApplicatioContentPath = applicationDirectory + "\\" + Path.GetFileNameWithoutExtension(path);
                    if (!Directory.Exists(mainItem.ApplicatioContentPath))
                    {
                        mainItem.ApplicatioContentPath = string.Empty;
                    }
                    LoggerManager.Current.TraceLogSend(this, GetType().Name, "FilesApplicationMain: OK");
                    mainList.Add(mainItem);
                }
                catch (Exception e)
                {
                    // A failure in one assembly is logged, and the remaining files are still
                    // processed.
                    LoggerManager.Current.ExeptionLogSend(this, e);
                }
            }
            _applicationNames = mainList.Select(s => new ApplicationMain(s)).ToArray();
        }

        protected override void OnDispose()
        {
            DisplayMain = null;
        }

        internal void DisplayCurrentMain()
        {
            DisplayMain?.Invoke(CurrentMain);
        }

        public ApplicationMain[] GetApplicationMains()
        {
            return _applicationNames;
        }

        public void SetMain(ApplicationMain applicationMain)
        {
            if (CurrentMain != null)
            {
                throw new ArgumentException($"SetMain(){{CurrentMain is set}}");
            }
            else if (applicationMain == null)
            {
                throw new ArgumentNullException(nameof(applicationMain));
            }
            else if (applicationMain.Main == null)
            {
                throw new ArgumentNullException(nameof(applicationMain.Main));
            }
            
            StarValidation(applicationMain);
            CurrentMain = applicationMain;
            // Removing first keeps a single subscription if the same Main is selected again after
            // being cleared.
            CurrentMain.Main.StateChanging -= Main_StateChanging;
            CurrentMain.Main.StateChanging += Main_StateChanging;
        }
    }
}

/*
 * Keeps one shared application object that holds the folder for public files, starting from the
 * path stored in user Settings. The folder is accepted only if it can be created and a child
 * directory can be made in it and removed again; each accepted path is saved back to Settings. The
 * constructor reloads Settings and tries the stored path. If that path is blank it uses a folder
 * under the common documents directory instead, and it also falls back to that default when a
 * non-default stored path is rejected.
 */
using System.IO;
using At.Application.Elf2Serwis.Properties;

namespace At.Application.Elf2Serwis.Manager
{
    public class ApplicationManager
    {
        #region Public Properties

        /// <summary>
        /// Created lazily on first read, so the first access runs the constructor, which may create
        /// directories and write Settings.
        /// </summary>
        public static ApplicationManager Current { get { return _current ?? (_current = new ApplicationManager()); } }

        public string ApplicatioContentPath { get; set; }

        public string ApplicationPublicFilesPath
        {
            get
            {
                return _applicationPublicFilesPath;
            }
            set
            {
                // A rejected path leaves both the current value and the stored setting unchanged,
                // so the old folder stays in use.
                if (ValidateAndInitialize(value))
                {
                    _applicationPublicFilesPath = value;

                    Settings.Default.ApplicationPublicFilesPath = value;
                    Settings.Default.Save();
                }
            }
        }

        #endregion Public Properties

        /// <summary>
        /// Returns true only when the whole sequence succeeds; any exception, such as a permission
        /// or invalid-path error, gives false instead of propagating. A valid path is left created
        /// on disk even if the caller then discards it.
        /// </summary>
        public bool ValidateAndInitialize(string path)
        {
            try
            {
                if (!Directory.Exists(path))
                {
                    Directory.CreateDirectory(path);
                }

                //create directory to chcek is have permisson to write in path
                Directory.CreateDirectory(Path.Combine(path, "temp"));
                // Directory.Delete without recursion throws on a non-empty directory, so a "temp"
                // folder that already holds files makes the check fail; an empty one that already
                // existed is removed.
                Directory.Delete(Path.Combine(path, "temp"));
                return true;
            }
            catch (System.Exception)
            {
                return false;
            }
        }

        #region Private Fileds

        /// <summary>
        /// Public, so code can write it directly and skip both the check and the Settings save that
        /// the ApplicationPublicFilesPath setter performs.
        /// </summary>
        public string _applicationPublicFilesPath;
        private static ApplicationManager _current;

        #endregion Private Fileds

        #region Constructor

        private ApplicationManager()
        {
            Settings.Default.Reload();
            
            // The fallback path used when Settings holds nothing usable or the stored folder is
            // rejected.
            string defaultPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonDocuments) + "\\Elf2Service";
            string path = Settings.Default.ApplicationPublicFilesPath;
            if (string.IsNullOrWhiteSpace(path))
            {
                path = defaultPath;
            }

            ApplicationPublicFilesPath = path;
            // If the setter rejected the stored path, the field is still null, so the default is
            // tried once. If the default fails as well, the path stays null.
            if (_applicationPublicFilesPath == null && path != defaultPath)
            {
                ApplicationPublicFilesPath = defaultPath;
            }
        }

        #endregion Constructor
    }
}

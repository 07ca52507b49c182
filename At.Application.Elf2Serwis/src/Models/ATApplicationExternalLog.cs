/*
 * Defines a local log folder for upload: LocalApplicationData\<Company>\At.Application\Logs, where
 * Company comes from the entry assembly's first AssemblyCompanyAttribute. It is uploaded under the
 * key ES_AT_logs. The folder is kept after sending, and writes to DirectoryPath are ignored.
 */
using System;
using System.IO;
using System.Reflection;
using At.Application.Model.Logs;

namespace At.Application.Elf2Serwis.Models
{
    internal class ATApplicationExternalLog : IDefinitionExternalLog
    {
        //Since this getter private and only used for definetion and change from this log folder-- It wont convert to property version 1.2.0
        // if you change folder name, you need to change in logupload folders and structure (in this version Company is same and just diffrent app name used)
        private static string Company => ((AssemblyCompanyAttribute)Assembly.GetEntryAssembly()?.GetCustomAttributes(typeof(
                            AssemblyCompanyAttribute), true)[0])?.Company;
        /// <summary>
        /// Computed on every access, so the attribute lookup and the path building run each time
        /// the path is read.
        /// </summary>
        public static string LogFolderPath => Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),
            Path.Combine(Company, "At.Application", "Logs"));
        public string DirectoryPath { get => LogFolderPath; set { } }
        public bool DeleteDirectoryAfterSend { get => false; set { } }
        public string LogKey { get => "ES_AT_logs"; }
    }
}

/*
 * Defines the service tool's own log folder for upload:
 * LocalApplicationData\<Company>\Elf2Serwis\Logs, with Company taken from the entry assembly's
 * AssemblyCompanyAttribute. It is sent under the key ESSerwisLogs. The folder is never deleted
 * after sending, and assignments to DirectoryPath have no effect.
 */
using System;
using System.IO;
using System.Reflection;
using At.Application.Model.Logs;

namespace At.Application.Elf2Serwis.Models
{
  internal class ElfSerwisExternalLog : IDefinitionExternalLog
    {
        //Since this getter private and only used for definetion and change from this log folder-- It wont convert to property version 1.2.0
        // if you change folder name, you need to change in logupload folders and structure (in this version Company is same and just diffrent app name used)
        private static string Company => ((AssemblyCompanyAttribute)Assembly.GetEntryAssembly()?.GetCustomAttributes(typeof(
                                              AssemblyCompanyAttribute), true)[0])?.Company;
        /// <summary>
        /// Only the middle folder name differs from ATApplicationExternalLog, so both folders sit
        /// under the same company folder.
        /// </summary>
        public static string LogFolderPath => Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),
            Path.Combine(Company, "Elf2Serwis", "Logs"));
        public string DirectoryPath { get => LogFolderPath; set { } }
        public bool DeleteDirectoryAfterSend { get => false; set { } }
        public string LogKey { get => "ESSerwisLogs"; }
    }
}

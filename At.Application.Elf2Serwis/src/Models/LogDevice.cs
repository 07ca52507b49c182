/*
 * Turns the result of a device log read into a localized text record. The record is stored under
 * the public files path in a Log folder, fragmented by month. The constructor builds the whole
 * text once into Content, which is not recomputed later.
 */
using At.Application.Elf2Serwis.Languages;
using At.Application.Elf2Serwis.Properties;
using At.Application.Model.Logs;
using AT.Protocols.Pt012018;
using AT.Protocols.Pt012018.Enums;
using AT.Utils.Conversions;
using Elf2.Core.EventArgs;
using System;
using System.IO;
using System.Text;

namespace At.Application.Elf2Serwis.Models
{
    public class LogDevice : Log, IDefinitionFileLog
    {
        #region implementation of IFileLog

        public string LogDirectoryPath => Path.Combine(Settings.Default.ApplicationPublicFilesPath, "Log");

        public LogFragmentationType LogFragmentationType => LogFragmentationType.Month;

        #endregion IFileLog

        public override string LogKey => "LogDevice";

        private readonly string _content;
        public override string Content => _content;

        /// <summary>
        /// The lines come in a fixed order: number, date, serial number, length, type, then either
        /// the data or the error code. On success the number comes from args.LogIndex; on error it
        /// falls back to the logIndex argument, which prints empty when null. DateTime here is the
        /// inherited member, not the system type.
        /// </summary>
        public LogDevice(LogsReadEventArgs args, string serialNumber, int? logIndex) : base()
        {
            StringBuilder sb = new StringBuilder();

            sb.AppendLine($"{LanguageManager.Current.GetString("DLog_Number")}: {((args.ErrorCode == ErrorCodes.NoError) ? (int)args.LogIndex : logIndex)}");
            sb.AppendLine($"{LanguageManager.Current.GetString("DLog_Date")}: {DateTime}");
            sb.AppendLine($"{LanguageManager.Current.GetString("DLog_SerialNumber")}: {serialNumber}");
            sb.AppendLine($"{LanguageManager.Current.GetString("DLog_Lenght")}: {args.TotalSize}");
            sb.AppendLine($"{LanguageManager.Current.GetString("DLog_Type")}: {LogTypeLanguageConvert(args.LogType)}");
            if (args.ErrorCode == ErrorCodes.NoError)
                sb.AppendLine($"{LanguageManager.Current.GetString("DLog_Data")}:{Environment.NewLine} {ArrayExtensions.ToString(args.Data)}");
            else sb.AppendLine($"{LanguageManager.Current.GetString("DLog_ErrorCode")}:{Environment.NewLine} {ArrayExtensions.ToString(new byte[] { (byte)args.ErrorCode })}");

            _content = sb.ToString();
        }

        /// <summary>
        /// Any log type other than the two listed maps to an empty string, which leaves the type
        /// line without a value.
        /// </summary>
        public static string LogTypeLanguageConvert(LogTypes logType)
        {
            string typeLog = "";
            switch (logType)
            {
                case LogTypes.NonErasableLog:
                    typeLog = LanguageManager.Current.GetString("Logs_NonErasable");
                    break;

                case LogTypes.ErasableLog:
                    typeLog = LanguageManager.Current.GetString("Logs_Erasable");
                    break;
            }

            return typeLog;
        }
    }
}

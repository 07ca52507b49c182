/*
 * Grid image column for the status cell. Through FilteringDisplayFunc, its filter list shows
 * localized status names instead of raw values.
 */
using System;
using At.Application.Elf2Serwis.Languages;
using At.Application.Elf2Serwis.SerialOperations.Model.Enums;
using Telerik.Windows.Controls;

namespace At.Application.Elf2Serwis.SerialOperations.Views.Components
{
    public class ImageFilterColumn : GridViewImageColumn
    {
        /// <summary>
        /// Returns null for any object that is not a SerialOperationStatus. Done, Ready, Fail and
        /// Progres map to their localized strings; any other status value, such as an undefined
        /// number cast to the enum, returns String.Empty.
        /// </summary>
        public static Object ConvertUriStringToName(Object uriString)
        {
            if (!(uriString is SerialOperationStatus))
                return null;
            SerialOperationStatus status;
            if (Enum.TryParse(uriString.ToString(), out status))
            {
                switch (status)
                {
                    case SerialOperationStatus.Done:
                        return LanguageManager.Current.GetString("SerialOperationStatus_Done");
                    case SerialOperationStatus.Ready:
                        return LanguageManager.Current.GetString("SerialOperationStatus_Ready");
                    case SerialOperationStatus.Fail:
                        return LanguageManager.Current.GetString("SerialOperationStatus_Fail");
                    case SerialOperationStatus.Progres:
                        return LanguageManager.Current.GetString("SerialOperationStatus_Progres");
                }
            }
            return String.Empty;
        }

        protected override Func<Object, Object> FilteringDisplayFunc => ConvertUriStringToName;
    }
}

/*
 * A Telerik grid image column whose filter list shows localized status names instead of raw cell
 * values. FilteringDisplayFunc passes each value to ConvertUriStringToName, which maps
 * SerialOperationStatus values to language strings.
 */
using System;
using System.Text;
using At.Application.Elf2Serwis.Languages;
using At.Application.Elf2Serwis.Panel.SerialOperations.Model.Enums;
using Telerik.Windows.Controls;

namespace At.Application.Elf2Serwis.Panel.SerialOperations.Views.Components
{
    /// <summary>
    /// Provides column for displaying status of serial operations
    /// </summary>
    public class ImageFilterColumn : GridViewImageColumn
    {
        /// <summary>
        /// Coverts the input object to the operation status description
        /// </summary>
        public static object ConvertUriStringToName(object uriString)
        {
            // Input that is not a status returns null, which differs from the empty string
            // returned for None and unmatched values.
            if (!(uriString is SerialOperationStatus)) return null;

            // The value is round-tripped through its name; an undefined numeric status still
            // parses and falls through to the default branch.
            if (!Enum.TryParse(uriString.ToString(), out SerialOperationStatus status)) return string.Empty;

            switch (status)
            {
                case SerialOperationStatus.Done:
                    return LanguageManager.Current.GetString("SerialOperationStatus_Done");
                case SerialOperationStatus.Ready:
                    return LanguageManager.Current.GetString("SerialOperationStatus_Ready");
                case SerialOperationStatus.Fail:
                    return LanguageManager.Current.GetString("SerialOperationStatus_Fail");
                case SerialOperationStatus.Progress:
                    return LanguageManager.Current.GetString("SerialOperationStatus_Progres");
                case SerialOperationStatus.None:
                // The default branch covers None and any value not listed above, giving empty
                // text.
                default:
                    return string.Empty;
            }
        }

        protected override Func<object, object> FilteringDisplayFunc
        {
            // A new delegate is created on each get.
            get => new Func<object, object>(ConvertUriStringToName);
        }
    }
}

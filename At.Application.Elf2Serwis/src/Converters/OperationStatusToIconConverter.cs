/*
 * Picks a grid cell icon resource for a serial operation status: Progress, Done and Fail each map
 * to their own application resource, and any other status or non-status value yields null.
 * ConvertBack throws, so the converter is one-way.
 */
using System;
using System.Globalization;
using System.Windows;
using At.Application.Elf2Serwis.Converters;
using At.Application.Elf2Serwis.Panel.SerialOperations.Model;
using At.Application.Elf2Serwis.Panel.SerialOperations.Model.Enums;

namespace At.Application.Elf2Serwis.Converters
{
    class OperationStatusToIconConverter : BaseValueConverter<OperationStatusToIconConverter>
    {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The switch is the body of this if, so the later else pairs with the type test and
            // handles non-status values.
            if (value is SerialOperationStatus status)
                switch (status)
                {
                    // FindResource throws if a key is absent from application resources, so these
                    // names must match the defined resources exactly.
                    case SerialOperationStatus.Progress: return System.Windows.Application.Current.FindResource("ProgresCellIcon");
                    case SerialOperationStatus.Done: return System.Windows.Application.Current.FindResource("DoneClellIcon"); ;
                    case SerialOperationStatus.Fail: return System.Windows.Application.Current.FindResource("FailCellIcon"); ;
                    default: return null;
                }
            else
                return null;


        }

        public override object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}

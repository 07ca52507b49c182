/*
 * Single-value counterpart of BaseMultiConverter: derived converters become markup extensions that
 * hand XAML one cached instance of T.
 */
using System;
using System.Windows.Data;
using System.Windows.Markup;

namespace At.Application.Elf2Serwis.Converters
{
    public abstract class BaseValueConverter<T> : MarkupExtension, IValueConverter
        where T : class, new()
    {
        /// <summary>
        /// Holds the instance ProvideValue returns; null until the first call.
        /// </summary>
        private T _converter;

        public abstract object Convert(object value, Type targetType, object parameter,
            System.Globalization.CultureInfo culture);

        public abstract object ConvertBack(object value, Type targetType, object parameter,
            System.Globalization.CultureInfo culture);

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            // Lazily creates and caches T, so each extension object yields the same converter on
            // every call.
            return _converter ?? (_converter = new T());
        }
    }
}

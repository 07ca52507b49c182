/*
 * Abstract base letting a multi-value converter be written directly as a XAML markup extension,
 * handing XAML one lazily created instance of T.
 */
using System;
using System.Windows.Data;
using System.Windows.Markup;

namespace At.Application.Elf2Serwis.Converters
{
    public abstract class BaseMultiConverter<T>
        : MarkupExtension, IMultiValueConverter
        where T : class, new()
    {
        /// <summary>
        /// Cached instance returned by ProvideValue, created on first use and reused on later calls
        /// to this extension object.
        /// </summary>
        private T _converter;

        #region Implementation of IMultiValueConverter

        public abstract object Convert(object[] values, Type targetType, object parameter, 
            System.Globalization.CultureInfo culture);

        public abstract object[] ConvertBack(object value, Type[] targetTypes, object parameter,
            System.Globalization.CultureInfo culture);

        #endregion

        #region Overrides of MarkupExtension

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            // Creates T only when the cache is null and stores it, so repeated calls on the same
            // extension object return the same instance.
            return _converter ?? (_converter = new T());
        }

        #endregion
    }
}

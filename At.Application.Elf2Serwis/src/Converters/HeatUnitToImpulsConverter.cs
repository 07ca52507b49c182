/*
 * Builds the localized list of impulse output options for a heat unit code, matching on the
 * value's text so a byte, int or string "1" all select the same case. Each list has six entries:
 * the first three keys are the same for every unit, and the last three use kWh, GJ or Gcal keys
 * depending on the case. Null and any other code return null, and ConvertBack throws, so the
 * converter is one-way. The strings are fetched from LanguageManager on each conversion, not
 * cached.
 */
using System;
using System.Globalization;
using System.Windows.Markup;
using At.Application.Elf2Serwis.Languages;

namespace At.Application.Elf2Serwis.Converters
{
    public class HeatUnitToImpulsConverter : BaseValueConverter<HeatUnitToImpulsConverter>
    {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is null) return null;
            switch (value.ToString())
            {
                // Code "1" gives the kWh variants in its last three entries.
                case "1": return new string[] {LanguageManager.Current.GetString("impuls_off"), //0
                    LanguageManager.Current.GetString("impuls_impobr"),  //1 
                    LanguageManager.Current.GetString("impuls_volume100imp"),  //2 
                    LanguageManager.Current.GetString("impuls_1kwh"), 
                    LanguageManager.Current.GetString("impuls_01kwh"),  
                    LanguageManager.Current.GetString("impuls_001kwh")}; 
                // Code "0" gives the GJ variants in its last three entries.
                case "0": return new string[] {LanguageManager.Current.GetString("impuls_off"), 
                    LanguageManager.Current.GetString("impuls_impobr"), 
                    LanguageManager.Current.GetString("impuls_volume100imp"), 
                    LanguageManager.Current.GetString("impuls_001GJ"), 
                    LanguageManager.Current.GetString("impuls_0001GJ"), 
                    LanguageManager.Current.GetString("impuls_00001GJ")}; 
                // Code "2" gives the Gcal variants in its last three entries.
                case "2": return new string[] {LanguageManager.Current.GetString("impuls_off"),
                    LanguageManager.Current.GetString("impuls_impobr"), 
                    LanguageManager.Current.GetString("impuls_volume100imp"), 
                    LanguageManager.Current.GetString("impul_001Gcal"), 
                    LanguageManager.Current.GetString("impuls_0001Gcal"), 
                    LanguageManager.Current.GetString("impuls_00001Gcal")}; 
                default: return null;
            }
        }

        public override object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}

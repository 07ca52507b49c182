/*
 * Exposes localized texts as static properties, each passing its own name, through nameof, as the
 * key to LanguageManager.Current.GetString. Nothing is cached: every read repeats the lookup, so a
 * text read after the current language changes comes in the new language, while a text already
 * read keeps the old one.
 */
using At.Application.Elf2Serwis.Languages;

namespace At.Application.Elf2Serwis.Resources
{
    /// <summary>Keys of the texts that the diagnostics frames name by nameof; the texts stand in AppLanguage.</summary>
    internal static class ResStrings
    {
        /// <summary>
        /// Renaming any property here also renames the key it asks for, so the language resources
        /// must carry an entry under the new name.
        /// </summary>
        internal static string Control_TransmisionParamterControl_Header => LanguageManager.Current.GetString(nameof(Control_TransmisionParamterControl_Header));
        internal static string Control_VolumeDiagnosticDataControl_Header => LanguageManager.Current.GetString(nameof(Control_VolumeDiagnosticDataControl_Header));
        internal static string Enum_CalibrationAuto => LanguageManager.Current.GetString(nameof(Enum_CalibrationAuto));
        internal static string Enum_CalibrationOff => LanguageManager.Current.GetString(nameof(Enum_CalibrationOff));
        internal static string Enum_CalibrationPreliminary => LanguageManager.Current.GetString(nameof(Enum_CalibrationPreliminary));
        internal static string Enum_ImpEnergy => LanguageManager.Current.GetString(nameof(Enum_ImpEnergy));
        internal static string Enum_ImpOff => LanguageManager.Current.GetString(nameof(Enum_ImpOff));
        internal static string Enum_ImpSingle => LanguageManager.Current.GetString(nameof(Enum_ImpSingle));
        internal static string Enum_ImpVolumeFast => LanguageManager.Current.GetString(nameof(Enum_ImpVolumeFast));
        internal static string Enum_ImpVolumeFilter => LanguageManager.Current.GetString(nameof(Enum_ImpVolumeFilter));
        internal static string Enum_SpecialModeCalibration => LanguageManager.Current.GetString(nameof(Enum_SpecialModeCalibration));
        internal static string Enum_SpecialModeLegalization => LanguageManager.Current.GetString(nameof(Enum_SpecialModeLegalization));
        internal static string Enum_SpecialModeNone => LanguageManager.Current.GetString(nameof(Enum_SpecialModeNone));
        internal static string Enum_VolumeMode100 => LanguageManager.Current.GetString(nameof(Enum_VolumeMode100));
        internal static string Enum_VolumeMode1000 => LanguageManager.Current.GetString(nameof(Enum_VolumeMode1000));
        /// <summary>
        /// Label_ and Unit_ keys follow the same rule: the key is the whole property name, prefix
        /// included, e.g. Unit_lh asks for the key Unit_lh.
        /// </summary>
        internal static string Label_CoilOne => LanguageManager.Current.GetString(nameof(Label_CoilOne));
        internal static string Label_CoilTwo => LanguageManager.Current.GetString(nameof(Label_CoilTwo));
        internal static string Unit_C => LanguageManager.Current.GetString(nameof(Unit_C));
        internal static string Unit_l => LanguageManager.Current.GetString(nameof(Unit_l));
        internal static string Unit_lh => LanguageManager.Current.GetString(nameof(Unit_lh));
        internal static string Unit_s => LanguageManager.Current.GetString(nameof(Unit_s));
    }
}

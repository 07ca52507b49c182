/*
 * Backs the settings dialog. The user picks a language from a fixed list of three cultures and a
 * theme from ThemesManager.AvailableThemes, and CanSave is true only while the choice differs from
 * the stored values. Saving writes the theme and UI culture to the settings objects and asks
 * whether to restart; answering Yes starts a new process from the application's executable and
 * shuts this one down.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using At.Application.Core.Languages;
using At.Application.Core.Manager;
using At.Application.Manager;
using At.Application.Model.Themes;
using At.Application.Settings;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;

namespace At.Application.ViewModel
{
    public class SettingsViewModel : ViewModelBase
    {
        /// <summary>
        /// Baselines read at construction; Checkchoice compares the current choice against the
        /// theme baseline.
        /// </summary>
        private readonly string _oldLanguage;
        private readonly int _oldTheme;
        private bool _canSave;
        private int _curentLanguageIndex;
        private string _newLanguage;
        private int _newTheme;

        public Language[] AvailableLanguageses { get; } =
        {
            new Language("Pусски", "ru-RU", @"/At.Application;component/Assets/Images/ru_16x16.png"),
            new Language("Polski", "pl-PL", @"/At.Application;component/Assets/Images/pl_16x16.png"),
            new Language("English", "en-US", @"/At.Application;component/Assets/Images/en_16x16.png")
        };

        public Theme[] AvailableTheme { get; } = ThemesManager.AvailableThemes.ToArray();

        public bool CanSave
        {
            get { return _canSave; }
            private set
            {
                if (value == _canSave)
                    return;
                _canSave = value;
                RaisePropertyChanged(nameof(CanSave));
            }
        }

        /// <summary>
        /// Index into AvailableLanguageses; each real change recomputes CanSave.
        /// </summary>
        public int CurentLanguageIndex
        {
            get { return _curentLanguageIndex; }
            set
            {
                if (value == _curentLanguageIndex)
                    return;
                _curentLanguageIndex = value;

                RaisePropertyChanged(nameof(CurentLanguageIndex));
                Checkchoice();
            }
        }

        public SettingsViewModel()
        {
            _oldTheme = AtSetting.Current.Theme;
            _newTheme = AtSetting.Current.Theme;

            _oldLanguage = ApplicationSettings.Current.DefaultLanguage;
            // If no entry matches the stored language, or the match is at index 0, the setter sees
            // no change and CanSave stays false.
            SetCurrentLanguage();
        }

        /// <summary>
        /// Each read of these properties builds a new command instance.
        /// </summary>
        public ICommand SaveChangesCommand => new RelayCommand(SaveChanges);
        public ICommand SelectThemeCommand => new RelayCommand<Theme>(SelctTheme);

        private void SaveChanges()
        {
            // Both values are assigned before the question is asked, so they are set whatever the
            // answer.
            AtSetting.Current.Theme = _newTheme;
            ApplicationSettings.Current.UiCulture = _newLanguage;
            DialogManagerBase.Current.ShowQuestion(LanguageManager.Current.GetString("SettingsChangeMessage"), LanguageManager.Current.GetString("Settings"), new[] { MessageBoxResult.Yes, MessageBoxResult.No },
            p =>
            {
                if (p == MessageBoxResult.Yes)
                {
                    System.Diagnostics.Process.Start(System.Windows.Application.ResourceAssembly.Location);
                    System.Windows.Application.Current.Shutdown();
                }
            });
        }

        private void SelctTheme(Theme obj)
        {
            // The theme is kept as the integer value of its Type.
            _newTheme = (int)obj.Type;

            Checkchoice();
        }

        private void Checkchoice()
        {
            // For example, with stored pl-PL and an unchanged theme, picking English gives en-US,
            // so CanSave becomes true; picking Polski again makes it false.
            _newLanguage = AvailableLanguageses[CurentLanguageIndex].ShortName;

            if (_newLanguage != ApplicationSettings.Current.DefaultLanguage
                || _oldTheme != _newTheme)
                CanSave = true;
            else
                CanSave = false;
        }

        private void SetCurrentLanguage()
        {
            // The loop does not stop at a match, so the last matching entry wins.
            for (int i = 0; i < AvailableLanguageses.Count(); i++)
                if (AvailableLanguageses[i].ShortName == _oldLanguage)
                    CurentLanguageIndex = i;
        }
    }
}

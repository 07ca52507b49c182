/*
 * Application-level services for a WPF UI built on Telerik controls: a calendar style selector
 * that marks today's date, a localization override that forwards grid texts to LanguageManager,
 * the ApplicationManager and DialogManager implementations, and ThemesManager. ThemesManager keeps
 * the current theme in static state and starts from the stored AtSetting.Theme value. It swaps a
 * theme ResourceDictionary into and out of the MergedDictionaries of the application or of a
 * control. It remembers which dictionary it merged into each object, so the next apply can remove
 * it. ThemeChanged is raised only when the current theme actually changes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using At.Application.Core.Languages;
using At.Application.Core.Manager;
using At.Application.Model;
using Microsoft.Win32;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.Calendar;
using FrameworkElement = System.Windows.FrameworkElement;

namespace At.Application.Manager
{
    /// <summary>
    /// Gives the calendar button for today's date TodayStyle and every other date NotTodayStyle,
    /// falling back to the base selector when item is null.
    /// </summary>
    public class StyleSelector : System.Windows.Controls.StyleSelector
    {
        public Style TodayStyle { get; set; }
        public Style NotTodayStyle { get; set; }

        public override Style SelectStyle(object item, System.Windows.DependencyObject container)
        {
            var contente = item as CalendarButtonContent;
            if (item != null)
            {
                // DateTime.Today has a zero time part, so only a Date value at midnight of the
                // current day matches.
                if (contente.Date == DateTime.Today)
                    return TodayStyle;
                return NotTodayStyle;
            }
            return base.SelectStyle(item, container);
        }
    }

    /// <summary>
    /// Telerik asks this manager for each UI string. Each listed GridView key is looked up in
    /// LanguageManager under the same key, and every other key keeps the base class text.
    /// </summary>
    public class CustomLocalizationManager : LocalizationManager
    {
        public override string GetStringOverride(string key)
        {
            switch (key)
            {
                case "GridViewClearFilter":
                    return LanguageManager.Current.GetString("GridViewClearFilter");
                case "GridViewFilter":
                    return LanguageManager.Current.GetString("GridViewFilter");
                case "GridViewFilterAnd":
                    return LanguageManager.Current.GetString("GridViewFilterAnd");
                case "GridViewFilterOr":
                    return LanguageManager.Current.GetString("GridViewFilterOr");
                case "GridViewFilterShowRowsWithValueThat":
                    return LanguageManager.Current.GetString("GridViewFilterShowRowsWithValueThat");
                case "GridViewFilterSelectAll":
                    return LanguageManager.Current.GetString("GridViewFilterSelectAll");
                case "GridViewFilterIsNotEqualTo":
                    return LanguageManager.Current.GetString("GridViewFilterIsNotEqualTo");
                case "GridViewFilterIsEqualTo":
                    return LanguageManager.Current.GetString("GridViewFilterIsEqualTo");
                case "GridViewAlwaysVisibleNewRow":
                    return LanguageManager.Current.GetString("GridViewAlwaysVisibleNewRow");
                case "GridViewFilterContains":
                    return LanguageManager.Current.GetString("GridViewFilterContains");
                case "GridViewFilterDoesNotContain":
                    return LanguageManager.Current.GetString("GridViewFilterDoesNotContain");
                case "GridViewFilterEndsWith":
                    return LanguageManager.Current.GetString("GridViewFilterEndsWith");
                case "GridViewFilterIsContainedIn":
                    return LanguageManager.Current.GetString("GridViewFilterIsContainedIn");
                case "GridViewFilterIsGreaterThan":
                    return LanguageManager.Current.GetString("GridViewFilterIsGreaterThan");
                case "GridViewFilterIsGreaterThanOrEqualTo":
                    return LanguageManager.Current.GetString("GridViewFilterIsGreaterThanOrEqualTo");
                case "GridViewFilterIsNotContainedIn":
                    return LanguageManager.Current.GetString("GridViewFilterIsNotContainedIn");
                case "GridViewFilterIsLessThan":
                    return LanguageManager.Current.GetString("GridViewFilterIsLessThan");
                case "GridViewFilterIsLessThanOrEqualTo":
                    return LanguageManager.Current.GetString("GridViewFilterIsLessThanOrEqualTo");
                case "GridViewFilterMatchCase":
                    return LanguageManager.Current.GetString("GridViewFilterMatchCase");
                case "GridViewFilterStartsWith":
                    return LanguageManager.Current.GetString("GridViewFilterStartsWith");
                case "GridViewFilterIsNull":
                    return LanguageManager.Current.GetString("GridViewFilterIsNull");
                case "GridViewFilterIsNotNull":
                    return LanguageManager.Current.GetString("GridViewFilterIsNotNull");
                case "GridViewFilterIsEmpty":
                    return LanguageManager.Current.GetString("GridViewFilterIsEmpty");
                case "GridViewFilterIsNotEmpty":
                    return LanguageManager.Current.GetString("GridViewFilterIsNotEmpty");
                case "GridViewGroupPanelText":
                    return LanguageManager.Current.GetString("GridViewGroupPanelText");
                case "GridViewGroupPanelTopText":
                    return LanguageManager.Current.GetString("GridViewGroupPanelTopText");
                case "GridViewGroupPanelTopTextGrouped":
                    return LanguageManager.Current.GetString("GridViewGroupPanelTopTextGrouped");
                case "GridViewSearchPanelTopText":
                    return LanguageManager.Current.GetString("GridViewSearchPanelTopText");
                case "GridViewColumnsSelectionButtonTooltip":
                    return LanguageManager.Current.GetString("GridViewColumnsSelectionButtonTooltip");
            }
            return base.GetStringOverride(key);
        }
    }

    public class ApplicationManager : ApplicationManagerBase
    {
        public override ApplicationInfo ApplicationInfo
        {
            get
            {
                // A new ApplicationInfo is built on every read from the current culture, user,
                // permissions and theme type; the casts require the Current objects to be of those
                // sender types.
                return new ApplicationInfo(LanguageManager.UiCulture, (UserSender)UserSenderManager.Current,
                    (PermissionSender)PermissionManager.Current,  ThemesManager.CurrentTheme.Type);
            }
        }

        public ApplicationManager()
        {
            // The new DialogManager is not stored here, so any lasting effect comes from the
            // constructor chain of DialogManagerBase.
            new DialogManager();
        }
        protected override void OnDispose()
        {

        }
        public override void ShutdownApp()
        {
            System.Windows.Application.Current.Shutdown();
        }
    }

    public class DialogManager:DialogManagerBase
    {
        /// <summary>
        /// Shows a modal open dialog owned by the main window and reports the chosen path, or
        /// string.Empty on cancel; a null callback is allowed. Example: extension "PDF" gives the
        /// filter "Plik pdf |*.pdf" and the default extension ".pdf".
        /// </summary>
        public override void OpenFileDialog(string extension, Action<string> pathResultCallback)
        {
            OpenFileDialog dialogFile = new OpenFileDialog
            {
                Filter = $"Plik {extension.ToLower()} |*.{extension.ToLower()}",
                AddExtension = true,
                DefaultExt = "." + extension.ToLower(),
                CheckFileExists = true,
            };
            bool? result = dialogFile.ShowDialog(System.Windows.Application.Current.MainWindow);
            // Both false and null from ShowDialog take the cancel branch.
            if (result == true)
            {
                if (pathResultCallback != null)
                    pathResultCallback(dialogFile.FileName);
            }
            else
            {
                if (pathResultCallback != null)
                    pathResultCallback(string.Empty);
            }
        }

        /// <summary>
        /// Same flow as OpenFileDialog, but prefilled with defaultName, with DefaultExt set without
        /// a leading dot and CheckFileExists left unset.
        /// </summary>
        public override void SaveFileDialog(string extension, string defaultName, Action<string> pathResultCallback)
        {
            SaveFileDialog dialogFile = new SaveFileDialog
            {
                AddExtension = true,
                DefaultExt = extension.ToLower(),
                FileName = defaultName,
                Filter = $"Plik {extension.ToLower()} |*.{extension.ToLower()}",
            };
            bool? result = dialogFile.ShowDialog(System.Windows.Application.Current.MainWindow);
            if (result == true)
            {
                if (pathResultCallback != null)
                    pathResultCallback(dialogFile.FileName);
            }
            else
            {
                if (pathResultCallback != null)
                    pathResultCallback(string.Empty);
            }
        }
        
        /// <summary>
        /// Alerts, messages and questions are forwarded to the application's own dialog controls,
        /// which take the caption first and the message second.
        /// </summary>
        public override void ShowAlert(string message, string caption)
        {
            Controls.Dialogs.ErrorDialog.Show(caption, message);
        }
        public override void ShowAlert(FrameworkElement content, string caption)
        {
            Controls.Dialogs.ErrorContentDialog.Show(caption, content);
        }
        public override int ShowCustomAlert(string message, string caption, string[] buttonsText)
        {
            return Controls.Dialogs.ErrorDialog.Show(caption, message, buttonsText);
        }
        public override void ShowMessage(string message, string caption)
        {
            Controls.Dialogs.InfoDialog.Show(caption, message);
        }
        
        public override void ShowQuestion(string message, string caption, MessageBoxResult[] buttonsRequired, Action<MessageBoxResult> resultCallback)
        {
            Controls.Dialogs.QuestDialog.Show(caption, message, buttonsRequired, resultCallback);
        }

        public override void ShowContentQuestion(FrameworkElement content, string caption, MessageBoxResult[] buttonsRequired, Action<MessageBoxResult> resultCallback)
        {
            Controls.Dialogs.QuestionContentDialog.Show(caption, content, buttonsRequired, resultCallback);
        }
        /// <summary>
        /// Variant with no callback that returns the result of QuestDialog.Show directly.
        /// </summary>
        public override MessageBoxResult ShowQuestionDialog(string message, string caption, MessageBoxResult[] buttonsRequired)
        {
            return Controls.Dialogs.QuestDialog.Show(caption, message, buttonsRequired, null);
        }
        
        /// <summary>
        /// Uses the Windows Forms folder browser; any result other than OK reports an empty string.
        /// </summary>
        protected override void ChooseFolderDialog(Action<string> pathresultcallback)
        {
            System.Windows.Forms.FolderBrowserDialog fdlg = new System.Windows.Forms.FolderBrowserDialog();
            pathresultcallback(fdlg.ShowDialog() == System.Windows.Forms.DialogResult.OK ? fdlg.SelectedPath : "");
        }
    }

    public static class ThemesManager
    {
        public delegate void ThemeHandler(Model.Themes.Theme old, Model.Themes.Theme current);

        public static event ThemeHandler ThemeChanged;

        /// <summary>
        /// Maps each application or control to the theme dictionary merged into its resources, so
        /// that a later apply removes exactly that dictionary; entries are overwritten and never
        /// removed.
        /// </summary>
        private static readonly System.Collections.Generic.IDictionary<System.Windows.Threading.DispatcherObject, ResourceDictionary> CurrentThemes;

        public static string ImagesFolderPrefix
        {
            get { return "/Assets/Images/"; }
        }

        public static string ImagesThemePrefix
        {
            // Example: with Dark current this yields "/Assets/Images/dark_".
            get { return ImagesFolderPrefix + CurrentTheme.Type.ToString().ToLower() + "_"; }
        }

        public static Uri CurrentThemeUri
        {
            get { return CurrentTheme.Uri; }
        }

        /// <summary>
        /// Two themes, Dark then Light, each with a localized display name and a XAML resource
        /// dictionary inside this assembly.
        /// </summary>
        public static System.Collections.Generic.IEnumerable<Model.Themes.Theme> AvailableThemes { get; } = new[]
        {
            new Model.Themes.Theme(Model.Themes.ThemesTypes.Dark, LanguageManager.Current.GetString("DarkTheme"),
                new Uri("/At.Application;component/Assets/DarkTheme.xaml", UriKind.Relative)),
            new Model.Themes.Theme(Model.Themes.ThemesTypes.Light, LanguageManager.Current.GetString("LightTheme"),
                new Uri("/At.Application;component/Assets/LightTheme.xaml", UriKind.Relative)),
        };

        /// <summary>
        /// Static initializers run in textual order, so this line runs after AvailableThemes is
        /// filled; the static constructor then replaces the value with the stored choice.
        /// </summary>
        public static Model.Themes.Theme CurrentTheme { get; private set; } = AvailableThemes.First();

        static ThemesManager()
        {
            CurrentThemes = new System.Collections.Generic.Dictionary<System.Windows.Threading.DispatcherObject, ResourceDictionary>();
            CurrentTheme = GetTheme();
        }

        public static ImageSource GetImageSource(string filename)
        {
            // Example: with Dark current and filename "close.png", the pack URI ends in
            // component/Assets/Images/dark_close.png.
            string path = "pack://application:,,,/At.Application;component" + ImagesThemePrefix + filename;
            return new ImageSourceConverter().ConvertFromInvariantString(path) as ImageSource;
        }

        public static void ApplyTheme(Model.Themes.Theme theme)
        {
            // Accepts only a theme from AvailableThemes as compared with != and throws
            // ArgumentException otherwise, including for null.
            if ((AvailableThemes ?? Enumerable.Empty<Model.Themes.Theme>()).All(x => x != theme))
            {
                throw new ArgumentException("Unknown theme!");
            }

            // Application.Current selects the Application overload of ApplyThemeImpl, so the
            // dictionary is tracked under the application object.
            ApplyThemeImpl(System.Windows.Application.Current, System.Windows.Application.Current.Resources, theme);
        }

        public static void ApplyTheme(System.Windows.Controls.Control control, Model.Themes.Theme theme)
        {
            if ((AvailableThemes ?? Enumerable.Empty<Model.Themes.Theme>()).All(x => x != theme))
            {
                throw new ArgumentException("Unknown theme!");
            }

            ApplyThemeImpl(control, control.Resources, theme);
        }

        public static void ApplyTheme(System.Windows.Application control, Model.Themes.Theme theme)
        {
            if ((AvailableThemes ?? Enumerable.Empty<Model.Themes.Theme>()).All(x => x != theme))
            {
                throw new ArgumentException("Unknown theme!");
            }

            ApplyThemeImpl(control, control.Resources, theme);
        }

        public static string AdaptNameToCurrentTheme(string name)
        {
            if (name == null)
            {
                throw new ArgumentNullException("name");
            }

            // Swaps another theme's prefix for the current one. With Light current,
            // "dark_save.png" becomes "light_save.png", while "save.png" and "light_save.png" come
            // back unchanged.
            string replacement = CurrentTheme.Type.ToString().ToLower() + "_";
            IEnumerable<String> toReplace = AvailableThemes.Where(th => th.Type != CurrentTheme.Type).Select(th => th.Type.ToString().ToLower() + "_");
            return MultiReplaceAtStart(name, toReplace, replacement);
        }

        internal static void ApplyTheme(System.Windows.Controls.Control control)
        {
            // The theme is the same before and after, so ThemeChanged is not raised; only the
            // control's dictionary is swapped.
            ApplyTheme(control, CurrentTheme);
        }

        private static Model.Themes.Theme GetTheme()
        {
            // Setting 1 selects Light, 0 selects Dark, and any other value selects the first
            // theme, Dark. Each theme is matched by the localized name it was created with.
            if (Settings.AtSetting.Current.Theme == 1)
                return AvailableThemes.Where(thema => thema.Name == LanguageManager.Current.GetString("LightTheme")).FirstOrDefault();
            else if (Settings.AtSetting.Current.Theme == 0)
                return AvailableThemes.Where(thema => thema.Name == LanguageManager.Current.GetString("DarkTheme")).FirstOrDefault();
            else
                return AvailableThemes.FirstOrDefault();
        }

        private static void ApplyThemeImpl(System.Windows.Application @object, ResourceDictionary resources, Model.Themes.Theme theme)
        {
            // CurrentTheme is switched before loading, so it shows the requested theme even if the
            // Uri is null or the loaded resource is not a ResourceDictionary.
            Model.Themes.Theme old = CurrentTheme;
            CurrentTheme = theme;
            ResourceDictionary oldTheme;
            if (CurrentThemes.TryGetValue(@object, out oldTheme))
            {
                // Removing the previous dictionary first keeps at most one dictionary from this
                // class in these resources.
                resources.MergedDictionaries.Remove(oldTheme);
            }

            if (theme != null && theme.Uri != null)
            {
                // Each apply loads a fresh dictionary instance, and that instance is what the map
                // stores for the next removal.
                var currTheme = System.Windows.Application.LoadComponent(theme.Uri) as ResourceDictionary;
                if (currTheme != null)
                {
                    resources.MergedDictionaries.Add(currTheme);
                    CurrentThemes[@object] = currTheme;
                }
            }

            // Inform that the theme is changed
            if (old != CurrentTheme)
            {
                ThemeChanged?.Invoke(old, CurrentTheme);
            }
        }

        /// <summary>
        /// Same steps as the Application overload, applied to a control's own Resources.
        /// </summary>
        private static void ApplyThemeImpl(System.Windows.Controls.Control @object, ResourceDictionary resources, Model.Themes.Theme theme)
        {
            Model.Themes.Theme old = CurrentTheme;
            CurrentTheme = theme;
            ResourceDictionary oldTheme;
            if (CurrentThemes.TryGetValue(@object, out oldTheme))
            {
                resources.MergedDictionaries.Remove(oldTheme);
            }

            if (theme != null && theme.Uri != null)
            {
                var currTheme = System.Windows.Application.LoadComponent(theme.Uri) as ResourceDictionary;
                if (currTheme != null)
                {
                    resources.MergedDictionaries.Add(currTheme);
                    CurrentThemes[@object] = currTheme;
                }
            }

            // Inform that the theme is changed
            if (old != CurrentTheme)
            {
                ThemeChanged?.Invoke(old, CurrentTheme);
            }
        }

        /// <summary>
        /// Returns replacement plus the rest of subject after the first prefix in toReplace that
        /// subject starts with. Later prefixes are not tried, and a null replacement counts as
        /// empty.
        /// </summary>
        private static string MultiReplaceAtStart(string subject, IEnumerable<String> toReplace, string replacement)
        {
            if (subject == null) {
                throw new ArgumentNullException("subject");
            }

            if (toReplace == null) {
                throw new ArgumentNullException("toReplace");
            }

            if (replacement == null) {
                replacement = "";
            }

            // No StringComparison is passed, so StartsWith compares using the current culture.
            foreach (string source in toReplace.Where(subject.StartsWith)) {
                return replacement + subject.Substring(source.Length);
            }

            return subject;
        }
    }
}

/*
 * Instance returns a new SettingsViewModel subclass object on each read; nothing is cached.
 */
namespace At.Application.ViewModel.Desiger
{
    class SettingsDesigneViewModel : SettingsViewModel
    {
        public static SettingsDesigneViewModel Instance
        {
            get { return new SettingsDesigneViewModel(); }
        }
    }
}

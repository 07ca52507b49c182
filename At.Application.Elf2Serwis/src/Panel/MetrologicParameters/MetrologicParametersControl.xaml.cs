/*
 * Code-behind for the metrologic parameters view. It creates a MetrologicParametersViewModel and
 * assigns it as ViewModel before InitializeComponent builds the controls. It also loads the
 * localized Elf 2.1 version text into a field when constructed.
 */
using At.Application.Elf2Serwis.Controls.EditControls;
using At.Application.Elf2Serwis.Languages;

namespace At.Application.Elf2Serwis.Panel.MetrologicParameters
{
    /// <summary>
    /// Logika dla MetrologicParametersControl.xaml
    /// </summary>
    public partial class MetrologicParametersControl
    {
        /// <summary>
        /// Elf 2.1 wersja FW
        /// </summary>
        private readonly string _elf21Version = LanguageManager.Current.GetString("Version_Elf2.1");

        public MetrologicParametersControl()
        {
            var viewModel = new MetrologicParametersViewModel();
            ViewModel = viewModel;
            InitializeComponent();
        }
    }
}

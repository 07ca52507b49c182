/*
 * Code-behind for a FrameControl panel whose markup is a two-column grid of seventeen rows. Each
 * row holds a caption label and a value label, and the value labels have no content set in the
 * markup. The constructor is the class's only logic: it gives each new panel its own
 * RegistersReadViewModel and only then builds the markup.
 */
using AT.Protocols.Pt012018.Hex.Decoder2_0;
using AT.Protocols.Pt012018.Hex.Decoder2_0.DataBlocks.Instance.VariableDataStructuresWithDateTimeAndTypes;
using At.Application.Elf2Serwis.Controls.EditControls;
using At.Application.Elf2Serwis.DataTemplate.Service.Interfaces.Common.ErrorManager;
using At.Application.Elf2Serwis.DataTemplate.Service.Interfaces.Common.Message;
using At.Application.Elf2Serwis.DataTemplate.Service.Interfaces.Models.ApartmentModel;
using At.Application.Elf2Serwis.DataTemplate.Service.Interfaces.Models.BuildingModel;
using At.Application.Elf2Serwis.DataTemplate.Service.Interfaces.Models.DistrictModel;
using At.Application.Elf2Serwis.DataTemplate.Service.Interfaces.Models.ManufactuererModel;
using At.Application.Elf2Serwis.DataTemplate.Service.Interfaces.Models.MeterModel;
using At.Application.Elf2Serwis.DataTemplate.Service.Interfaces.Models.ProjectsModel;
using At.Application.Elf2Serwis.DataTemplate.Service.Interfaces.Models.UserModel;
using At.Application.Elf2Serwis.Infrastructure;
using At.Application.Elf2Serwis.MaliScada.Service.Implementation.Models;
using At.Application.Elf2Serwis.MaliScada.Service.Interfaces.SocketService.InformacationBox;

namespace At.Application.Elf2Serwis.Panel.RefreshControl
{
    /// <summary>
    /// Interaction logic for HeatMeaterDiagnosticData.xaml
    /// </summary>
    public partial class HeatMeaterDiagnosticData : FrameControl
    {
        /// <summary>
        /// Every call creates a new view model, so two panels built here start with separate view
        /// models rather than a shared one.
        /// </summary>
        public HeatMeaterDiagnosticData()
        {
            ViewModel = new RegistersReadViewModel();
            // InitializeComponent loads the markup and creates the named labels. It runs after the
            // assignment, so ViewModel is already set while the markup is built.
            InitializeComponent();
        }
    }
}

/*
 * Hosts the transmission and work-time counters panel, creating a new
 * TransmisionParametersViewModel for it before the XAML content is built.
 */
using System.Diagnostics.CodeAnalysis;
using At.Application.Elf2Serwis.Controls.EditControls;

namespace At.Application.Elf2Serwis.Panel.RefreshControl;

/// <summary>
/// Interaction logic for TransmisionParametersControl.xaml
/// </summary>
public partial class TransmisionParametersControl : FrameControl
{
    #region Konstruktor

    public TransmisionParametersControl()
    {
        ViewModel = new TransmisionParametersViewModel();
        InitializeComponent();
    }

    #endregion Konstruktor
}

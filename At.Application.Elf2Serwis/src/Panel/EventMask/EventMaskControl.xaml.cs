/*
 * Frame editor panel for event masks; it only builds its XAML and sets a new EventMaskViewModel as
 * its data context.
 */
using System.Xml.Serialization;
using Elf2.Core;
using Elf2.Core.EventArgs;
using AT.Protocols.Pt012018;
using At.Application.Elf2Serwis.Controls.EditControls;
using At.Application.Elf2Serwis.Languages;
using At.Application.Elf2Serwis.Manager;
using At.Application.Elf2Serwis.Models;
using At.Application.Elf2Serwis.XsdValidator;
using Telerik.Windows.Controls;
using Telerik.Windows.Data;

namespace At.Application.Elf2Serwis.Panel.EventMask
{
    /// <summary>
    /// EventMaskControl.xaml
    /// </summary>
    public partial class EventMaskControl : FrameEditControl
    {
        public EventMaskControl()
        {
            InitializeComponent();
            // Each control instance gets its own view model, so its state is not shared with other
            // instances.
            DataContext = new EventMaskViewModel();
        }
    }
}

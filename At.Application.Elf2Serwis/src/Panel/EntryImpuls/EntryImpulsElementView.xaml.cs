/*
 * A WPF user control whose constructor only loads the layout declared in its XAML.
 */
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;

namespace At.Application.Elf2Serwis.Panel.EntryImpuls
{
    public partial class EntryImpulsElementView : UserControl
    {
        public EntryImpulsElementView()
        {
            InitializeComponent();
        }
    }
}

/*
 * Hosts the global counters panel, with a new GlobalCounterViewModel as its data context and a
 * localised title.
 */
using At.Application.Elf2Serwis.Languages;
using At.Application.Model;

namespace At.Application.Elf2Serwis.Controls.ToolBars
{
    /// <summary>Side panel of the global counters (HeatMeterManager.ReadGlobalRegisters).</summary>
    public partial class GlobalCounterControl : SubContent
    {
        public GlobalCounterControl()
        {
            InitializeComponent();
            // Every instance of this control gets its own view model, and with it its own
            // subscription.
            DataContext = new GlobalCounterViewModel();
        }

        public override string Title => LanguageManager.Current.GetString("GlobalCounters_Header");

        protected override void OnDispose()
        {
        }
    }
}

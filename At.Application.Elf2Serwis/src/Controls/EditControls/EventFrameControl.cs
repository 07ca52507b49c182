/*
 * Replaces the style that the base constructors applied with the FrameEventControlStyle
 * application resource.
 */
#region Using Directives

using System.Windows;

#endregion

namespace At.Application.Elf2Serwis.Controls.EditControls
{
    public class EventFrameControl : FrameControl
    {
        public EventFrameControl()
            : base()
        {
            this.Style = (Style)System.Windows.Application.Current.FindResource("FrameEventControlStyle");
        }
    }
}

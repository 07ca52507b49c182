/*
 * Holds the three pieces of the main screen: the content view, the toolbar view and the menu
 * model. The setters are internal, so only this assembly can fill them in.
 */
using System.Security.Permissions;
using System.Windows.Controls;
using At.Application.Model.Themes;

namespace At.Application.Model
{
    public class ApplicationContent
    {
        public UserControl Content { get; internal set; }

        public UserControl ToolBarInfo { get; internal set; }

        public MenuModel MenuModel { get; internal set; }
    }
}

/*
 * Lists the Dark and Light themes, each with a Polish display description.
 */
using System.ComponentModel;

namespace At.Application.Model.Themes
{
    public enum ThemesTypes
    {
        [Description("Ciemny")]
        Dark,

        [Description("Jasny")]
        Light
    }
}

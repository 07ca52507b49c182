/*
 * Lists the named button style variants, with None first as value zero.
 */
namespace At.Application.Model.AttachedProperties
{
    /// <summary>
    /// Class stylów przycisków
    /// </summary>
    public enum RadBatonStyles
    {
        None,
        OrangeButton,
        LinkButton,
        OrangeLinkButton,
        OrangeBorderButton,
        OrangeLinkButtonForFrameEdit
    }

}

/*
 * Declares a void delegate type whose handlers receive a SubControl.
 */
namespace At.Application.Controls
{
    public delegate void CloseEventHandler(SubControl subControl);
}

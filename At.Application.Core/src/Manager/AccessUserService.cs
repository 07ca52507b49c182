/*
 * Declares the callback signature used to report a change in a busy flag.
 */
namespace At.Application.Core.Manager
{
    public delegate void IsBusyChange(bool isBusy);
}

/*
 * States of Main.State; Waiting, the first member, is its value before any change.
 */
namespace At.Application.Model
{
    public enum ApplicationCoreStates
    {
        Waiting,
        Initialized,
        Ready,
        FatalError,
        Quit,
        LockedAccess,
        LockedService
    }
}

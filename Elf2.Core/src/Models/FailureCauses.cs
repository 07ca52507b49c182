/*
 * Enumerates two failure causes: an unreadable state or a missing jumper.
 */
namespace Elf2.Core.Models
{
    public enum FailureCauses
    {
        CouldNotReadState,

        HasNoJumper,
    }
}

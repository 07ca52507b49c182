/*
 * Two states with explicit values: InActiv is 0, the default, and Activ is 1.
 */
namespace At.Application.Elf2Serwis.Enums
{
    public enum State
    {
        InActiv = 0,
        Activ = 1
    }
}

/*
 * Each value is the power of ten of its SI prefix; for example, Kilo = 3 means ×10^3 and Mili = -3
 * means ×10^-3.
 */
namespace AT.Protocols.Register.Components
{
    public enum SiPrefix : int
    {
        NoPrefix = 0,
        Yotta = 24,
        Zetta = 21,
        Exa = 18,
        Peta = 15,
        Tera = 12,
        Giga = 9,
        Mega = 6,
        Kilo = 3,
        Hecto = 2,
        Deca = 1,
        Deci = -1,
        Centi = -2,
        Mili = -3,
        Micro = -6,
        Nano = -9,
        Pico = -12,
        Femto = -15,
        Atto = -18,
        Zepto = -21,
        Yocto = -24
    }
}

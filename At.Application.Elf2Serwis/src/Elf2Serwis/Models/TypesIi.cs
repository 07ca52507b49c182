/*
 * Four meter kinds numbered 0 to 3; HeatMeterSupply is the default value 0.
 */
namespace Elf2Serwis.Models
{
    public enum TypesIi
    {
        HeatMeterSupply,
        HeatMeterReturn,
        CoolnessMeterSupply,
        CoolnessMeterReturn
    }
}

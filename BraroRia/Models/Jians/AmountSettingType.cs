/*
 * Public amount modes, the same five values as the JianUnity enum.
 */
namespace BraroRia.Models.Jians
{
    public enum AmountSettingType
    {
        Full,
        Multiple,
        Amount,
        Tally,
        Between,
    }
}

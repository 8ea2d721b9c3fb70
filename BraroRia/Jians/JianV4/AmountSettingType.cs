/*
 * Internal amount modes for this namespace: full, multiple or amount.
 */
namespace BraroRia.Jians.JianV4
{
    internal enum AmountSettingType
    {
        Full,
        Multiple,
        Amount
    }
}

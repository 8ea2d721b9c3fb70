/*
 * Internal amount parameter modes: full, multiple or a fixed amount.
 */
namespace BraroRia.Jians.Jian
{
    internal enum AmountParameterType
    {
        Full,
        Multiple,
        Amount
    }
}

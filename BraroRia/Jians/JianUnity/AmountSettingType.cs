/*
 * Public amount modes, adding Tally and Between after the three shared ones.
 */
using System.Windows.Forms;

namespace BraroRia.Jians.JianUnity
{
    public enum AmountSettingType
    {
        Full,
        Multiple,
        Amount,
        Tally,
        Between
    }
}

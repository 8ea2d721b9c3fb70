/*
 * Internal amount modes and project types; primary is 1 and common is 2, with Chinese
 * descriptions.
 */
using System.ComponentModel;

namespace BraroRia.Jians.JianV3
{
    internal enum AmountSettingType
    {
        Full,
        Multiple,
        Amount
    }

    internal enum ProjectType
    {
        [Description("主控项目")]
        Primary = 1,
        [Description("一般项目")]
        Common = 2,
    }
}

/*
 * Fail-number icon types and link node types; Area is set to 3, so 2 is skipped and Formula is 4.
 */
using System.ComponentModel;

namespace BraroRia.Models
{
    public enum FailNumberIconType
    {
        ShanJiaoXing, YuanXing, FangXing, Kongbai
    }

    public enum LinkNodeType
    {
        [Description("节点")]
        None,
        [Description("链接")]
        Link,
        [Description("区域变量")]
        Area = 3,
        [Description("公式")]
        Formula
    }
}

using System.Drawing;
using BraroRia;

namespace BraroRia {


/// <summary>
/// 表格背景颜色
/// </summary>
public class CellColors
{
    /// <summary>
    /// Plain white for cells with no special role. SignBackgroundColor and SignTextColor are white
    /// as well, so signature text set on a signature background has no colour contrast.
    /// </summary>
    public static readonly Color DefaultBackgroundColor = Color.White;


    /// <summary>
    /// 存在多个平定表格的颜色
    /// </summary>
    public static readonly Color MultiplePingdingCellBackgroundColor = Color.FromArgb(103, 203, 51);

    /// <summary>
    /// 存在单个平定表格的颜色
    /// </summary>
    public static readonly Color SinglePingDingBackgroundColor = Color.FromArgb(204, 255, 255);

    /// <summary>
    /// 检验批容量的颜色
    /// </summary>
    public static readonly Color JianCapacityBackgroundColor = Color.FromArgb(165, 203, 247);

    /// <summary>
    /// 检验批项目的颜色
    /// </summary>
    public static readonly Color JianProjectBackgroundColor = Color.FromArgb(254, 245, 241);


    /// <summary>
    /// 检验批中文本框特殊颜色
    /// </summary>
    public static readonly Color SpecialBackgroundColor = Color.FromArgb(254, 245, 241);


    /// <summary>
    /// 签字相关的背景颜色
    /// </summary>
    public static readonly Color SignBackgroundColor = Color.White;

    /// <summary>
    /// 签字相关文字颜色
    /// </summary>
    public static readonly Color SignTextColor = Color.White;

    /// <summary>
    /// 区段和部位的背景颜色
    /// </summary>
    public static readonly Color AreaLinkBackgroundColor = Color.FromArgb(254, 245, 241);

    /// <summary>
    /// 有公式的链接的背景颜色
    /// </summary>
    public static readonly Color FormulaLinkBackgroundColor = Color.FromArgb(254, 245, 241);

    /// <summary>
    /// 评定表格的颜色
    /// </summary>
    public static readonly Color PingDingBackgroundColor = Color.FromArgb(255, 200, 150);


    //其余的默认颜色
    public static readonly Color OtherDefaultBackgroundColor = Color.FromArgb(165, 203, 247);

    /// <summary>
    /// 标签的颜色
    /// </summary>
    public static readonly Color TagColor = Color.FromArgb(165, 203, 247);

    /// <summary>
    /// 签名图片的颜色
    /// </summary>
    public static readonly Color SignaturePictureColor = Color.FromArgb(231, 233, 255);
}
}

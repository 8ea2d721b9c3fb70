using NortaNia.Models;

namespace GarroRa.Utils
{
    /// <summary>
    /// 内置表格（2018版检验批表）的固定单元格位置。
    /// 2018版表格在第一页的固定位置保存检验批名称和附表页模板（附表页模板的文档内容以Base64文字保存，见 CellUtils.GetCellDataStream）。
    /// </summary>
    internal static class BuiltinTables
    {
        /// <summary>
        /// 检验批名称所在格：第一页第3行第3列
        /// </summary>
        public static CellPosition GetPositionOfJianTitle2018()
        {
            return new CellPosition { Sheet = 0, Col = 3, Row = 3 };
        }

        /// <summary>
        /// 附表页模板所在格：第一页第1行第1列
        /// </summary>
        public static CellPosition GetPositionOfCommonAttachment2018()
        {
            return new CellPosition { Sheet = 0, Col = 1, Row = 1 };
        }
    }
}

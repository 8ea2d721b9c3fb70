using NortaNia.Models;

namespace GarroRa.Models.Wbs1
{
    /// <summary>
    /// One rule for filling a link code into a cell, located either by keyword or by fixed cell
    /// position.
    /// </summary>
    class AutoSetLinkModel
    {
        /// <summary>
        /// 模式
        /// </summary>
        public ModeType Mode { get; set; }
        /// <summary>
        /// 定位单元格名称
        /// </summary>
        public CellPosition Position { get; set; }
        /// <summary>
        /// 关键字
        /// </summary>
        public string Keyword { get; set; }
        /// <summary>
        /// 关键字编号
        /// </summary>
        public int? KeywordIndex { get; set; }
        /// <summary>
        /// 填入关联单元格方向
        /// </summary>
        public DirectionType Direction { get; set; }
        /// <summary>
        /// 填入的单元格的值
        /// </summary>
        public string LinkCode { get; set; }

        /// <summary>
        /// 模式类型
        /// </summary>
        public enum ModeType
        {
            /// <summary>
            /// Locate by searching for Keyword; KeywordIndex picks which occurrence when it appears
            /// more than once, and null leaves the choice unset.
            /// </summary>
            Keyword = 0,
            /// <summary>
            /// 根据坐标
            /// </summary>
            Position = 1
        }
        /// <summary>
        /// 关联方向类型
        /// </summary>
        public enum DirectionType
        {
            /// <summary>
            /// 右
            /// </summary>
            Right = 0,
            /// <summary>
            /// 下
            /// </summary>
            Down = 1,
            /// <summary>
            /// 自己
            /// </summary>
            Self = 2
        }
    }
}

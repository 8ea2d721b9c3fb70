using AxCELL50LibU;
using SyroRex;
using SyroRex.Delegates;
using BraroRia.GongLus.UserDatas;

namespace BraroRia.Formulas
{
    /// <summary>
    /// 执行过程中传入的参数
    /// </summary>
    public class ExecuteParameter
    {
        /// <summary>
        /// 单元格控件
        /// </summary>
        public AxCell Cell { get; set; }

        /// <summary>
        /// 工作表
        /// </summary>
        public int Sheet { get; set; }
        /// <summary>
        /// 评定单元格列坐标
        /// </summary>
        public int Col { get; set; }

        /// <summary>
        /// 评定单元格行坐标
        /// </summary>
        public int Row { get; set; }

        /// <summary>
        ///  检查是否为当前单元格操作，防止单元格数据遍历的时候将数据赋值到非操作单元格中
        /// </summary>
        /// <param name="sheet"></param>
        /// <param name="col"></param>
        /// <param name="row"></param>
        /// <returns></returns>
        public bool CheckIsCurrentCell(int sheet, int col, int row)
        {
            // All three coordinates must match the control's current sheet, column and row; any
            // differing one returns false.
            return Cell.GetCurSheet() == sheet && Cell.GetCurrentCol() == col && Cell.GetCurrentRow() == row;
        }
    }


    /// <summary>
    /// 随机数公式的执行参数
    /// </summary>
    public class RandomExecuteParameter : ExecuteParameter
    {
        #region 以下是随机数公式用到的参数

        /// <summary>
        /// 获得合格率的百分比的方法
        /// </summary>
        public XFunc<int> GetPassPercentFunc { get; set; }

        /// <summary>
        /// 占位符类型小于2位的时候的二位小数填充
        /// </summary>
        public int RandomLess2Precision { get; set; }

        /// <summary>
        /// 占比两位及以上的时候的精度（用作百分百随机数的时候，超标的时候多保留几位小数）
        /// </summary>
        public int RandomPrecision { get; set; }

        /// <summary>
        /// 随机数填充范围
        /// </summary>
        public RandomFillingRangeType RandomFillingRange { get; set; }
        /// <summary>
        ///  不合格随机数图标
        /// </summary>
        public RandomFailNumberIconType FailNumberIcon { get; set; } = RandomFailNumberIconType.ShanJiaoXing;

        /// <summary>
        /// 合格率保留小数位数
        /// </summary>
        public int PassRateDecimalDigits { get; set; }

        /// <summary>
        /// 不合格随机数显示红色标记
        /// </summary>
        public bool UnPassRandomNumberShowTag { get; set; }

        /// <summary>
        /// 超标随机数乘以倍数
        /// </summary>
        public double NoPassMultiple { get; set; }

        /// <summary>
        /// 多倍随机数起始位置
        /// </summary>
        public NortaNia.Models.CellPosition MultiplePingDingPosition { get; set; }
        #endregion
    }
}

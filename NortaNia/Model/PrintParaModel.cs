namespace NortaNia.Model
{
    /// <summary>
    /// 打印参数
    /// </summary>
    public class PrintParaModel
    {
        /// <summary>
        /// 打印隐藏的单元格
        /// </summary>
        public bool PrintWithHideCell { get; set; }

        /// <summary>
        /// 打印3D效果
        /// </summary>
        public bool Print3D { get; set; }

        /// <summary>
        /// 单色打印
        /// </summary>
        public bool PrintWithSigleColor { get; set; }

        /// <summary>
        /// 打印表格线
        /// </summary>
        public bool PrintTableLine { get; set; }
    }
}

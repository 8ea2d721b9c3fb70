namespace BraroRia.Models.Jians
{
    /// <summary>
    /// The nullable amounts are unset when not given; the shown code does not tie any of them to a
    /// given Type.
    /// </summary>
    public class AmountSetting
    {
        /// <summary>
        /// 类型
        /// </summary>
        public AmountSettingType Type { get; set; }

        /// <summary>
        /// 最小值
        /// </summary>
        public double? MinAmount { get; set; }

        /// <summary>
        /// 倍数
        /// </summary>
        public double? Multiple { get; set; }

        /// <summary>
        /// 值
        /// </summary>
        public double? Amount { get; set; }

        /// <summary>
        /// 值
        /// </summary>
        public double? BetweenAmount { get; set; }
    }
}

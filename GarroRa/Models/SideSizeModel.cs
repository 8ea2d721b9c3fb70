namespace GarroRa.Models
{
    /// <summary>
    /// 程序左侧和右侧界面的大小设置
    /// </summary>
    public class SideSizeModel
    {
        /// <summary>
        /// 宽度占比，值在80-300的范围，80(左边占13.3%，右边占86.7%)，100(左边20%，右边80%)，150(左边33.3%，右边66.7%),300(左边75%，右边25%)
        /// </summary>
        public int WidthPercentage { get; set; }

        /// <summary>
        /// 最小宽度(像素)
        /// </summary>
        public int? MinWidth { get; set; }

        /// <summary>
        /// 最大宽度(像素)
        /// </summary>
        public int? MaxWidth { get; set; }
    }
}

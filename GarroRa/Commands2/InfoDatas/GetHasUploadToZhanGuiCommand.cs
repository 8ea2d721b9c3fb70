using SyroRex.Bus;

namespace GarroRa.Commands2.InfoDatas
{
    /// <summary>
    /// 获取信息项的上传（提交）状态：返回 InfoState 的值，1（提交中）、2（已提交）时表格不可编辑。
    /// </summary>
    class GetHasUploadToZhanGuiCommand : Command
    {
        /// <summary>
        /// 信息标识。
        /// </summary>
        public long InfoId { get; set; }

        /// <summary>
        /// true：InfoId 为主表本身；false：InfoId 为复制来源的小项。两者的状态读法相同。
        /// </summary>
        public bool SelectBigInfo { get; set; }

        /// <summary>
        /// 返回状态值；信息项未加载时为 0（草稿）。
        /// </summary>
        public int ReturnData { get; set; }
    }
}

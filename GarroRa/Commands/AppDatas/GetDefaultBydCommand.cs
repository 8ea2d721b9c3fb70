namespace GarroRa.Commands.AppDatas
{
    /// <summary>
    /// 获取默认施工单位
    /// </summary>
    internal class GetDefaultBydCommand : SyroRex.Bus.Command
    {
        /// <summary>
        /// 获取到的表ID
        /// </summary>
        public string ReturnTableId { get; set; }
    }
}

namespace GarroRa.Commands.InfoChangedCells
{
    /// <summary>
    /// 获取已经修改过的原始表格文件数量
    /// </summary>
    internal class GetFileCountCommand : SyroRex.Bus.Command
    {
        /// <summary>
        /// 获取到的数量
        /// </summary>
        public int ReturnAmount { get; set; }
    }
}

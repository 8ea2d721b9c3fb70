namespace GarroRa.Commands.Mbs
{
    /// <summary>
    /// 是否启用添加检验批
    /// </summary>
    internal class StartAddingMbCommand : SyroRex.Bus.Command
    {
        // 启用状态
        public bool Enabled { get; set; }
    }
}

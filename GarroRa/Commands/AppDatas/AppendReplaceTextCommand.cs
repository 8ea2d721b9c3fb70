namespace GarroRa.Commands.AppDatas
{
    /// <summary>
    /// 添加替换的文本
    /// </summary>
    internal class AppendReplaceTextCommand : SyroRex.Bus.Command
    {
        /// <summary>
        /// 文本
        /// </summary>
        public string Text { get; set; }
    }
}

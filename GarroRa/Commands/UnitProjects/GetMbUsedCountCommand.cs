namespace GarroRa.Commands.UnitProjects
{
    // 获取工程下某个检验批所有表格数量
    internal class GetMbUsedCountCommand : SyroRex.Bus.Command
    {
        // 检验批节点ID（企业自建或官方范本）
        public long MbNodeId { get; set; }

        // 是否官方范本的检验批节点
        public bool OfficialMb { get; set; }

        // 被选择的检验批包含的表格数量
        public int ReturnCount { get; set; }
    }
}

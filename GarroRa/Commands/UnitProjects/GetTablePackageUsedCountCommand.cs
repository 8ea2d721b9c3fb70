namespace GarroRa.Commands.UnitProjects
{
    // 获取工程中某个表格包所有表格数量
    internal class GetTablePackageUsedCountCommand : SyroRex.Bus.Command
    {
        // 表格包节点ID
        public long TablePackeageId { get; set; }

        // 检验批节点ID（官方范本或企业自建），可以为空。如果不为空，也就是获取某个表格包下某个检验批的表格数量，如果为空，也就是获取某个表格包下所有表格的数量
        public long? MbNodeId { get; set; }

        // 被选择的表格包包含的表格的数量
        public int ReturnCount { get; set; }
    }
}

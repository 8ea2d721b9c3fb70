namespace GarroRa.Commands.PageUrls
{
    // 获取工程中表格包详情页面URL
    internal class GetTablePackageDetailsPageCommand : SyroRex.Bus.Command
    {
        // 表格包节点ID
        public long TablePackageId { get; set; }

        // 获取到的页面URL
        public string ReturnUrl { get; set; }
    }
}

namespace GarroRa.Commands.PageUrls
{
    // 获取检验批备注页面URL
    internal class GetRemarkPageCommand : SyroRex.Bus.Command
    {
        // 节点ID
        public long NodeId { get; set; }
        // 获取到的页面URL
        public string ReturnUrl { get; set; }
    }
}

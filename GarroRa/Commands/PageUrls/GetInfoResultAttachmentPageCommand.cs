namespace GarroRa.Commands.PageUrls
{
    // 获取检验批表格检验结果附件页面URL
    internal class GetInfoResultAttachmentPageCommand : SyroRex.Bus.Command
    {
        // 检验批表格ID
        public long InfoId { get; set; }
        // 获取到的页面URL
        public string ReturnUrl { get; set; }
    }
}

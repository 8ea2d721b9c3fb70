using System;

namespace GarroRa.Commands.PageUrls
{
    // 获取检验批表格附件页面
    [Obsolete]
    internal class GetInfoAttachmentPageCommand : SyroRex.Bus.Command
    {
        // 检验批表格ID
        public long InfoId { get; set; }
        // 获取到的页面URL
        public string ReturnUrl { get; set; }
    }
}

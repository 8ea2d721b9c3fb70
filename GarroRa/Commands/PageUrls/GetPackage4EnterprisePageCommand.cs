using System;

namespace GarroRa.Commands.PageUrls
{
    // 获取表格包库企业定制页面URL
    [Obsolete]
    internal class GetPackage4EnterprisePageCommand : SyroRex.Bus.Command
    {
        // 获取到的页面URL
        public string ReturnUrl { get; set; }
    }
}

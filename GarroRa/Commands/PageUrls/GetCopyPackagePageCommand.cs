namespace GarroRa.Commands.PageUrls
{
    // 获取工程复制表格包页面URL
    internal class GetCopyPackagePageCommand : SyroRex.Bus.Command
    {
        // 获取到的页面URL
        public string ReturnUrl { get; set; }
    }
}

namespace GarroRa.Commands.PageUrls
{
    // 获取工程表格包管理页面URL
    internal class GetProjectPackagePageCommand : SyroRex.Bus.Command
    {
        // 获取到的页面URL
        public string ReturnUrl { get; set; }
    }
}

namespace GarroRa.Commands.PageUrls
{
    // 获取表格模版库页面URL
    internal class GetTemplatePackagePageCommand : SyroRex.Bus.Command
    {
        // 获取到的页面URL
        public string ReturnUrl { get; set; }
    }
}

namespace GarroRa.Commands.PageUrls
{
    // 获取单位工程列表页面URL
    internal class GetUnitProjectsPageCommand : SyroRex.Bus.Command
    {
        // 获取到的页面URL
        public string ReturnUrl { get; set; }
    }
}

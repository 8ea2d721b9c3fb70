namespace GarroRa.Commands.PageUrls
{
    // 获取单位工程选择页面URL
    internal class GetTableProjectSelectorPageCommand : SyroRex.Bus.Command
    {
        // 获取到的页面URL
        public string ReturnUrl { get; set; }
    }
}

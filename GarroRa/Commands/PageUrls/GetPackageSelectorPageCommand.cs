namespace GarroRa.Commands.PageUrls
{
    // 获取工程中表格包选择页面URL
    internal class GetPackageSelectorPageCommand : SyroRex.Bus.Command
    {
        // 获取到的页面URL
        public string ReturnUrl { get; set; }
    }
}

namespace GarroRa.Commands.PageUrls
{
    // 获取检验批库页面URL
    internal class GetMbsPageCommand : SyroRex.Bus.Command
    {
        // 获取到的页面URL
        public string ReturnUrl { get; set; }
    }
}

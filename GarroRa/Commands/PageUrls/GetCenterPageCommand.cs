namespace GarroRa.Commands.PageUrls
{
    // 获取表格包中心页面URL
    internal class GetCenterPageCommand : SyroRex.Bus.Command
    {
        // 是否仅包含官方范本和表格包库
        public bool WithoutRandom { get; set; }

        // 获取到的页面URL
        public string ReturnUrl { get; set; }
    }
}

namespace GarroRa.Commands.Mbs
{
    /// <summary>
    /// 显示企业自建附加设置窗体
    /// </summary>
    internal class ShowSelfMbManageFormCommand : SyroRex.Bus.Command
    {
    }
}

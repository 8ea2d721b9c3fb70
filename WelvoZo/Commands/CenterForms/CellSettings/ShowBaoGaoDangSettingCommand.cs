using SyroRex.Bus;

namespace WelvoZo.Commands.CenterForms.CellSettings
{
    /// <summary>
    /// 报告单记录表设置
    /// </summary>
    public class ShowBaoGaoDangSettingCommand : Command
    {

    }
}

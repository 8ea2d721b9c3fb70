using SyroRex.Bus;

namespace WelvoZo.Commands.CenterForms.CellSettings
{
    /// <summary>
    /// 合格率设置
    /// </summary>
    public class ShowHglSettingCommand : Command
    {

    }
}

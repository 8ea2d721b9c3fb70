using SyroRex.Bus;

namespace WelvoZo.Commands.CenterForms.CellSettings
{
    /// <summary>
    /// 数字倍率随机参数设置
    /// </summary>
    public class ShowMultipleRandomSettingCommand : Command
    {

    }
}

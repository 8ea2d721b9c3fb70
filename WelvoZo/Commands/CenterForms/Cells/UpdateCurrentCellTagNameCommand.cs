using SyroRex.Bus;

namespace WelvoZo.Commands.CenterForms.Cells
{
    /// <summary>
    /// 更新当前Cell单元格的TAG属性
    /// </summary>
    public class UpdateCurrentCellTagNameCommand : Command
    {

    }
}

/*
 * Command with one flag, CanManageFormulaVariables, false unless the sender sets it.
 */
using SyroRex.Bus;

namespace WelvoZo.Commands.CenterForms.CellSettings
{
    public class ShowJianGDSettingCommand : Command
    {
        /// <summary>
        /// 是否允许管理公式变量
        /// </summary>
        public bool CanManageFormulaVariables { get; set; }
    }
}

/*
 * Command carrying a single DefaultName string, null until the sender sets it.
 */
using SyroRex.Bus;

namespace WelvoZo.Commands.CenterForms.Cells
{
    public class ShowExportExcelCommand : Command
    {
        public string DefaultName { get; set; }
    }
}

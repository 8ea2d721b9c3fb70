/*
 * Command carrying a DefaultName string and a SigleColor flag, false by default.
 */
using SyroRex.Bus;

namespace WelvoZo.Commands.CenterForms.Cells
{
    public class ShowExportCurrentTabPdfCommand : Command
    {
        public string DefaultName { get; set; }
        public bool SigleColor { get; set; }
    }
}

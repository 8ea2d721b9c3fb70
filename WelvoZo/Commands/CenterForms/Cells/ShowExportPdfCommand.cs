/*
 * Command carrying DefaultName, a SigleColor flag and QrCodeContent, all unset by default.
 */
using SyroRex.Bus;

namespace WelvoZo.Commands.CenterForms.Cells
{
    public class ShowExportPdfCommand : Command
    {
        public string DefaultName { get; set; }
        public bool SigleColor { get; set; }
        public string QrCodeContent { get; set; }
    }
}

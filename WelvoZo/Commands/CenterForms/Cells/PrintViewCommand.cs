/*
 * Command carrying a SigleColorPrint flag and a QrCodeContent string, false and null by default.
 */
using SyroRex.Bus;

namespace WelvoZo.Commands.CenterForms.Cells
{
    public class PrintViewCommand : Command
    {
        public bool SigleColorPrint { get; set; }
        public string QrCodeContent { get; set; }
    }
}

/*
 * Command carrying three path strings, for an install exe, a system file and a source file, with
 * no defaults or checks.
 */
using SyroRex.Bus;

namespace WelvoZo.Commands.CenterForms.Cells
{
    public class ShowInsertSpecialCharCommand : Command
    {
        public string SpecialCharInstallExeFilePath { get; set; }

        public string SpecialCharSystemFilePath { get; set; }

        public string SpecialCharSourceFilePath { get; set; }
    }
}

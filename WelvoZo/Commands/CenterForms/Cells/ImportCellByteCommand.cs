/*
 * Command carrying one FilePath string, unchecked and null unless the sender sets it.
 */
using SyroRex.Bus;

namespace WelvoZo.Commands.CenterForms.Cells
{
    public class ImportCellByteCommand : Command
    {
        public string FilePath { get; set; }
    }
}

/*
 * Carries a cell control, a link code and the content string that goes with it.
 */
using SyroRex.Bus;

namespace BraroRia.Commands.Common
{
    public class FillLinkContentCommand : Command
    {
        public AxCELL50LibU.AxCell Cell { get; set; }
        public string LinkCode { get; set; }
        public string Content { get; set; }
    }
}

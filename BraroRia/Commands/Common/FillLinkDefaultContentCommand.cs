/*
 * Carries a cell control, a fill-everything flag, an optional sheet limit, and a delegate that
 * maps one string to another.
 */
using SyroRex.Bus;
using SyroRex.Delegates;

namespace BraroRia.Commands.Common
{
    public class FillLinkDefaultContentCommand : Command
    {
        public AxCELL50LibU.AxCell Cell { get; set; }
        public bool AllFill { get; set; }
        public int? LimitedSheet { get; set; }
        public XFunc<string, string> GetLinkFirstValueFunc { get; set; }
    }
}

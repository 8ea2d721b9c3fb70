/*
 * Holds a cell control, two delegates that yield the table name and part text when invoked, and a
 * title flag with its text.
 */
using SyroRex.Bus;
using SyroRex.Delegates;

namespace BraroRia.Commands.Common
{
    public class FillBaoYanInfoCommand : Command
    {
        public AxCELL50LibU.AxCell Cell { get; set; }
        public XFunc<string> GetTableNameFunc { get; set; }
        public XFunc<string> GetPartFunc { get; set; }
        public bool FillTableTitle { get; set; }
        public string TableTitle { get; set; }
    }
}

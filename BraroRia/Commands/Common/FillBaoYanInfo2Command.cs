/*
 * Command data holding a cell control, two delegates that yield the table name and part text, and
 * a title flag with its text; its fields match FillBaoYanInfoCommand one for one.
 */
using SyroRex.Bus;
using SyroRex.Delegates;

namespace BraroRia.Commands.Common
{
    public class FillBaoYanInfo2Command : Command
    {
        public AxCELL50LibU.AxCell Cell { get; set; }
        public XFunc<string> GetTableNameFunc { get; set; }
        public XFunc<string> GetPartFunc { get; set; }
        public bool FillTableTitle { get; set; }
        public string TableTitle { get; set; }
    }
}

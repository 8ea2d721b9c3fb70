/*
 * Bus command describing a change at one cell position in an AxCell. It carries a record-format
 * string, a random-build flag, the prior capacity text, and delegates that supply two
 * qualified-percent integers.
 */
using AxCELL50LibU;
using NortaNia.Models;
using SyroRex.Bus;
using SyroRex.Delegates;

namespace BraroRia.Commands.Jians
{
    public class JianTFCellChangeCommand : Command
    {
        public AxCell Cell { get; set; }

        public CellPosition ChangePosition { get; set; }

        public string CheckRecordFormatContent { get; set; }

        public bool BuildRandom { get; set; }

        public string OriginalCapacity { get; set; }

        public XFunc<int> GetPrimaryProjectQualifiedPercentFunc { get; set; }

        public XFunc<int> GetCommonProjectQualifiedPercentFunc { get; set; }
    }
}

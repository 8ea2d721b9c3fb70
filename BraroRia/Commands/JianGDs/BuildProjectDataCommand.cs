/*
 * Inputs for building one project's data at a given cell position: a cell control, the changed
 * position, a pass-percent switch with its delegate and decimal count, and eight format strings
 * split into primary and general, record and result, each with an "all" variant.
 */
using NortaNia.Models;
using SyroRex.Bus;
using SyroRex.Delegates;

namespace BraroRia.Commands.JianGDs
{
    public class BuildProjectDataCommand : Command
    {
        public AxCELL50LibU.AxCell Cell { get; set; }
        public CellPosition ChangePosition { get; set; }
        public bool BuildPassPercent { get; set; }
        public XFunc<int> GetPassPercentFunc { get; set; }
        public int PassDecimalPoint { get; set; }
        public string PrimaryCheckResultAllFormat { get; set; }
        public string GeneralCheckResultAllFormat { get; set; }
        public string PrimaryCheckResultFormat { get; set; }
        public string GeneralCheckResultFormat { get; set; }
        public string PrimaryCheckRecordAllFormat { get; set; }
        public string GeneralCheckRecordAllFormat { get; set; }
        public string PrimaryCheckRecordFormat { get; set; }
        public string GeneralCheckRecordFormat { get; set; }
    }
}

/*
 * Carries the inputs for reacting to a change at one cell position: the cell control, the
 * position, the original capacity text, a random-build switch with its pass-percent delegate, and
 * older and newer primary and general format strings. Five properties have initializers. A command
 * built with an object initializer that omits them therefore gets IsCopySourceTable true,
 * RandomLess2Precision 1, RandomPrecision 0, UnPassRandomNumberShowTag true and the ShanJiaoXing
 * icon.
 */
using NortaNia.Models;
using SyroRex.Bus;
using SyroRex.Delegates;
using BraroRia.Formulas;

namespace BraroRia.Commands.Jians
{
    public class JianV4CellChangeCommand : Command
    {
        public AxCELL50LibU.AxCell Cell { get; set; }
        public CellPosition ChangePosition { get; set; }
        public string CheckRecordFormatContent { get; set; }
        public string JianCheckResultFormatContent { get; set; }
        public string JianCheckRecordAllCapacityFormat { get; set; }
        public bool BuildRandom { get; set; }
        public XFunc<int> GetPassPercentFunc { get; set; }
        public string OriginalCapacity { get; set; }
        public string PrimaryCheckRecordAllFormat { get; set; }
        public string GeneralCheckRecordAllFormat { get; set; }
        public string PrimaryCheckResultAllFormat { get; set; }
        public string GeneralCheckResultAllFormat { get; set; }
        public string PrimaryCheckRecordFormat { get; set; }
        public string GeneralCheckRecordFormat { get; set; }
        public string PrimaryCheckResultFormat { get; set; }
        public string GeneralCheckResultFormat { get; set; }
        public string PrimaryUnCheckResult { get; set; }
        public string GeneralUnCheckResult { get; set; }
        public bool IsCopySourceTable { get; set; } = true;
        public int RandomLess2Precision { get; set; } = 1;
        public int RandomPrecision { get; set; } = 0;
        public bool UnPassRandomNumberShowTag { get; set; } = true;
        public RandomFailNumberIconType RandomFailNumberIcon { get; set; } = RandomFailNumberIconType.ShanJiaoXing;
    }
}

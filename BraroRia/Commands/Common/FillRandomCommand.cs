/*
 * Bundles every setting a random-fill operation reads: the cell control, the fill range, delegates
 * that return pass percentages, decimal-place counts, and a family of primary and general format
 * strings for check records and results. All values come in through the single constructor, which
 * copies each argument to the property of the same name. MultiplePingDingPosition is the one
 * property the constructor leaves unset, so it keeps its default until a caller assigns it. The
 * icon type and the no-pass multiple are the only arguments with defaults.
 */
using System;
using NortaNia.Models;
using SyroRex.Bus;
using SyroRex.Delegates;
using BraroRia.Formulas;

namespace BraroRia.Commands.Common
{
    public class FillRandomCommand : Command
    {
        /// <summary>
        /// The constructor always overwrites this initializer with its randomFailNumberIconType
        /// argument, whose own default is the same value, so the initializer is only visible before
        /// the constructor body runs.
        /// </summary>
        public RandomFailNumberIconType RandomFailNumberIcon { get; set; } = RandomFailNumberIconType.ShanJiaoXing;

        /// <summary>
        /// Arguments map to properties by name, not by position in the assignment list. A caller
        /// that passes only the 23 required arguments gets ShanJiaoXing for the icon and 1.5 for
        /// NoPassMultiple.
        /// </summary>
        public FillRandomCommand(AxCELL50LibU.AxCell cell, RandomFillingRangeType fillRange, XFunc<int> getPassPercentFunc,
            int randomDecimalDigits, int less2RandomDecimalDigits, int passRateDecimalDigits, string checkRecordFormatContent,
            bool unPassRandomNumberShowTag, string tfCheckRecordFormatContent, XFunc<int> getTFPrimaryProjectQualifiedPercentFunc,
            XFunc<int> getTFCommonProjectQualifiedPercentFunc, string jianCheckRecordAllCapacityFormat, string jianCheckResultFormat,
            string primaryCheckRecordAllFormat, string generalCheckRecordAllFormat, string primaryCheckResultAllFormat,
            string generalCheckResultAllFormat, string primaryCheckRecordFormat, string generalCheckRecordFormat,
            string primaryCheckResultFormat, string generalCheckResultFormat, string primaryUnCheckResult, string generalUnCheckResult,
            RandomFailNumberIconType randomFailNumberIconType = RandomFailNumberIconType.ShanJiaoXing, double noPassMultiple = 1.5)
        {
            Cell = cell;
            FillRange = fillRange;
            GetPassPercentFunc = getPassPercentFunc;
            RandomDecimalDigits = randomDecimalDigits;
            Less2RandomDecimalDigits = less2RandomDecimalDigits;
            PassRateDecimalDigits = passRateDecimalDigits;
            CheckRecordFormatContent = checkRecordFormatContent;
            UnPassRandomNumberShowTag = unPassRandomNumberShowTag;
            TFCheckRecordFormatContent = tfCheckRecordFormatContent;
            GetTFPrimaryProjectQualifiedPercentFunc = getTFPrimaryProjectQualifiedPercentFunc;
            GetTFCommonProjectQualifiedPercentFunc = getTFCommonProjectQualifiedPercentFunc;
            RandomFailNumberIcon = randomFailNumberIconType;
            NoPassMultiple = noPassMultiple;
            JianCheckRecordAllCapacityFormat = jianCheckRecordAllCapacityFormat;
            JianCheckResultFormat = jianCheckResultFormat;
            PrimaryCheckRecordAllFormat = primaryCheckRecordAllFormat;
            GeneralCheckRecordAllFormat = generalCheckRecordAllFormat;
            PrimaryCheckResultAllFormat = primaryCheckResultAllFormat;
            GeneralCheckResultAllFormat = generalCheckResultAllFormat;
            PrimaryCheckRecordFormat = primaryCheckRecordFormat;
            GeneralCheckRecordFormat = generalCheckRecordFormat;
            PrimaryCheckResultFormat = primaryCheckResultFormat;
            GeneralCheckResultFormat = generalCheckResultFormat;
            PrimaryUnCheckResult = primaryUnCheckResult;
            GeneralUnCheckResult = generalUnCheckResult;
        }

        public AxCELL50LibU.AxCell Cell { get; set; }
        public RandomFillingRangeType FillRange { get; set; }
        /// <summary>
        /// Only the delegate is stored here; it is not invoked when the command is built, so
        /// whatever reads the property gets the percentage at that later time.
        /// </summary>
        public XFunc<int> GetPassPercentFunc { get; set; }
        public int RandomDecimalDigits { get; set; }
        public int Less2RandomDecimalDigits { get; set; }
        public int PassRateDecimalDigits { get; set; }
        /// <summary>
        /// The constructor still requires and assigns this value, so positional callers must supply
        /// it even though the property is marked obsolete.
        /// </summary>
        [Obsolete]
        public string CheckRecordFormatContent { get; set; }
        public bool UnPassRandomNumberShowTag { get; set; }
        public string TFCheckRecordFormatContent { get; set; }
        public XFunc<int> GetTFPrimaryProjectQualifiedPercentFunc { get; set; }
        public XFunc<int> GetTFCommonProjectQualifiedPercentFunc { get; set; }
        /// <summary>
        /// Comes from the last optional constructor argument and is 1.5 unless one is given.
        /// </summary>
        public double NoPassMultiple { get; set; }
        [Obsolete]
        public string JianCheckRecordAllCapacityFormat { get; set; }
        [Obsolete]
        public string JianCheckResultFormat { get; set; }
        /// <summary>
        /// This is not a constructor parameter: it stays at its default until a caller sets it
        /// after construction.
        /// </summary>
        public CellPosition MultiplePingDingPosition { get; set; }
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
    }
}

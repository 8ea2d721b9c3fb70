/*
 * Multi-project counterpart of BuildProjectDataCommand: instead of one position it takes an
 * optional filling range, and it adds the primary and general unchecked-result strings. It also
 * exposes a result model listing the names of the projects built, which nothing in this class
 * fills.
 */
using System.Collections.Generic;
using SyroRex.Bus;
using SyroRex.Delegates;
using BraroRia.Formulas;

namespace BraroRia.Commands.JianGDs
{
    public class BuildProjectsDataCommand : Command
    {
        public AxCELL50LibU.AxCell Cell { get; set; }
        public RandomFillingRangeType? BuildRange { get; set; }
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
        public string PrimaryUnCheckResult { get; set; }
        public string GeneralUnCheckResult { get; set; }
        public ResultModel ReturnResult { get; set; }

        public class ResultModel
        {
            public List<string> BuildedProjectNames { get; set; }
        }
    }
}

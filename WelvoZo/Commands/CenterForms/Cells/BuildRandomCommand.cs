/*
 * Bundles the settings for one random fill into a single command message. The constructor copies
 * each of its 26 arguments into a public property, with no validation, clamping or reordering.
 * Digit counts and Start/End percent pairs pass through exactly as given, so a Start larger than
 * its End reaches the handler unchanged. Every property has a public setter, so values can still
 * be changed after construction and before dispatch; the constructor is only a way to fill all of
 * them in one call.
 */
using SyroRex.Bus;
using BraroRia.Formulas;

namespace WelvoZo.Commands.CenterForms.Cells
{
    public class BuildRandomCommand : Command
    {
        /// <summary>
        /// The first twelve parameters are required. Every format string after them defaults to
        /// null and is stored as given, so a handler must accept null formats. The remaining
        /// defaults are RandomFailNumberIconType.MoRen and a NoPassMultiple of 1.5.
        /// </summary>
        public BuildRandomCommand(
            RandomFillingRangeType randomFillingRange,
            int randomDecimalDigits,
            int randomLess2DecimalDigits,
            int randomPassPercentStart,
            int randomPassPercentEnd,
            int passRateDecimalDigits,
            string jianCheckRecordFormat,
            string tfJianCheckRecordFormat,
            int tfPrimaryProjectRandomQualifiedPercentStart,
            int tfPrimaryProjectRandomQualifiedPercentEnd,
            int tfCommonProjectRandomQualifiedPercentStart,
            int tfCommonProjectRandomQualifiedPercentEnd,
            string jianCheckRecordAllCapacityFormat = null,
            string jianCheckResultFormat = null,
            string jianPrimaryCheckRecordAllFormat = null,
            string jianGeneralCheckRecordAllFormat = null,
            string jianPrimaryCheckResultAllFormat = null,
            string jianGeneralCheckResultAllFormat = null,
            string jianPrimaryCheckRecordFormat = null,
            string jianGeneralCheckRecordFormat = null,
            string jianPrimaryCheckResultFormat = null,
            string jianGeneralCheckResultFormat = null,
            string jianPrimaryUnCheckResult = null,
            string jianGeneralUnCheckResult = null,
            RandomFailNumberIconType randomFailNumberIconType = RandomFailNumberIconType.MoRen,
            double noPassMultiple = 1.5)
        {
            // Each assignment touches only its own property, so the order of these lines has no
            // effect on the result.
            this.RandomFillingRange = randomFillingRange;
            this.RandomDecimalDigits = randomDecimalDigits;
            this.RandomLess2DecimalDigits = randomLess2DecimalDigits;
            this.RandomPassPercentStart = randomPassPercentStart;
            this.RandomPassPercentEnd = randomPassPercentEnd;
            this.PassRateDecimalDigits = passRateDecimalDigits;
            this.JianCheckRecordFormat = jianCheckRecordFormat;
            // The parameter tfJianCheckRecordFormat lands in TFCheckRecordFormat; the property
            // name drops the Jian part, so search for both names when tracing a value.
            this.TFCheckRecordFormat = tfJianCheckRecordFormat;
            this.TFPrimaryProjectRandomQualifiedPercentStart = tfPrimaryProjectRandomQualifiedPercentStart;
            this.TFPrimaryProjectRandomQualifiedPercentEnd = tfPrimaryProjectRandomQualifiedPercentEnd;
            this.TFCommonProjectRandomQualifiedPercentStart = tfCommonProjectRandomQualifiedPercentStart;
            this.TFCommonProjectRandomQualifiedPercentEnd = tfCommonProjectRandomQualifiedPercentEnd;
            // These two are assigned before the optional strings even though they come last in the
            // parameter list; since nothing depends on them here, the order is harmless.
            this.RandomFailNumberIcon = randomFailNumberIconType;
            this.NoPassMultiple = noPassMultiple;
            // From here the twelve optional strings are assigned in parameter order, one line
            // each.
            this.JianCheckRecordAllCapacityFormat = jianCheckRecordAllCapacityFormat;
            this.JianCheckResultFormat = jianCheckResultFormat;
            this.JianPrimaryCheckRecordAllFormat = jianPrimaryCheckRecordAllFormat;
            this.JianGeneralCheckRecordAllFormat = jianGeneralCheckRecordAllFormat;
            this.JianPrimaryCheckResultAllFormat = jianPrimaryCheckResultAllFormat;
            this.JianGeneralCheckResultAllFormat = jianGeneralCheckResultAllFormat;
            this.JianPrimaryCheckRecordFormat = jianPrimaryCheckRecordFormat;
            this.JianGeneralCheckRecordFormat = jianGeneralCheckRecordFormat;
            this.JianPrimaryCheckResultFormat = jianPrimaryCheckResultFormat;
            this.JianGeneralCheckResultFormat = jianGeneralCheckResultFormat;
            this.JianPrimaryUnCheckResult = jianPrimaryUnCheckResult;
            this.JianGeneralUnCheckResult = jianGeneralUnCheckResult;
        }
        /// <summary>
        /// Required at construction, so an instance built through the constructor always starts
        /// with an explicit fill range.
        /// </summary>
        public RandomFillingRangeType RandomFillingRange { get; set; }
        /// <summary>
        /// Digit counts are plain ints with no lower or upper bound; a negative value is stored
        /// unchanged.
        /// </summary>
        public int RandomDecimalDigits { get; set; }
        public int RandomLess2DecimalDigits { get; set; }
        /// <summary>
        /// Start and End are independent properties; nothing here keeps Start at or below End.
        /// </summary>
        public int RandomPassPercentStart { get; set; }
        public int RandomPassPercentEnd { get; set; }
        public int PassRateDecimalDigits { get; set; }
        public string JianCheckRecordFormat { get; set; }
        public string TFCheckRecordFormat { get; set; }
        /// <summary>
        /// The TF primary-project pair is kept separate from the common-project pair below, so the
        /// two ranges can differ; the same unchecked Start/End rule applies to both.
        /// </summary>
        public int TFPrimaryProjectRandomQualifiedPercentStart { get; set; }
        public int TFPrimaryProjectRandomQualifiedPercentEnd { get; set; }
        public int TFCommonProjectRandomQualifiedPercentStart { get; set; }
        public int TFCommonProjectRandomQualifiedPercentEnd { get; set; }
        /// <summary>
        /// 不合格数填充字符类型
        /// </summary>
        public RandomFailNumberIconType RandomFailNumberIcon { get; set; }
        /// <summary>
        /// 不合格数 = 最小允许不合格数 * 当前倍数
        /// </summary>
        public double NoPassMultiple { get; set; }

        /// <summary>
        /// Optional formats start here; each is independent of JianCheckRecordFormat, and nothing
        /// falls back to it when one is null.
        /// </summary>
        public string JianCheckRecordAllCapacityFormat { get; set; }
        public string JianCheckResultFormat { get; set; }

        /// <summary>
        /// Each Jian format comes as a Primary and a General variant, set separately; an empty
        /// Primary value is not replaced by the General one or the reverse.
        /// </summary>
        public string JianPrimaryCheckRecordAllFormat { get; set; }

        public string JianGeneralCheckRecordAllFormat { get; set; }

        public string JianPrimaryCheckResultAllFormat { get; set; }

        public string JianGeneralCheckResultAllFormat { get; set; }

        public string JianPrimaryCheckRecordFormat { get; set; }

        public string JianGeneralCheckRecordFormat { get; set; }

        public string JianPrimaryCheckResultFormat { get; set; }

        public string JianGeneralCheckResultFormat { get; set; }

        /// <summary>
        /// The two UnCheckResult values lack the Format suffix of their neighbours but are stored
        /// the same way, null when omitted.
        /// </summary>
        public string JianPrimaryUnCheckResult { get; set; }

        public string JianGeneralUnCheckResult { get; set; }
    }
}

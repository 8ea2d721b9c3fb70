/*
 * Bus command with no inputs whose ReturnSetting holds a snapshot of application settings: print
 * flags, auto-fill switches, Jian and Yuan text formats, fonts, decimal digit counts and percent
 * ranges. It mirrors SaveSettingsCommand, but several Jian names use a different word order there,
 * for example JianPrimaryProjectCheckRecordFormat here against
 * JianCheckRecordFormatForPrimaryProject there. Any code copying between the two must pair these
 * members by meaning, not by name.
 */
using BraroRia.Models;

namespace GarroRa.Commands.AppSettings
{
    internal class GetSettingsCommand : SyroRex.Bus.Command
    {
        public Setting ReturnSetting { get; set; }

        /// <summary>
        /// Plain data holder; every member is an auto-property with no default value and no
        /// validation.
        /// </summary>
        public class Setting
        {
            public bool SigleColorPrint { get; set; }

            public bool CenterPrint { get; set; }

            public bool AutoFillTableNumber { get; set; }

            public bool AutoFillCurrentDataTime { get; set; }

            public bool AutoFillRandom { get; set; }

            public bool AutoAddQrCodeToPdf { get; set; }

            public bool AutoAddQrCodeToPrint { get; set; }

            public string JianTFCheckRecordFormat { get; set; }
            public bool YuanCheckSituationUseDefaultValue { get; set; }
            public string YuanPrimaryProjectCheckSituation { get; set; }
            public string YuanGeneralProjectCheckSituation { get; set; }

            public string JianPrimaryProjectCheckRecordFormat { get; set; }

            public string JianPrimaryProjectCheckResultFormat { get; set; }

            public string JianPrimaryProjectCheckRecordFormatAll { get; set; }

            public string JianPrimaryProjectCheckResultFormatAll { get; set; }

            public string JianGeneralProjectCheckRecordFormat { get; set; }

            public string JianGeneralProjectCheckResultFormat { get; set; }
            public string JianGeneralProjectCheckRecordFormatAll { get; set; }

            public string JianGeneralProjectCheckResultFormatAll { get; set; }
            public string JianPrimaryProjectUnCheckResult { get; set; }

            public string JianGeneralProjectUnCheckResult { get; set; }

            public string OriginalRecordTable { get; set; }
            public bool OriginalRecordNumberCellSplited { get; set; }

            /// <summary>
            /// Non-nullable here, while SaveSettingsCommand declares the same setting as a nullable
            /// YuanSameProjectOutputMode.
            /// </summary>
            public YuanSameProjectOutputMode OriginalRecordSameProjectOutputMode { get; set; }
            public string TableFont { get; set; }
            public string UserFont { get; set; }
            public int RandomDecimalDigits { get; set; }
            public int RandomLess2DecimalDigits { get; set; }
            public int AverageDecimalDigits { get; set; }

            /// <summary>
            /// Each Start/End pair here and below describes one percent range, so change its two
            /// members together.
            /// </summary>
            public int RandomPassPercentStart { get; set; }
            public int RandomPassPercentEnd { get; set; }
            public int AveragePassRateDecimalDigits { get; set; }
            public int TFPrimaryProjectRandomQualifiedPercentStart { get; set; }
            public int TFPrimaryProjectRandomQualifiedPercentEnd { get; set; }

            public int TFCommonProjectRandomQualifiedPercentStart { get; set; }
            public int TFCommonProjectRandomQualifiedPercentEnd { get; set; }
            public int PassRateDecimalPoint { get; set; }
            public int FailNumberIcon { get; set; }
            public double NoPassMultiple { get; set; }

            /// <summary>
            /// Only these two members of Setting are nullable, so a reader must handle null for
            /// them.
            /// </summary>
            public bool? IsCopyBy { get; set; }
            public bool? AutoOpenAiBuildForm { get; set; }
        }
    }
}

/*
 * Bus command carrying settings to save, mirroring GetSettingsCommand.Setting. Every bool, int,
 * double and enum member is nullable here, where most are not in Setting, so a sender can leave
 * any of them null; string members can likewise be null. Several Jian format names differ in word
 * order from Setting, for example JianCheckResultFormatForGeneralProjectAll here against
 * JianGeneralProjectCheckResultFormatAll there.
 */
using BraroRia.Models;

namespace GarroRa.Commands.AppSettings
{
    internal class SaveSettingsCommand : SyroRex.Bus.Command
    {
        public bool? SigleColorPrint { get; set; }

        public bool? CenterPrint { get; set; }

        public bool? AutoFillTableNumber { get; set; }

        public bool? AutoFillCurrentDataTime { get; set; }

        public bool? AutoFillRandom { get; set; }
        public bool? AutoAddQrCodeToPdf { get; set; }
        public bool? AutoAddQrCodeToPrint { get; set; }

        /// <summary>
        /// JianTFCheckRecordFormat keeps the same name in both commands, unlike the Jian formats
        /// that follow.
        /// </summary>
        public string JianTFCheckRecordFormat { get; set; }

        public string JianCheckRecordFormatForPrimaryProject { get; set; }

        public string JianCheckResultFormatForPrimaryProject { get; set; }

        public string JianCheckRecordFormatForPrimaryProjectAll { get; set; }

        public string JianCheckResultFormatForPrimaryProjectAll { get; set; }

        public string JianCheckRecordFormatForGeneralProject { get; set; }

        public string JianCheckResultFormatForGeneralProject { get; set; }
        public string JianCheckRecordFormatForGeneralProjectAll { get; set; }

        public string JianCheckResultFormatForGeneralProjectAll { get; set; }
        public string JianPrimaryProjectUnCheckResult { get; set; }

        public string JianGeneralProjectUnCheckResult { get; set; }
        public bool? YuanCheckSituationUseDefaultValue { get; set; }

        public string YuanPrimaryProjectCheckSituation { get; set; }

        public string YuanGeneralProjectCheckSituation { get; set; }

        public string OriginalRecordTable { get; set; }

        public bool? OriginalRecordNumberCellSplited { get; set; }

        /// <summary>
        /// Nullable counterpart of the non-nullable OriginalRecordSameProjectOutputMode in
        /// GetSettingsCommand.Setting.
        /// </summary>
        public YuanSameProjectOutputMode? OriginalRecordSameProjectOutputMode { get; set; }

        public string TableFont { get; set; }
        public string UserFont { get; set; }

        public int? RandomDecimalDigits { get; set; }
        public int? RandomLess2DecimalDigits { get; set; }

        public int? AverageDecimalDigits { get; set; }

        /// <summary>
        /// RandomPassPercentStart and End, and the TF Start/End pairs below, each describe one
        /// percent range and are sent as separate nullables, so one end can be supplied without the
        /// other.
        /// </summary>
        public int? RandomPassPercentStart { get; set; }
        public int? RandomPassPercentEnd { get; set; }

        public int? AveragePassRateDecimalDigits { get; set; }

        public int? TFPrimaryProjectRandomQualifiedPercentStart { get; set; }
        public int? TFPrimaryProjectRandomQualifiedPercentEnd { get; set; }
        public int? TFCommonProjectRandomQualifiedPercentStart { get; set; }
        public int? TFCommonProjectRandomQualifiedPercentEnd { get; set; }
        public int? PassRateDecimalPoint { get; set; }

        public int? FailNumberIcon { get; set; }
        public double? NoPassMultiple { get; set; }

        public bool? IsCopyBy { get; set; }
        public bool? AutoOpenAiBuildForm { get; set; }
    }
}

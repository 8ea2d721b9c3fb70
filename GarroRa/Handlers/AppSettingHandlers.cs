/*
 * Keeps the application's settings in memory and answers the bus commands that read and save them,
 * plus the print margins. The constructor builds the settings once, from the first source that has
 * data: the online dictionary, then the local JSON file, then the built-in defaults. It then
 * repairs empty templates and out-of-range percentages. The get handler copies the current
 * settings out. The save handler merges a command over them, sends a precision command, and then,
 * on a worker thread, sends the flattened dictionary on and deletes the local JSON file. Print
 * margins use their own JSON file, which is read again on every call, and they never touch the
 * in-memory settings.
 */
using BraroRia.Commands.Jians;
using BraroRia.Models;
using GarroRa.Commands.Apis.Common;
using GarroRa.Commands.AppSettings;
using GarroRa.Utils;
using NLog;
using SyroRex;
using SyroRex.Bus;
using SyroRex.Ioc;
using SyroRex.Utils;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using PathUtils = GarroRa.Utils.PathUtils;

namespace GarroRa.Handlers
{
    /// <summary>
    /// All four handlers share one instance, and the two settings handlers share its _data field.
    /// Save replaces that field with a new object, so a later Get in the same instance sees the
    /// merged values.
    /// </summary>
    class AppSettingHandlers
        : ICommandHandler<GetSettingsCommand>
        , ICommandHandler<SaveSettingsCommand>
        , ICommandHandler<GetPrintMarginCommand>
        , ICommandHandler<SavePrintMarginCommand>
    {
        /// <summary>
        /// Holds the settings as one flat object. The local JSON file is deserialized into it, and
        /// GetDictionary turns it into key/value text under the same property names that the
        /// constructor reads back from the online dictionary.
        /// </summary>
        class DataModel
        {
            public bool SigleColorPrint { get; set; }

            public bool CenterPrint { get; set; }

            public bool AutoFillTableNumber { get; set; }

            public bool AutoFillCurrentDataTime { get; set; }

            public bool AutoFillRandom { get; set; }

            public bool AutoAddQrCodeToPdf { get; set; }

            public bool AutoAddQrCodeToPrint { get; set; }

            /// <summary>
            /// Text templates. When the constructor reads them from the online dictionary, they are
            /// null for any missing key. Most of them are refilled from _defaultData if they are
            /// empty, but TableFont, UserFont, OriginalRecordTable and the two check-situation
            /// texts are left as they arrive.
            /// </summary>
            public string JianTFCheckRecordFormat { get; set; }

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

            /// <summary>
            /// When the online dictionary lacks this key or holds it empty, the constructor derives
            /// this value and the two situation texts from the pipe-separated
            /// "YuanCheckSituationFormat" key instead.
            /// </summary>
            public bool YuanCheckSituationUseDefaultValue { get; set; }

            public string YuanPrimaryProjectCheckSituation { get; set; }

            public string YuanGeneralProjectCheckSituation { get; set; }

            public string OriginalRecordTable { get; set; }

            public bool OriginalRecordNumberCellSplited { get; set; }

            /// <summary>
            /// GetDictionary writes this value as its underlying number rather than its name, and
            /// the constructor reads it back through GetEnumValue.
            /// </summary>
            public YuanSameProjectOutputMode OriginalRecordSameProjectOutputMode { get; set; }

            public string TableFont { get; set; }

            public string UserFont { get; set; }

            public int RandomDecimalDigits { get; set; }

            public int RandomLess2DecimalDigits { get; set; }

            public int AverageDecimalDigits { get; set; }

            public int RandomPassPercentStart { get; set; }

            public int RandomPassPercentEnd { get; set; }

            public int PassRateDecimalDigits { get; set; }

            /// <summary>
            /// The constructor forces these two pairs into fixed bands: 95 to 98 for primary and 85
            /// to 94 for common. In each pair the start is never left above the end.
            /// </summary>
            public int TFPrimaryProjectRandomQualifiedPercentStart { get; set; }

            public int TFPrimaryProjectRandomQualifiedPercentEnd { get; set; }

            public int TFCommonProjectRandomQualifiedPercentStart { get; set; }

            public int TFCommonProjectRandomQualifiedPercentEnd { get; set; }

            public int DecimalPoint { get; set; }

            public int FailNumberIcon { get; set; }

            /// <summary>
            /// A stored zero is replaced by the default 1.5 in the constructor. A negative value is
            /// kept.
            /// </summary>
            public double NoPassMultiple { get; set; }

            /// <summary>
            /// Nullable so a missing key stays distinguishable. After loading, the constructor
            /// fills IsCopyBy from the defaults. AutoOpenAiBuildForm is not refilled after a file
            /// load, so it can remain null.
            /// </summary>
            public bool? IsCopyBy { get; set; }

            public bool? AutoOpenAiBuildForm { get; set; }
        }

        /// <summary>
        /// Resolved from the container on every access instead of being cached. It depends on
        /// _container being set first in the constructor.
        /// </summary>
        private ICommandSender _commandSender
        {
            get { return _container.GetObject<ICommandSender>(); }
        }

        private IEventPublisher _eventPublisher
        {
            get { return _container.GetObject<IEventPublisher>(); }
        }

        /// <summary>
        /// An empty or null key throws. A null dictionary or a missing key both give null, and a
        /// stored empty string is returned as it is, so callers must treat null and empty alike.
        /// </summary>
        private string GetTextValue(Dictionary<string, string> data, string key)
        {
            if (string.IsNullOrEmpty(key))
                throw new ArgumentNullException("key");
            if (data == null)
                return null;
            if (!data.ContainsKey(key))
                return null;
            return data[key];
        }

        /// <summary>
        /// Returns null for a missing, empty or unparsable value, so the caller's ?? picks the
        /// fallback. bool.TryParse ignores case, so the "True"/"False" text that GetDictionary
        /// writes parses back.
        /// </summary>
        private bool? GetBoolValue(Dictionary<string, string> data, string key)
        {
            var textValue = GetTextValue(data, key);
            if (string.IsNullOrEmpty(textValue))
                return null;
            bool value;
            if (!bool.TryParse(textValue, out value))
                return null;
            return value;
        }

        /// <summary>
        /// Example: "2" gives 2, while "2.5" or "abc" give null, and the constructor then uses the
        /// default instead.
        /// </summary>
        private int? GetIntValue(Dictionary<string, string> data, string key)
        {
            var textValue = GetTextValue(data, key);
            if (string.IsNullOrEmpty(textValue))
                return null;
            int value;
            if (!int.TryParse(textValue, out value))
                return null;
            return value;
        }

        /// <summary>
        /// double.TryParse and the ToString in GetDictionary both use the current culture, so a
        /// value such as 1.5 written as "1.5" parses back when both run under the same culture.
        /// </summary>
        private double? GetDoubleValue(Dictionary<string, string> data, string key)
        {
            var textValue = GetTextValue(data, key);
            if (string.IsNullOrEmpty(textValue))
                return null;
            double value;
            if (!double.TryParse(textValue, out value))
                return null;
            return value;
        }

        /// <summary>
        /// Works like the other typed readers for any struct type T. The parse itself is delegated
        /// to EnumUtils.TryParse, and a failed parse gives null.
        /// </summary>
        private T? GetEnumValue<T>(Dictionary<string, string> data, string key)
            where T : struct
        {
            var textValue = GetTextValue(data, key);
            if (string.IsNullOrEmpty(textValue))
                return null;
            T value;
            if (!EnumUtils.TryParse<T>(textValue, out value, true))
                return null;
            return value;
        }

        /// <summary>
        /// Flattens the settings into text under the same keys the constructor reads back. Booleans
        /// become "True"/"False", and the two nullable booleans become null when unset. Each key is
        /// added once; Dictionary.Add would throw on a repeat. The legacy keys
        /// "YuanCheckSituationFormat" and "JianCheckRecordFormat" are only ever read and are never
        /// written here.
        /// </summary>
        private Dictionary<string, string> GetDictionary(DataModel data)
        {
            var result = new Dictionary<string, string>();
            result.Add("AutoAddQrCodeToPdf", data.AutoAddQrCodeToPdf.ToString());
            result.Add("AutoAddQrCodeToPrint", data.AutoAddQrCodeToPrint.ToString());
            result.Add("AutoFillCurrentDataTime", data.AutoFillCurrentDataTime.ToString());
            result.Add("AutoFillRandom", data.AutoFillRandom.ToString());
            result.Add("AutoFillTableNumber", data.AutoFillTableNumber.ToString());
            result.Add("CenterPrint", data.CenterPrint.ToString());
            result.Add("IsCopyBy", data.IsCopyBy?.ToString());
            result.Add("OriginalRecordNumberCellSplited", data.OriginalRecordNumberCellSplited.ToString());
            result.Add("DecimalPoint", data.DecimalPoint.ToString());
            result.Add("FailNumberIcon", data.FailNumberIcon.ToString());
            result.Add("JianPrimaryProjectCheckRecordFormat", data.JianPrimaryProjectCheckRecordFormat);
            result.Add("JianPrimaryProjectCheckResultFormat", data.JianPrimaryProjectCheckResultFormat);
            result.Add("JianPrimaryProjectCheckRecordFormatAll", data.JianPrimaryProjectCheckRecordFormatAll);
            result.Add("JianPrimaryProjectCheckResultFormatAll", data.JianPrimaryProjectCheckResultFormatAll);
            result.Add("JianGeneralProjectCheckRecordFormat", data.JianGeneralProjectCheckRecordFormat);
            result.Add("JianGeneralProjectCheckResultFormat", data.JianGeneralProjectCheckResultFormat);
            result.Add("JianGeneralProjectCheckRecordFormatAll", data.JianGeneralProjectCheckRecordFormatAll);
            result.Add("JianGeneralProjectCheckResultFormatAll", data.JianGeneralProjectCheckResultFormatAll);
            result.Add("JianPrimaryProjectUnCheckResult", data.JianPrimaryProjectUnCheckResult);
            result.Add("JianGeneralProjectUnCheckResult", data.JianGeneralProjectUnCheckResult);
            result.Add("JianTFCheckRecordFormat", data.JianTFCheckRecordFormat);
            result.Add("OriginalRecordTable", data.OriginalRecordTable);
            result.Add("NoPassMultiple", data.NoPassMultiple.ToString());
            // The cast to Enum allows the "D" format, which writes the underlying integer instead
            // of the member name.
            result.Add("OriginalRecordSameProjectOutputMode", ((Enum)data.OriginalRecordSameProjectOutputMode).ToString("D"));
            result.Add("PassRateDecimalDigits", data.PassRateDecimalDigits.ToString());
            result.Add("RandomDecimalDigits", data.RandomDecimalDigits.ToString());
            result.Add("AverageDecimalDigits", data.AverageDecimalDigits.ToString());
            result.Add("RandomLess2DecimalDigits", data.RandomLess2DecimalDigits.ToString());
            result.Add("RandomPassPercentEnd", data.RandomPassPercentEnd.ToString());
            result.Add("RandomPassPercentStart", data.RandomPassPercentStart.ToString());
            result.Add("TFCommonProjectRandomQualifiedPercentEnd", data.TFCommonProjectRandomQualifiedPercentEnd.ToString());
            result.Add("TFCommonProjectRandomQualifiedPercentStart", data.TFCommonProjectRandomQualifiedPercentStart.ToString());
            result.Add("TFPrimaryProjectRandomQualifiedPercentEnd", data.TFPrimaryProjectRandomQualifiedPercentEnd.ToString());
            result.Add("TFPrimaryProjectRandomQualifiedPercentStart", data.TFPrimaryProjectRandomQualifiedPercentStart.ToString());
            result.Add("SigleColorPrint", data.SigleColorPrint.ToString());
            result.Add("TableFont", data.TableFont);
            result.Add("UserFont", data.UserFont);
            result.Add("YuanCheckSituationUseDefaultValue", data.YuanCheckSituationUseDefaultValue.ToString());
            result.Add("YuanPrimaryProjectCheckSituation", data.YuanPrimaryProjectCheckSituation);
            result.Add("YuanGeneralProjectCheckSituation", data.YuanGeneralProjectCheckSituation);
            result.Add("AutoOpenAiBuildForm", data.AutoOpenAiBuildForm?.ToString());
            return result;
        }

        /// <summary>
        /// Bands used by the constructor's clamping. The default TF percentages sit exactly on
        /// these bounds.
        /// </summary>
        private const int TFPrimaryProjectQualifiedMax = 98;
        private const int TFPrimaryProjectQualifiedMin = 95;
        private const int TFCommonProjectQualifiedMax = 94;
        private const int TFCommonProjectQualifiedMin = 85;

        /// <summary>
        /// Taken from the global application context in the constructor. The command sender and
        /// event publisher are resolved through it.
        /// </summary>
        private IContainer _container;
        /// <summary>
        /// The current settings, read by the Get handler and replaced by the Save handler.
        /// </summary>
        private DataModel _data;

        /// <summary>
        /// Fallback values used per key for typed online values, as the whole object when no online
        /// settings or file exist, and to refill empty templates.
        /// </summary>
        private DataModel _defaultData = new DataModel
        {
            AutoFillCurrentDataTime = false,
            AutoFillRandom = true,
            AutoFillTableNumber = true,
            AutoAddQrCodeToPdf = false,
            AutoAddQrCodeToPrint = false,
            JianTFCheckRecordFormat = "抽查{总数}处，合格{合格数}处",
            JianPrimaryProjectCheckRecordFormat = "抽查{总数}处，合格{合格数}处",
            JianPrimaryProjectCheckResultFormat = "{合格率}",
            JianPrimaryProjectCheckRecordFormatAll = "共{总数}处，全部检查，合格{合格数}处",
            JianPrimaryProjectCheckResultFormatAll = "√",
            JianGeneralProjectCheckRecordFormat = "抽查{总数}处，合格{合格数}处",
            JianGeneralProjectCheckResultFormat = "{合格率}",
            JianGeneralProjectCheckRecordFormatAll = "共{总数}处，全部检查，合格{合格数}处",
            JianGeneralProjectCheckResultFormatAll = "{合格率}",
            JianPrimaryProjectUnCheckResult = "√",
            JianGeneralProjectUnCheckResult = "√",
            YuanCheckSituationUseDefaultValue = true,
            YuanGeneralProjectCheckSituation = null,
            YuanPrimaryProjectCheckSituation = null,
            CenterPrint = true,
            SigleColorPrint = true,

            RandomDecimalDigits = 0,
            RandomLess2DecimalDigits = 1,
            AverageDecimalDigits = 2,
            RandomPassPercentStart = 80,
            RandomPassPercentEnd = 100,
            PassRateDecimalDigits = 0,
            TFPrimaryProjectRandomQualifiedPercentStart = 95,
            TFPrimaryProjectRandomQualifiedPercentEnd = 98,
            TFCommonProjectRandomQualifiedPercentStart = 85,
            TFCommonProjectRandomQualifiedPercentEnd = 94,
            OriginalRecordNumberCellSplited = false,
            OriginalRecordSameProjectOutputMode = YuanSameProjectOutputMode.MergeCell,
            OriginalRecordTable = null,

            DecimalPoint = 0,
            FailNumberIcon = 0,
            NoPassMultiple = 1.5,
            IsCopyBy = true,
            AutoOpenAiBuildForm = true
        };

        /// <summary>
        /// The three sources are tried in priority order, online dictionary, then local file, then
        /// defaults. The repairs after the if/else chain run whichever source was used.
        /// </summary>
        public AppSettingHandlers(Dictionary<string, string> onlineSettings)
        {
            _container = SyroRex.AppContext.Container;
            var localJsonPath = PathUtils.GetAppSettingsFilePath();
            // A null dictionary makes the comparison false, just like an empty one, so both fall
            // through to the file check.
            if (onlineSettings?.Count > 0)
            {
                // Typed values fall back per key to _defaultData when they are missing or
                // unparsable. Text values are taken raw and may be null here; they are repaired
                // further down.
                _data = new DataModel
                {
                    AutoAddQrCodeToPdf = GetBoolValue(onlineSettings, "AutoAddQrCodeToPdf") ?? _defaultData.AutoAddQrCodeToPdf,
                    AutoAddQrCodeToPrint = GetBoolValue(onlineSettings, "AutoAddQrCodeToPrint") ?? _defaultData.AutoAddQrCodeToPrint,
                    AutoFillCurrentDataTime = GetBoolValue(onlineSettings, "AutoFillCurrentDataTime") ?? _defaultData.AutoFillCurrentDataTime,
                    AutoFillRandom = GetBoolValue(onlineSettings, "AutoFillRandom") ?? _defaultData.AutoFillRandom,
                    AutoFillTableNumber = GetBoolValue(onlineSettings, "AutoFillTableNumber") ?? _defaultData.AutoFillTableNumber,
                    CenterPrint = GetBoolValue(onlineSettings, "CenterPrint") ?? _defaultData.CenterPrint,
                    IsCopyBy = GetBoolValue(onlineSettings, "IsCopyBy") ?? _defaultData.IsCopyBy,
                    OriginalRecordNumberCellSplited = GetBoolValue(onlineSettings, "OriginalRecordNumberCellSplited") ?? _defaultData.OriginalRecordNumberCellSplited,

                    DecimalPoint = GetIntValue(onlineSettings, "DecimalPoint") ?? _defaultData.DecimalPoint,
                    FailNumberIcon = GetIntValue(onlineSettings, "FailNumberIcon") ?? _defaultData.FailNumberIcon,
                    JianTFCheckRecordFormat = GetTextValue(onlineSettings, "JianTFCheckRecordFormat"),
                    JianGeneralProjectCheckRecordFormat = GetTextValue(onlineSettings, "JianGeneralProjectCheckRecordFormat"),
                    JianPrimaryProjectCheckRecordFormat = GetTextValue(onlineSettings, "JianPrimaryProjectCheckRecordFormat"),
                    JianGeneralProjectCheckResultFormat = GetTextValue(onlineSettings, "JianGeneralProjectCheckResultFormat"),
                    JianPrimaryProjectCheckResultFormat = GetTextValue(onlineSettings, "JianPrimaryProjectCheckResultFormat"),
                    JianPrimaryProjectCheckResultFormatAll = GetTextValue(onlineSettings, "JianPrimaryProjectCheckResultFormatAll"),
                    JianPrimaryProjectCheckRecordFormatAll = GetTextValue(onlineSettings, "JianPrimaryProjectCheckRecordFormatAll"),
                    JianGeneralProjectCheckRecordFormatAll = GetTextValue(onlineSettings, "JianGeneralProjectCheckRecordFormatAll"),
                    JianGeneralProjectCheckResultFormatAll = GetTextValue(onlineSettings, "JianGeneralProjectCheckResultFormatAll"),
                    JianPrimaryProjectUnCheckResult = GetTextValue(onlineSettings, "JianPrimaryProjectUnCheckResult"),
                    JianGeneralProjectUnCheckResult = GetTextValue(onlineSettings, "JianGeneralProjectUnCheckResult"),
                    OriginalRecordTable = GetTextValue(onlineSettings, "OriginalRecordTable"),
                    NoPassMultiple = GetDoubleValue(onlineSettings, "NoPassMultiple") ?? _defaultData.NoPassMultiple,
                    OriginalRecordSameProjectOutputMode = GetEnumValue<YuanSameProjectOutputMode>(onlineSettings, "OriginalRecordSameProjectOutputMode") ?? _defaultData.OriginalRecordSameProjectOutputMode,
                    PassRateDecimalDigits = GetIntValue(onlineSettings, "PassRateDecimalDigits") ?? _defaultData.PassRateDecimalDigits,
                    RandomDecimalDigits = GetIntValue(onlineSettings, "RandomDecimalDigits") ?? _defaultData.RandomDecimalDigits,
                    AverageDecimalDigits = GetIntValue(onlineSettings, "AverageDecimalDigits") ?? _defaultData.AverageDecimalDigits,
                    RandomLess2DecimalDigits = GetIntValue(onlineSettings, "RandomLess2DecimalDigits") ?? _defaultData.RandomLess2DecimalDigits,
                    RandomPassPercentEnd = GetIntValue(onlineSettings, "RandomPassPercentEnd") ?? _defaultData.RandomPassPercentEnd,
                    RandomPassPercentStart = GetIntValue(onlineSettings, "RandomPassPercentStart") ?? _defaultData.RandomPassPercentStart,
                    TFCommonProjectRandomQualifiedPercentEnd = GetIntValue(onlineSettings, "TFCommonProjectRandomQualifiedPercentEnd") ?? _defaultData.TFCommonProjectRandomQualifiedPercentEnd,
                    TFCommonProjectRandomQualifiedPercentStart = GetIntValue(onlineSettings, "TFCommonProjectRandomQualifiedPercentStart") ?? _defaultData.TFCommonProjectRandomQualifiedPercentStart,
                    TFPrimaryProjectRandomQualifiedPercentEnd = GetIntValue(onlineSettings, "TFPrimaryProjectRandomQualifiedPercentEnd") ?? _defaultData.TFPrimaryProjectRandomQualifiedPercentEnd,
                    TFPrimaryProjectRandomQualifiedPercentStart = GetIntValue(onlineSettings, "TFPrimaryProjectRandomQualifiedPercentStart") ?? _defaultData.TFPrimaryProjectRandomQualifiedPercentStart,
                    SigleColorPrint = GetBoolValue(onlineSettings, "SigleColorPrint") ?? _defaultData.SigleColorPrint,
                    TableFont = GetTextValue(onlineSettings, "TableFont"),
                    UserFont = GetTextValue(onlineSettings, "UserFont"),
                    AutoOpenAiBuildForm = GetBoolValue(onlineSettings, "AutoOpenAiBuildForm") ?? _defaultData.AutoOpenAiBuildForm
                };
                // With no explicit key, the legacy "YuanCheckSituationFormat" text is split on '|'
                // and only used when it has exactly five parts. For example, "1|a|b|c|d" sets the
                // flag to false, the primary text to "c" and the general text to "d", while
                // "0|..." keeps the default flag. Parts 1 and 2 are ignored.
                if (string.IsNullOrEmpty(GetTextValue(onlineSettings, "YuanCheckSituationUseDefaultValue")))
                {
                    var valueMessage = GetTextValue(onlineSettings, "YuanCheckSituationFormat");
                    var values = valueMessage?.Split('|');
                    if (values?.Length == 5)
                    {
                        if (values[0] == "0")
                        {
                            _data.YuanCheckSituationUseDefaultValue = true;
                        }
                        else
                        {
                            _data.YuanCheckSituationUseDefaultValue = false;
                            _data.YuanPrimaryProjectCheckSituation = values[3];
                            _data.YuanGeneralProjectCheckSituation = values[4];
                        }
                    }
                    else
                    {
                        // A missing legacy text, or one with any part count other than five, falls
                        // back to using the default value.
                        _data.YuanCheckSituationUseDefaultValue = true;
                    }
                }
                else
                {
                    // When the key is present but not parsable, this falls back to false, not to
                    // the default true used elsewhere.
                    _data.YuanCheckSituationUseDefaultValue = GetBoolValue(onlineSettings, "YuanCheckSituationUseDefaultValue") ?? false;
                    _data.YuanPrimaryProjectCheckSituation = GetTextValue(onlineSettings, "YuanPrimaryProjectCheckSituation");
                    _data.YuanGeneralProjectCheckSituation = GetTextValue(onlineSettings, "YuanGeneralProjectCheckSituation");
                }
                // The legacy single key "JianCheckRecordFormat" fills both the primary and general
                // record formats. This has to run before the generic default fill below; otherwise
                // the defaults would already occupy these fields.
                if (string.IsNullOrEmpty(_data.JianPrimaryProjectCheckRecordFormat))
                {
                    _data.JianPrimaryProjectCheckRecordFormat = GetTextValue(onlineSettings, "JianCheckRecordFormat");
                }
                if (string.IsNullOrEmpty(_data.JianGeneralProjectCheckRecordFormat))
                {
                    _data.JianGeneralProjectCheckRecordFormat = GetTextValue(onlineSettings, "JianCheckRecordFormat");
                }
            }
            else if (File.Exists(localJsonPath))
            {
                // Properties missing from the JSON get CLR defaults (false, 0, null), not
                // _defaultData's values, unless a repair below catches them. For example, a
                // missing NoPassMultiple deserializes as 0 and becomes 1.5, and missing TF
                // percentages of 0 are clamped to 98 (end) and 95 (start). Empty text deserializes
                // to null, which gives _defaultData.
                var text = File.ReadAllText(localJsonPath, Encoding.UTF8);
                _data = JsonConvert.DeserializeObject<DataModel>(text ?? string.Empty) ?? _defaultData;
            }
            else
            {
                // This assigns the same _defaultData instance, not a copy, so the repairs below
                // write into it. With the built-in values they change nothing.
                _data = _defaultData;
            }
            if (string.IsNullOrEmpty(_data.JianTFCheckRecordFormat))
            {
                _data.JianTFCheckRecordFormat = _defaultData.JianTFCheckRecordFormat;
            }
            // The end is clamped before the start so the start is compared with a valid end.
            // Example: end 96 and start 97 both lie inside 95 to 98, but start exceeds end and is
            // set to 96. An end of 100 becomes 98, and a start of 90 becomes 95.
            if (_data.TFPrimaryProjectRandomQualifiedPercentEnd > TFPrimaryProjectQualifiedMax || _data.TFPrimaryProjectRandomQualifiedPercentEnd < TFPrimaryProjectQualifiedMin)
            {
                _data.TFPrimaryProjectRandomQualifiedPercentEnd = TFPrimaryProjectQualifiedMax;
            }
            if (_data.TFPrimaryProjectRandomQualifiedPercentStart > TFPrimaryProjectQualifiedMax || _data.TFPrimaryProjectRandomQualifiedPercentStart < TFPrimaryProjectQualifiedMin)
            {
                _data.TFPrimaryProjectRandomQualifiedPercentStart = TFPrimaryProjectQualifiedMin;
            }
            if (_data.TFPrimaryProjectRandomQualifiedPercentStart > _data.TFPrimaryProjectRandomQualifiedPercentEnd)
            {
                _data.TFPrimaryProjectRandomQualifiedPercentStart = _data.TFPrimaryProjectRandomQualifiedPercentEnd;
            }
            // Same procedure for the common band of 85 to 94. Example: end 100 becomes 94, start
            // 80 becomes 85, and a start of 94 with an end of 90 becomes 90.
            if (_data.TFCommonProjectRandomQualifiedPercentEnd > TFCommonProjectQualifiedMax || _data.TFCommonProjectRandomQualifiedPercentEnd < TFCommonProjectQualifiedMin)
            {
                _data.TFCommonProjectRandomQualifiedPercentEnd = TFCommonProjectQualifiedMax;
            }
            if (_data.TFCommonProjectRandomQualifiedPercentStart > TFCommonProjectQualifiedMax || _data.TFCommonProjectRandomQualifiedPercentStart < TFCommonProjectQualifiedMin)
            {
                _data.TFCommonProjectRandomQualifiedPercentStart = TFCommonProjectQualifiedMin;
            }
            if (_data.TFCommonProjectRandomQualifiedPercentStart > _data.TFCommonProjectRandomQualifiedPercentEnd)
            {
                _data.TFCommonProjectRandomQualifiedPercentStart = _data.TFCommonProjectRandomQualifiedPercentEnd;
            }
            // Each empty template, whether null or "", is replaced by its default. This covers the
            // file and online sources alike.
            if (string.IsNullOrEmpty(_data.JianPrimaryProjectCheckRecordFormat))
            {
                _data.JianPrimaryProjectCheckRecordFormat = _defaultData.JianPrimaryProjectCheckRecordFormat;
            }
            if (string.IsNullOrEmpty(_data.JianPrimaryProjectCheckResultFormat))
            {
                _data.JianPrimaryProjectCheckResultFormat = _defaultData.JianPrimaryProjectCheckResultFormat;
            }
            if (string.IsNullOrEmpty(_data.JianPrimaryProjectCheckRecordFormatAll))
            {
                _data.JianPrimaryProjectCheckRecordFormatAll = _defaultData.JianPrimaryProjectCheckRecordFormatAll;
            }
            if (string.IsNullOrEmpty(_data.JianPrimaryProjectCheckResultFormatAll))
            {
                _data.JianPrimaryProjectCheckResultFormatAll = _defaultData.JianPrimaryProjectCheckResultFormatAll;
            }
            if (string.IsNullOrEmpty(_data.JianGeneralProjectCheckRecordFormat))
            {
                _data.JianGeneralProjectCheckRecordFormat = _defaultData.JianGeneralProjectCheckRecordFormat;
            }
            if (string.IsNullOrEmpty(_data.JianGeneralProjectCheckResultFormat))
            {
                _data.JianGeneralProjectCheckResultFormat = _defaultData.JianGeneralProjectCheckResultFormat;
            }
            if (string.IsNullOrEmpty(_data.JianGeneralProjectCheckRecordFormatAll))
            {
                _data.JianGeneralProjectCheckRecordFormatAll = _defaultData.JianGeneralProjectCheckRecordFormatAll;
            }
            if (string.IsNullOrEmpty(_data.JianGeneralProjectCheckResultFormatAll))
            {
                _data.JianGeneralProjectCheckResultFormatAll = _defaultData.JianGeneralProjectCheckResultFormatAll;
            }
            if (string.IsNullOrEmpty(_data.JianPrimaryProjectUnCheckResult))
            {
                _data.JianPrimaryProjectUnCheckResult = _defaultData.JianPrimaryProjectUnCheckResult;
            }
            if (string.IsNullOrEmpty(_data.JianGeneralProjectUnCheckResult))
            {
                _data.JianGeneralProjectUnCheckResult = _defaultData.JianGeneralProjectUnCheckResult;
            }
            // The check is an exact comparison with zero, so any other value, including a negative
            // one, is kept.
            if (_data.NoPassMultiple == 0)
            {
                _data.NoPassMultiple = _defaultData.NoPassMultiple;
            }
            // AutoOpenAiBuildForm gets no matching fallback here.
            _data.IsCopyBy = _data.IsCopyBy ?? _defaultData.IsCopyBy;
        }

        /// <summary>
        /// Copies the current settings into a new result object without any further checks. Two
        /// fields change names on the way out: PassRateDecimalDigits goes to
        /// AveragePassRateDecimalDigits, and DecimalPoint goes to PassRateDecimalPoint.
        /// </summary>
        public void Handle(GetSettingsCommand command)
        {
            command.ReturnSetting = new GetSettingsCommand.Setting
            {
                CenterPrint = _data.CenterPrint,
                AutoFillCurrentDataTime = _data.AutoFillCurrentDataTime,
                AutoFillRandom = _data.AutoFillRandom,
                AutoFillTableNumber = _data.AutoFillTableNumber,
                AutoAddQrCodeToPdf = _data.AutoAddQrCodeToPdf,
                AutoAddQrCodeToPrint = _data.AutoAddQrCodeToPrint,
                JianGeneralProjectCheckRecordFormat = _data.JianGeneralProjectCheckRecordFormat,
                JianGeneralProjectCheckRecordFormatAll = _data.JianGeneralProjectCheckRecordFormatAll,
                JianPrimaryProjectCheckRecordFormat = _data.JianPrimaryProjectCheckRecordFormat,
                JianPrimaryProjectCheckResultFormat = _data.JianPrimaryProjectCheckResultFormat,
                JianGeneralProjectCheckResultFormatAll = _data.JianGeneralProjectCheckResultFormatAll,
                JianPrimaryProjectCheckRecordFormatAll = _data.JianPrimaryProjectCheckRecordFormatAll,
                JianGeneralProjectCheckResultFormat = _data.JianGeneralProjectCheckResultFormat,
                JianPrimaryProjectCheckResultFormatAll = _data.JianPrimaryProjectCheckResultFormatAll,
                JianPrimaryProjectUnCheckResult = _data.JianPrimaryProjectUnCheckResult,
                JianGeneralProjectUnCheckResult = _data.JianGeneralProjectUnCheckResult,
                JianTFCheckRecordFormat = _data.JianTFCheckRecordFormat,
                OriginalRecordTable = _data.OriginalRecordTable,
                OriginalRecordNumberCellSplited = _data.OriginalRecordNumberCellSplited,
                OriginalRecordSameProjectOutputMode = _data.OriginalRecordSameProjectOutputMode,
                AveragePassRateDecimalDigits = _data.PassRateDecimalDigits,
                RandomDecimalDigits = _data.RandomDecimalDigits,
                RandomLess2DecimalDigits = _data.RandomLess2DecimalDigits,
                AverageDecimalDigits = _data.AverageDecimalDigits,
                RandomPassPercentEnd = _data.RandomPassPercentEnd,
                RandomPassPercentStart = _data.RandomPassPercentStart,
                SigleColorPrint = _data.SigleColorPrint,
                TFPrimaryProjectRandomQualifiedPercentStart = _data.TFPrimaryProjectRandomQualifiedPercentStart,
                TFPrimaryProjectRandomQualifiedPercentEnd = _data.TFPrimaryProjectRandomQualifiedPercentEnd,
                TFCommonProjectRandomQualifiedPercentStart = _data.TFCommonProjectRandomQualifiedPercentStart,
                TFCommonProjectRandomQualifiedPercentEnd = _data.TFCommonProjectRandomQualifiedPercentEnd,
                PassRateDecimalPoint = _data.DecimalPoint,
                FailNumberIcon = _data.FailNumberIcon,
                YuanCheckSituationUseDefaultValue = _data.YuanCheckSituationUseDefaultValue,
                YuanPrimaryProjectCheckSituation = _data.YuanPrimaryProjectCheckSituation,
                YuanGeneralProjectCheckSituation = _data.YuanGeneralProjectCheckSituation,
                NoPassMultiple = _data.NoPassMultiple,
                TableFont = _data.TableFont,
                UserFont = _data.UserFont,
                IsCopyBy = _data.IsCopyBy,
                AutoOpenAiBuildForm = _data.AutoOpenAiBuildForm
            };
        }

        /// <summary>
        /// Each null field in the command keeps the current value, so a partial command changes
        /// only what it carries. The initializer reads the old _data before the new object is
        /// assigned. None of the constructor's clamping or empty-template filling runs here, so an
        /// empty string or an out-of-band percentage is stored as given.
        /// </summary>
        public void Handle(SaveSettingsCommand command)
        {
            _data = new DataModel
            {
                CenterPrint = command.CenterPrint ?? _data.CenterPrint,
                AutoFillCurrentDataTime = command.AutoFillCurrentDataTime ?? _data.AutoFillCurrentDataTime,
                AutoFillRandom = command.AutoFillRandom ?? _data.AutoFillRandom,
                AutoFillTableNumber = command.AutoFillTableNumber ?? _data.AutoFillTableNumber,
                AutoAddQrCodeToPdf = command.AutoAddQrCodeToPdf ?? _data.AutoAddQrCodeToPdf,
                AutoAddQrCodeToPrint = command.AutoAddQrCodeToPrint ?? _data.AutoAddQrCodeToPrint,

                JianPrimaryProjectCheckResultFormatAll = command.JianCheckResultFormatForPrimaryProjectAll ?? _data.JianPrimaryProjectCheckResultFormatAll,
                JianGeneralProjectCheckResultFormat = command.JianCheckResultFormatForGeneralProject ?? _data.JianGeneralProjectCheckResultFormat,
                JianPrimaryProjectCheckRecordFormatAll = command.JianCheckRecordFormatForPrimaryProjectAll ?? _data.JianPrimaryProjectCheckRecordFormatAll,
                JianGeneralProjectCheckResultFormatAll = command.JianCheckResultFormatForGeneralProjectAll ?? _data.JianGeneralProjectCheckResultFormatAll,
                JianPrimaryProjectCheckResultFormat = command.JianCheckResultFormatForPrimaryProject ?? _data.JianPrimaryProjectCheckResultFormat,
                JianPrimaryProjectCheckRecordFormat = command.JianCheckRecordFormatForPrimaryProject ?? _data.JianPrimaryProjectCheckRecordFormat,
                JianGeneralProjectCheckRecordFormat = command.JianCheckRecordFormatForGeneralProject ?? _data.JianGeneralProjectCheckRecordFormat,
                JianGeneralProjectCheckRecordFormatAll = command.JianCheckRecordFormatForGeneralProjectAll ?? _data.JianGeneralProjectCheckRecordFormatAll,
                JianPrimaryProjectUnCheckResult = command.JianPrimaryProjectUnCheckResult ?? _data.JianPrimaryProjectUnCheckResult,
                JianGeneralProjectUnCheckResult = command.JianGeneralProjectUnCheckResult ?? _data.JianGeneralProjectUnCheckResult,
                JianTFCheckRecordFormat = command.JianTFCheckRecordFormat ?? _data.JianTFCheckRecordFormat,
                OriginalRecordTable = command.OriginalRecordTable ?? _data.OriginalRecordTable,

                OriginalRecordSameProjectOutputMode = command.OriginalRecordSameProjectOutputMode ?? _data.OriginalRecordSameProjectOutputMode,
                OriginalRecordNumberCellSplited = command.OriginalRecordNumberCellSplited ?? _data.OriginalRecordNumberCellSplited,

                SigleColorPrint = command.SigleColorPrint ?? _data.SigleColorPrint,


                PassRateDecimalDigits = command.AveragePassRateDecimalDigits ?? _data.PassRateDecimalDigits,
                RandomDecimalDigits = command.RandomDecimalDigits ?? _data.RandomDecimalDigits,
                RandomLess2DecimalDigits = command.RandomLess2DecimalDigits ?? _data.RandomLess2DecimalDigits,
                AverageDecimalDigits = command.AverageDecimalDigits ?? _data.AverageDecimalDigits,
                RandomPassPercentEnd = command.RandomPassPercentEnd ?? _data.RandomPassPercentEnd,
                RandomPassPercentStart = command.RandomPassPercentStart ?? _data.RandomPassPercentStart,
                TFPrimaryProjectRandomQualifiedPercentStart = command.TFPrimaryProjectRandomQualifiedPercentStart ?? _data.TFPrimaryProjectRandomQualifiedPercentStart,
                TFPrimaryProjectRandomQualifiedPercentEnd = command.TFPrimaryProjectRandomQualifiedPercentEnd ?? _data.TFPrimaryProjectRandomQualifiedPercentEnd,
                TFCommonProjectRandomQualifiedPercentStart = command.TFCommonProjectRandomQualifiedPercentStart ?? _data.TFCommonProjectRandomQualifiedPercentStart,
                TFCommonProjectRandomQualifiedPercentEnd = command.TFCommonProjectRandomQualifiedPercentEnd ?? _data.TFCommonProjectRandomQualifiedPercentEnd,


                DecimalPoint = command.PassRateDecimalPoint ?? _data.DecimalPoint,
                FailNumberIcon = command.FailNumberIcon ?? _data.FailNumberIcon,
                YuanCheckSituationUseDefaultValue = command.YuanCheckSituationUseDefaultValue ?? _data.YuanCheckSituationUseDefaultValue,
                YuanPrimaryProjectCheckSituation = command.YuanPrimaryProjectCheckSituation ?? _data.YuanPrimaryProjectCheckSituation,
                YuanGeneralProjectCheckSituation = command.YuanGeneralProjectCheckSituation ?? _data.YuanGeneralProjectCheckSituation,
                NoPassMultiple = command.NoPassMultiple ?? _data.NoPassMultiple,
                TableFont = command.TableFont ?? _data.TableFont,
                UserFont = command.UserFont ?? _data.UserFont,
                IsCopyBy = command.IsCopyBy ?? _data.IsCopyBy,
                AutoOpenAiBuildForm = command.AutoOpenAiBuildForm ?? _data.AutoOpenAiBuildForm
            };

            // Maps 0 to "0", 1 to "0.0", 2 to "0.00" and 3 to "0.000". Any other value, such as -1
            // or 4, keeps the initial "0". This is sent synchronously, before persistence starts.
            int dicimalPoint = _data.DecimalPoint;
            string decimalFormatString = "0";
            if (dicimalPoint == 0)
            {
                decimalFormatString = "0";
            }
            else if (dicimalPoint == 1)
            {
                decimalFormatString = "0.0";
            }
            else if (dicimalPoint == 2)
            {
                decimalFormatString = "0.00";
            }
            else if (dicimalPoint == 3)
            {
                decimalFormatString = "0.000";
            }
            _commandSender.Send(new ChangePercisionCommand { Decimalpoint = decimalFormatString });

            // The dictionary is built on the calling thread from the new _data, so the worker
            // sends this snapshot even if another save replaces _data meanwhile.
            var data = GetDictionary(_data);
            // On a worker thread, the settings are sent first and then the local JSON file is
            // removed. After that, a later construction without online settings uses _defaultData
            // rather than that file.
            ThreadUtils.QueueUserWorkItem(state =>
            {
                _commandSender.Send(new SaveUserAppSettingsCommand
                {
                    Settings = data
                });
                var localJsonPath = PathUtils.GetAppSettingsFilePath();
                if (File.Exists(localJsonPath))
                {
                    File.Delete(localJsonPath);
                }
            });
        }

        /// <summary>
        /// Model for the print-setting JSON file. A null Margin means no margin is stored.
        /// </summary>
        private class PringSettingModel
        {
            public MarginModel Margin { get; set; }

            public class MarginModel
            {
                public int Up { get; set; }

                public int Down { get; set; }

                public int Left { get; set; }

                public int Right { get; set; }
            }
        }

        /// <summary>
        /// Reads the file on every call and never returns null. A missing file, null JSON or
        /// missing Margin all give a model whose Margin is null. Otherwise it returns a new model
        /// holding a copy of the four values.
        /// </summary>
        private PringSettingModel ReadPrintSetting()
        {
            var filePath = PathUtils.GetPrintSettingFilePath();
            if (File.Exists(filePath))
            {
                var text = File.ReadAllText(filePath, Encoding.UTF8);
                var result = JsonConvert.DeserializeObject<PringSettingModel>(text ?? string.Empty);
                if (result != null && result.Margin != null)
                    return new PringSettingModel
                    {
                        Margin = new PringSettingModel.MarginModel
                        {
                            Up = result.Margin.Up,
                            Down = result.Margin.Down,
                            Left = result.Margin.Left,
                            Right = result.Margin.Right
                        }
                    };
            }
            return new PringSettingModel();
        }

        /// <summary>
        /// Creates the parent directory if needed, then overwrites the whole file with the
        /// serialized model, including a null Margin.
        /// </summary>
        private void SavePrintSetting(PringSettingModel model)
        {
            var filePath = PathUtils.GetPrintSettingFilePath();
            IOUtils.CreateDirectoryForFileIfNot(filePath);
            File.WriteAllText(filePath, JsonConvert.SerializeObject(model), Encoding.UTF8);
        }

        /// <summary>
        /// When no margin is stored, ReturnInfo is left unset, so callers see whatever the command
        /// held before.
        /// </summary>
        public void Handle(GetPrintMarginCommand command)
        {
            var model = ReadPrintSetting();
            if (model.Margin != null)
                command.ReturnInfo = new GetPrintMarginCommand.MarginModel
                {
                    Up = model.Margin.Up,
                    Down = model.Margin.Down,
                    Left = model.Margin.Left,
                    Right = model.Margin.Right
                };
        }

        /// <summary>
        /// A null margin in the command clears the stored margin. Otherwise the four values replace
        /// it as a whole, and the file is rewritten in either case.
        /// </summary>
        public void Handle(SavePrintMarginCommand command)
        {
            var data = ReadPrintSetting() ?? new PringSettingModel();
            if (command.Margin == null)
            {
                data.Margin = null;
            }
            else
            {
                data.Margin = new PringSettingModel.MarginModel
                {
                    Up = command.Margin.Up,
                    Down = command.Margin.Down,
                    Left = command.Margin.Left,
                    Right = command.Margin.Right
                };
            }
            SavePrintSetting(data);
        }
    }
}

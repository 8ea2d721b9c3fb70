/*
 * Holds the keyword lists used to recognise section rows and column headers, with built-in
 * defaults. The lists are persisted as indented JSON in a data folder under the application base
 * directory. Load returns the defaults when the file is absent, unreadable or invalid, and
 * otherwise replaces any null list with an empty one so callers can enumerate every list. Save
 * writes the current instance back to the same path.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;

namespace BraroRia.HiddenEngineering
{
    public class HiddenEngineeringAutoExtractConfig
    {
        public int Version { get; set; }
        public List<string> PrimarySectionHeaders { get; set; }
        public List<string> GeneralSectionHeaders { get; set; }
        public List<string> NameHeaders { get; set; }
        public List<string> SequenceHeaders { get; set; }
        public List<string> BasisHeaders { get; set; }
        public List<string> ResultHeaders { get; set; }
        public List<string> MeasurementHeaders { get; set; }
        public List<string> AllowableHeaders { get; set; }

        /// <summary>
        /// Every list starts empty rather than null, and JSON loading starts from this state. A key
        /// absent from the file therefore leaves its list empty instead of taking the default
        /// keywords.
        /// </summary>
        public HiddenEngineeringAutoExtractConfig()
        {
            Version = 1;
            PrimarySectionHeaders = new List<string>();
            GeneralSectionHeaders = new List<string>();
            NameHeaders = new List<string>();
            SequenceHeaders = new List<string>();
            BasisHeaders = new List<string>();
            ResultHeaders = new List<string>();
            MeasurementHeaders = new List<string>();
            AllowableHeaders = new List<string>();
        }

        /// <summary>
        /// Each list can hold several alternatives, and any one of them matching as a substring is
        /// enough.
        /// </summary>
        public static HiddenEngineeringAutoExtractConfig CreateDefault()
        {
            var config = new HiddenEngineeringAutoExtractConfig();
            config.PrimarySectionHeaders.Add("主控项目");
            config.GeneralSectionHeaders.Add("一般项目");
            config.NameHeaders.Add("检验项目");
            config.NameHeaders.Add("检查项目");
            config.NameHeaders.Add("项目名称");
            config.NameHeaders.Add("验收项目");
            config.SequenceHeaders.Add("序号");
            config.SequenceHeaders.Add("编号");
            config.BasisHeaders.Add("检查依据");
            config.BasisHeaders.Add("检验依据");
            config.BasisHeaders.Add("规范规定");
            config.BasisHeaders.Add("设计要求");
            config.ResultHeaders.Add("检查结果");
            config.ResultHeaders.Add("验收记录");
            config.ResultHeaders.Add("评定结果");
            config.MeasurementHeaders.Add("检查评定记录");
            config.MeasurementHeaders.Add("检查记录");
            config.MeasurementHeaders.Add("实测");
            config.AllowableHeaders.Add("允许偏差");
            config.AllowableHeaders.Add("规定值");
            config.AllowableHeaders.Add("验收标准");
            return config;
        }

        /// <summary>
        /// The path is built from the application base directory rather than the working directory,
        /// so Load and Save use the same file wherever the process starts.
        /// </summary>
        public static string GetFilePath()
        {
            var dataDir = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data");
            return Path.Combine(dataDir, "hidden_engineering_auto_extract.json");
        }

        /// <summary>
        /// Any exception while reading or parsing, or a file that deserialises to null, falls back
        /// to CreateDefault. A parsed file is used as is, with no default keywords merged in.
        /// </summary>
        public static HiddenEngineeringAutoExtractConfig Load()
        {
            var filePath = GetFilePath();
            try
            {
                if (!File.Exists(filePath))
                    return CreateDefault();
                var config = JsonConvert.DeserializeObject<HiddenEngineeringAutoExtractConfig>(File.ReadAllText(filePath));
                return Normalize(config ?? CreateDefault());
            }
            catch
            {
                return CreateDefault();
            }
        }

        /// <summary>
        /// Explicit null values in the JSON replace the constructor's empty lists, so they are
        /// reset here; ContainsAny would throw enumerating a null list.
        /// </summary>
        private static HiddenEngineeringAutoExtractConfig Normalize(HiddenEngineeringAutoExtractConfig config)
        {
            if (config.PrimarySectionHeaders == null) config.PrimarySectionHeaders = new List<string>();
            if (config.GeneralSectionHeaders == null) config.GeneralSectionHeaders = new List<string>();
            if (config.NameHeaders == null) config.NameHeaders = new List<string>();
            if (config.SequenceHeaders == null) config.SequenceHeaders = new List<string>();
            if (config.BasisHeaders == null) config.BasisHeaders = new List<string>();
            if (config.ResultHeaders == null) config.ResultHeaders = new List<string>();
            if (config.MeasurementHeaders == null) config.MeasurementHeaders = new List<string>();
            if (config.AllowableHeaders == null) config.AllowableHeaders = new List<string>();
            return config;
        }

        /// <summary>
        /// Creates the data folder if needed and overwrites the file. Unlike Load, it catches no
        /// errors, so write failures reach the caller.
        /// </summary>
        public void Save()
        {
            var filePath = GetFilePath();
            var dir = Path.GetDirectoryName(filePath);
            if (!Directory.Exists(dir))
                Directory.CreateDirectory(dir);
            File.WriteAllText(filePath, JsonConvert.SerializeObject(this, Formatting.Indented));
        }
    }
}

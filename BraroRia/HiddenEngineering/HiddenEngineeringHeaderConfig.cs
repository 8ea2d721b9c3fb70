/*
 * Describes how hidden-engineering results are laid out, loaded from a JSON file. A config holds
 * display modes, each made of sections that fix their title, header and data rows and their
 * columns, plus a content area. Loading falls back to an empty config instead of failing, and
 * FindMode picks a mode by its code.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;

namespace BraroRia.HiddenEngineering
{
    public class HiddenEngineeringHeaderConfig
    {
        public int Version { get; set; }
        public string TemplateCode { get; set; }
        public List<HiddenEngineeringDisplayMode> Modes { get; set; }
        public HiddenEngineeringContentArea ContentArea { get; set; }

        /// <summary>
        /// Modes and ContentArea start non-null so a default config is usable; JSON that sets
        /// either to null explicitly still overrides this.
        /// </summary>
        public HiddenEngineeringHeaderConfig()
        {
            Modes = new List<HiddenEngineeringDisplayMode>();
            ContentArea = new HiddenEngineeringContentArea();
        }

        /// <summary>
        /// Matches Code case-insensitively and returns the first match, or null for a null list, an
        /// empty code or no match.
        /// </summary>
        public HiddenEngineeringDisplayMode FindMode(string code)
        {
            if (Modes == null || string.IsNullOrEmpty(code))
                return null;
            return Modes.Find(m => string.Equals(m.Code, code, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// A missing path or file, an unreadable file, malformed JSON, or JSON that deserialises to
        /// null each give an empty default config instead of an exception. Callers must therefore
        /// cope with a config that has no modes.
        /// </summary>
        public static HiddenEngineeringHeaderConfig Load(string filePath)
        {
            if (string.IsNullOrEmpty(filePath) || !File.Exists(filePath))
            {
                return new HiddenEngineeringHeaderConfig();
            }

            try
            {
                var json = File.ReadAllText(filePath);
                return JsonConvert.DeserializeObject<HiddenEngineeringHeaderConfig>(json) ?? new HiddenEngineeringHeaderConfig();
            }
            catch
            {
                return new HiddenEngineeringHeaderConfig();
            }
        }

        /// <summary>
        /// Resolves fileName inside a data folder under the application's base directory, then
        /// loads it with the same fallbacks.
        /// </summary>
        public static HiddenEngineeringHeaderConfig LoadFromDataDirectory(string fileName)
        {
            var baseDir = AppDomain.CurrentDomain.BaseDirectory;
            var path = Path.Combine(baseDir, "data");
            path = Path.Combine(path, fileName);
            return Load(path);
        }
    }

    public class HiddenEngineeringContentArea
    {
        public int Sheet { get; set; }
        public int StartRow { get; set; }
        public int StartColumn { get; set; }
        public int EndRow { get; set; }
        public int EndColumn { get; set; }
    }

    public class HiddenEngineeringDisplayMode
    {
        public string Code { get; set; }
        public string Title { get; set; }
        public List<HiddenEngineeringSectionDefinition> Sections { get; set; }

        public HiddenEngineeringDisplayMode()
        {
            Sections = new List<HiddenEngineeringSectionDefinition>();
        }
    }

    public class HiddenEngineeringSectionDefinition
    {
        public string Code { get; set; }
        public string Title { get; set; }
        public int TitleRow { get; set; }
        public int HeaderRow { get; set; }
        public int DataStartRow { get; set; }
        public int DataEndRow { get; set; }
        public List<HiddenEngineeringColumnDefinition> Columns { get; set; }

        public HiddenEngineeringSectionDefinition()
        {
            Columns = new List<HiddenEngineeringColumnDefinition>();
        }
    }

    /// <summary>
    /// The planner reads only the Field of a section's second column, to decide which value each
    /// row shows.
    /// </summary>
    public class HiddenEngineeringColumnDefinition
    {
        public string Field { get; set; }
        public string Header { get; set; }
        public int Width { get; set; }
        public int StartOffset { get; set; }
        public int EndOffset { get; set; }
        public bool RepeatHeaderOnPage { get; set; }
    }
}

/*
 * Defines a JSON-serializable configuration of primary and general projects, each tied to cell
 * positions on a sheet, and static helpers that store it as one string variable inside the cell
 * control. Ensure writes an empty configuration only when the variable is empty. Get reads and
 * deserializes the variable and falls back to a new empty configuration on a null cell, empty
 * text, a null result or a parse failure. Save overwrites the variable. Ensure and Save both call
 * SetModified after writing.
 */
using NortaNia;
using SyroRex.Bus;
using NortaNia.Models;
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Windows.Forms;
namespace BraroRia.HiddenEngineering
{
    /// <summary>
    /// 隐蔽工程提取配置。
    /// </summary>
    public class HiddenEngineeringExtractionConfig
    {
        public string TemplateId { get; set; }
        public string TemplateName { get; set; }
        public List<HiddenPrimaryProjectConfig> PrimaryProjects { get; set; }
        public List<HiddenGeneralProjectConfig> GeneralProjects { get; set; }

        /// <summary>
        /// Both lists start empty, so callers can add to them at once and a new config serializes
        /// with two empty arrays.
        /// </summary>
        public HiddenEngineeringExtractionConfig()
        {
            PrimaryProjects = new List<HiddenPrimaryProjectConfig>();
            GeneralProjects = new List<HiddenGeneralProjectConfig>();
        }
    }

    /// <summary>
    /// Holds the fields shared by both project kinds; because it is abstract, only the two
    /// subclasses are ever instantiated.
    /// </summary>
    public abstract class HiddenProjectConfig
    {
        public string ProjectName { get; set; }
        public int Sheet { get; set; }
        public string PageName { get; set; }
        public int SourceRow { get; set; }
        public int SortNo { get; set; }
        public HiddenCellPosition CheckBoxPosition { get; set; }
    }

    /// <summary>主要工程类型。</summary>
    public class HiddenPrimaryProjectConfig : HiddenProjectConfig
    {
        public string SubProjectName { get; set; }
        public List<HiddenCellPosition> CheckBasisPositions { get; set; }
        public HiddenCellPosition CheckResultPosition { get; set; }
        public string MeasurementRange { get; set; }

        /// <summary>
        /// Starts the basis list empty; CheckResultPosition and the other references stay null
        /// until they are set.
        /// </summary>
        public HiddenPrimaryProjectConfig()
        {
            CheckBasisPositions = new List<HiddenCellPosition>();
        }
    }

    /// <summary>一般项目类型。</summary>
    public class HiddenGeneralProjectConfig : HiddenProjectConfig
    {
        public string HeaderCombination { get; set; }
        public string MeasurementProject { get; set; }
        public HiddenCellPosition AllowableDeviationPosition { get; set; }
        public string MeasurementRange { get; set; }
    }

    public class HiddenCellPosition
    {
        public string Cell { get; set; }
        public int Sheet { get; set; }
        /// <summary>
        /// Returns an empty string instead of null when no cell address is set; Sheet is not part
        /// of the text.
        /// </summary>
        public override string ToString() => Cell ?? string.Empty;
    }

    public static class HiddenEngineeringConfigUtils
    {
        /// <summary>
        /// Writes a default config only when the variable reads back empty, so repeated calls never
        /// overwrite stored settings; a null cell is ignored.
        /// </summary>
        public static void Ensure(AxCELL50LibU.AxCell cell)
        {
            if (cell == null) return;
            var key = "global_hidden_engineering_extraction_config";
            var existing = CellUtils.GetStringVarContent(cell, key);
            if (!string.IsNullOrEmpty(existing)) return;
            // The serialized empty config has two empty project arrays and null template id and
            // name.
            cell.DefineStringVar(key, JsonConvert.SerializeObject(new HiddenEngineeringExtractionConfig()));
            cell.SetModified(1);
        }

        /// <summary>
        /// Never returns null: every failing path yields a fresh empty config.
        /// </summary>
        public static HiddenEngineeringExtractionConfig Get(AxCELL50LibU.AxCell cell)
        {
            if (cell == null) return new HiddenEngineeringExtractionConfig();
            var json = CellUtils.GetStringVarContent(cell, "global_hidden_engineering_extraction_config");
            // An empty variable is initialised in the cell first, so a later read finds the
            // default JSON; the caller still gets a new object rather than one parsed from the
            // stored text.
            if (string.IsNullOrEmpty(json))
            {
                Ensure(cell);
                return new HiddenEngineeringExtractionConfig();
            }
            // The text "null" deserializes to null, hence the fallback. Malformed JSON is
            // swallowed and also yields a default config, so a later Save would replace the
            // unreadable text.
            try { return JsonConvert.DeserializeObject<HiddenEngineeringExtractionConfig>(json) ?? new HiddenEngineeringExtractionConfig(); }
            catch { return new HiddenEngineeringExtractionConfig(); }
        }

        /// <summary>
        /// Overwrites the stored variable with the whole serialized config; a null cell or a null
        /// config leaves the cell untouched.
        /// </summary>
        public static void Save(AxCELL50LibU.AxCell cell, HiddenEngineeringExtractionConfig config)
        {
            if (cell == null || config == null) return;
            cell.DefineStringVar("global_hidden_engineering_extraction_config", JsonConvert.SerializeObject(config));
            cell.SetModified(1);
        }
    }
}

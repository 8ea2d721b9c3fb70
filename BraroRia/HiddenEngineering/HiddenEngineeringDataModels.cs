/*
 * Holds what the reader extracts from a workbook: a container with a list of primary projects
 * (check basis and check result) and a list of general projects (allowable deviation and
 * measurement content). Each record keeps its sort number and the sheet index, row and sheet label
 * it came from, which the reader uses to order records across pages.
 */
using System.Collections.Generic;

namespace BraroRia.HiddenEngineering
{
    public class HiddenEngineeringData
    {
        public List<HiddenPrimaryProjectData> PrimaryProjects { get; set; }
        public List<HiddenGeneralProjectData> GeneralProjects { get; set; }

        /// <summary>
        /// Both lists start empty so the reader can Add to them without null checks.
        /// </summary>
        public HiddenEngineeringData()
        {
            PrimaryProjects = new List<HiddenPrimaryProjectData>();
            GeneralProjects = new List<HiddenGeneralProjectData>();
        }
    }

    public class HiddenPrimaryProjectData
    {
        public string ProjectName { get; set; }
        public string CheckBasis { get; set; }
        public string CheckResult { get; set; }
        public string MeasurementContent { get; set; }
        public int SortNo { get; set; }
        public int SourceSheet { get; set; }
        public int SourceRow { get; set; }
        public string SourcePage { get; set; }
    }

    public class HiddenGeneralProjectData
    {
        public string ProjectName { get; set; }
        public string AllowableDeviation { get; set; }
        public string MeasurementContent { get; set; }
        public string Result { get; set; }
        public int SortNo { get; set; }
        public int SourceSheet { get; set; }
        public int SourceRow { get; set; }
        public string SourcePage { get; set; }
    }
}

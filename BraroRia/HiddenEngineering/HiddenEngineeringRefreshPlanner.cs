/*
 * Turns extracted data into a page-by-page refresh plan without touching the sheet. Rows come from
 * the primary list and then the general list, each only when the mode has a section coded primary
 * or general, and are sliced into pages of rowsPerPage. Existing pages beyond that need are listed
 * too, so the writer clears them.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace BraroRia.HiddenEngineering
{
    public static class HiddenEngineeringRefreshPlanner
    {
        public static HiddenEngineeringRefreshPlan Create(
            HiddenEngineeringData data,
            HiddenEngineeringDisplayMode mode,
            int rowsPerPage,
            int existingPageCount)
        {
            if (data == null) throw new ArgumentNullException(nameof(data));
            if (mode == null) throw new ArgumentNullException(nameof(mode));
            // rowsPerPage must be positive because the row count is divided by it below.
            if (rowsPerPage <= 0) throw new ArgumentOutOfRangeException(nameof(rowsPerPage));

            var rows = CreateRows(data, mode);
            // Ceiling division with a floor of one page: 25 rows at 10 per page give (25+9)/10 = 3
            // pages holding 10, 10 and 5 rows. Zero rows still give one empty page, so page one
            // gets cleared.
            var requiredPages = Math.Max(1, (rows.Count + rowsPerPage - 1) / rowsPerPage);
            var plan = new HiddenEngineeringRefreshPlan { RequiredPageCount = requiredPages, DynamicAreaName = "hidden_content" };
            for (var pageIndex = 0; pageIndex < requiredPages; pageIndex++)
            {
                // Each page after the first copies page one's layout, and every needed page has
                // its dynamic area cleared.
                var page = new HiddenEngineeringPagePlan
                {
                    PageIndex = pageIndex,
                    IsPageOne = pageIndex == 0,
                    CopyPageOneLayout = pageIndex > 0,
                    ClearDynamicArea = true
                };
                var start = pageIndex * rowsPerPage;
                var end = Math.Min(start + rowsPerPage, rows.Count);
                for (var index = start; index < end; index++)
                    page.Rows.Add(rows[index]);
                plan.Pages.Add(page);
            }

            // Existing pages beyond requiredPages get clear-only entries with no rows and no
            // layout copy; with 5 existing and 3 required, indexes 3 and 4 are added. Nothing here
            // removes those pages.
            for (var pageIndex = requiredPages; pageIndex < Math.Max(existingPageCount, requiredPages); pageIndex++)
            {
                plan.Pages.Add(new HiddenEngineeringPagePlan
                {
                    PageIndex = pageIndex,
                    IsPageOne = pageIndex == 0,
                    CopyPageOneLayout = false,
                    ClearDynamicArea = true
                });
            }

            return plan;
        }

        /// <summary>
        /// Keeps the reader's order within each list and puts all primary rows before the general
        /// ones; no re-sorting happens here.
        /// </summary>
        private static IList<HiddenEngineeringRenderRow> CreateRows(HiddenEngineeringData data, HiddenEngineeringDisplayMode mode)
        {
            var rows = new List<HiddenEngineeringRenderRow>();
            var primarySection = mode.FindSection("primary");
            var generalSection = mode.FindSection("general");

            if (primarySection != null)
            {
                foreach (var item in data.PrimaryProjects)
                {
                    rows.Add(new HiddenEngineeringRenderRow
                    {
                        SectionCode = primarySection.Code,
                        SectionTitle = primarySection.Title,
                        ProjectName = item.ProjectName,
                        Value = GetValue(item, primarySection),
                        SortNo = item.SortNo
                    });
                }
            }

            if (generalSection != null)
            {
                foreach (var item in data.GeneralProjects)
                {
                    rows.Add(new HiddenEngineeringRenderRow
                    {
                        SectionCode = generalSection.Code,
                        SectionTitle = generalSection.Title,
                        ProjectName = item.ProjectName,
                        Value = GetValue(item, generalSection),
                        SortNo = item.SortNo
                    });
                }
            }

            return rows;
        }

        /// <summary>
        /// The second column's Field picks the value: exactly "CheckResult", compared
        /// case-sensitively, shows the check result. Anything else, including a section with fewer
        /// than two columns, shows the check basis.
        /// </summary>
        private static string GetValue(HiddenPrimaryProjectData item, HiddenEngineeringSectionDefinition section)
        {
            var field = section.Columns.Count > 1 ? section.Columns[1].Field : string.Empty;
            return field == "CheckResult" ? item.CheckResult : item.CheckBasis;
        }

        /// <summary>
        /// The same rule applies to general projects: "MeasurementContent" shows the measurement
        /// text, and anything else shows the allowable deviation.
        /// </summary>
        private static string GetValue(HiddenGeneralProjectData item, HiddenEngineeringSectionDefinition section)
        {
            var field = section.Columns.Count > 1 ? section.Columns[1].Field : string.Empty;
            return field == "MeasurementContent" ? item.MeasurementContent : item.AllowableDeviation;
        }
    }
}

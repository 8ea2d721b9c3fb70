/*
 * Applies a refresh plan through a cell writer. It asks the writer how many pages exist, builds
 * the plan, and for each page copies page one's layout when told to, clears the dynamic area and
 * writes any rows, then returns the plan.
 */
using System;

namespace BraroRia.HiddenEngineering
{
    public static class HiddenEngineeringRefreshService
    {
        public static HiddenEngineeringRefreshPlan Refresh(
            IHiddenEngineeringCellWriter writer,
            HiddenEngineeringData data,
            HiddenEngineeringDisplayMode mode,
            int rowsPerPage)
        {
            if (writer == null) throw new ArgumentNullException(nameof(writer));
            var plan = HiddenEngineeringRefreshPlanner.Create(data, mode, rowsPerPage, writer.GetPageCount());
            foreach (var page in plan.Pages)
            {
                // The layout copy comes before the clear, so the dynamic area on a copied page is
                // cleared before rows are written into it.
                if (page.CopyPageOneLayout)
                    writer.CopyPageOneLayout(0, page.PageIndex);
                if (!page.ClearDynamicArea)
                    continue;
                writer.ClearDynamicArea(page.PageIndex, plan.DynamicAreaName);
                if (page.Rows.Count > 0)
                    writer.WriteRows(page.PageIndex, plan.DynamicAreaName, page.Rows);
            }
            return plan;
        }
    }
}

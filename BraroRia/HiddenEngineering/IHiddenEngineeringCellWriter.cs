/*
 * Interface for writing hidden-engineering rows into paged cells: count pages, clear a named
 * dynamic area, copy a page layout, write rows.
 */
using System.Collections.Generic;

namespace BraroRia.HiddenEngineering
{
    public interface IHiddenEngineeringCellWriter
    {
        int GetPageCount();
        void ClearDynamicArea(int pageIndex, string areaName);
        void CopyPageOneLayout(int sourcePageIndex, int targetPageIndex);
        void WriteRows(int pageIndex, string areaName, IList<HiddenEngineeringRenderRow> rows);
    }
}

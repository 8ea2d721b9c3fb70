/*
 * Describes a page-by-page rendering plan. A plan holds a list of pages, a required page count and
 * a dynamic area name. Each page holds its index, flags for first-page handling and area clearing,
 * and a list of rows carrying section, project, value and sort number.
 */
using System.Collections.Generic;

namespace BraroRia.HiddenEngineering
{
    public sealed class HiddenEngineeringRefreshPlan
    {
        public HiddenEngineeringRefreshPlan()
        {
            Pages = new List<HiddenEngineeringPagePlan>();
        }
        /// <summary>
        /// The private setter means callers can add to the list created in the constructor but
        /// cannot replace it, so Pages is never null.
        /// </summary>
        public IList<HiddenEngineeringPagePlan> Pages { get; private set; }
        /// <summary>
        /// Set separately from Pages, so this value does not have to match Pages.Count.
        /// </summary>
        public int RequiredPageCount { get; set; }
        public string DynamicAreaName { get; set; }
    }
    public sealed class HiddenEngineeringPagePlan
    {
        public int PageIndex { get; set; }

        public bool IsPageOne { get; set; }
        /// <summary>
        /// 是否要复制首页
        /// </summary>
        public bool CopyPageOneLayout { get; set; }
        /// <summary>
        /// 清理动态的区域
        /// </summary>
        public bool ClearDynamicArea { get; set; }

        /// <summary>
        /// As with Pages, the list is created once in the constructor and cannot be replaced from
        /// outside.
        /// </summary>
        public IList<HiddenEngineeringRenderRow> Rows { get; private set; }
        public HiddenEngineeringPagePlan() { Rows = new List<HiddenEngineeringRenderRow>(); }
    }
    public sealed class HiddenEngineeringRenderRow
    {
        public string SectionCode { get; set; }
        public string SectionTitle { get; set; }
        public string ProjectName { get; set; }
        public string Value { get; set; }
        public int SortNo { get; set; }
    }
}

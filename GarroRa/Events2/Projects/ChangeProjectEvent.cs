/*
 * Bus event bundling a project's Id and name with its unit-project and tool-menu lists, so
 * listeners get everything from one payload.
 */
using SyroRex.Bus;
using GarroRa.Models;
using System.Collections.Generic;

namespace GarroRa.Events2.Projects
{
    /// <summary>
    /// 工程切换或者工程新建后的切换时
    /// 于MainForm中切换工程后执行
    /// InfoForm为了初始化工勘项Model,而监听的一个事件
    /// </summary>
    internal class ChangeProjectEvent : Event
    {
        public long ProjectId { get; set; }
        public string ProjectName { get; set; }
        public List<UnitProjectModel> UnitProjects { get; set; }
        public List<ToolMenuModel> ToolMenus { get; set; }
    }
}

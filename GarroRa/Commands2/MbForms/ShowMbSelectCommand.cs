using SyroRex.Bus;
using GarroRa.Models;

namespace GarroRa.Commands2.MbForms
{
    /// <summary>
    /// 单位工程树（新建分部分项报验单或其他专业文档时显示）命令。
    /// </summary>
    public class ShowMbSelectCommand : Command
    {
        /// <summary>
        /// 当树形节点为空时是否选择项目节点。
        /// </summary>
        public bool IsNullProject { get; set; } = false;
    }
}

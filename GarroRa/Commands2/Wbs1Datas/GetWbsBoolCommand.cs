/*
 * Bus command with one boolean property and no other fields.
 */
using SyroRex.Bus;

namespace GarroRa.Commands2.Wbs1Datas
{
    /// <summary>
    /// 检查WBSId下子节点是否有关联的分部分项表格
    /// </summary>
    class GetWbsBoolCommand : Command
    {
        public bool IsWbs { get; set; }
    }
}

/*
 * Represents one node of an official template tree, with a parent link, node type, owning MbId,
 * titles, table number, obsolete flag, sort order, optional stored table, specification and XML
 * template IDs, and a list of examples.
 */
using System.Collections.Generic;

namespace GarroRa.Models
{
    public class MbNodeModel
    {
        public long Id { get; set; }

        public long? ParentNodeId { get; set; }

        public MbNodeType NodeType { get; set; }

        public long MbId { get; set; }

        public string Title { get; set; }

        public string TableName { get; set; }

        /// <summary>
        /// UniteMbNodeModel.FromOfficialMbNode does not copy Name, nor Obsolete, SortNo,
        /// CellInfoId, SpecificationId or Examples.
        /// </summary>
        public string Name { get; set; }

        public string TableNumber { get; set; }

        public bool Obsolete { get; set; }

        public int SortNo { get; set; }

        /// <summary>
        /// 当前节点对应表格存放的位置
        /// </summary>
        public long? CellInfoId { get; set; }

        /// <summary>
        /// 当前节点对应的规范ID，当节点类型为节点时存在
        /// </summary>
        public long? SpecificationId { get; set; }

        /// <summary>
        /// 当前节点对应的xml模板ID，当节点类型为表单时存在
        /// </summary>
        public long? XmlTemplateId { get; set; }

        public List<MbExampleModel> Examples { get; set; }
    }
}

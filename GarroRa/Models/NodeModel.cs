/*
 * Holds an internal flat form of a template node that mirrors MbNodeModel, adding an
 * attachment-need flag, a Children flag, and interface and related-interface table numbers, with
 * no Name and no example list.
 */
using GarroRa.Models;
using GarroRa.Utils;
using System;

namespace GarroRa.Models
{
    internal class NodeModel
    {
        public long Id { get; set; }

        public long? ParentNodeId { get; set; }

        /// <summary>
        /// NodeType is a plain int here, unlike the MbNodeType enum in MbNodeModel, so converting
        /// between the two needs an explicit cast.
        /// </summary>
        public int NodeType { get; set; }

        public long MbId { get; set; }

        public string Title { get; set; }

        public string TableName { get; set; }

        public string TableNumber { get; set; }

        public int SortNo { get; set; }

        public bool Obsolete { get; set; }

        /// <summary>
        /// 当前节点对应表格存放的位置ID
        /// </summary>
        public long? CellInfoId { get; set; }

        /// <summary>
        /// 当前节点对应的规范ID，当节点类型为节点时存在
        /// </summary>
        public long? SpecificationId { get; set; }

        /// <summary>
        /// 当前节点对应的xml模板ID，当报验单时存在
        /// </summary>
        public long? XmlTemplateId { get; set; }

        /// <summary>
        /// 表格对应的审查要点是否有对应的附件
        /// </summary>
        public bool IsNeedAttachment { get; set; }

        /// <summary>
        /// 动态增加属性
        /// </summary>
        public bool Children { get; set; }

        /// <summary>
        /// 接口表编号
        /// </summary>
        public string InterfaceNumber { get; set; }

        /// <summary>
        /// 关联接口表编号
        /// </summary>
        public string RelateInterfaceNumber { get; set; }

        
    }
}

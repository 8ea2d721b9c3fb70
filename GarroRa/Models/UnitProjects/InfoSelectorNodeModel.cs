using System;
using System.Collections.Generic;

namespace GarroRa.Models.UnitProjects
{
    /// <summary>
    /// Selector tree node. Which one of the data fields is filled depends on NodeType.
    /// </summary>
    [Obsolete]
    //报验单选择树形结构
    public class InfoSelectorNodeModel
    {

        /// <summary>
        /// 控件专用ID(唯一)
        /// </summary>
        public string NodeId { get; set; }
        public string Title { get; set; }

        /// <summary>
        /// 表格数据
        /// </summary>
        public InfoModel Info { get; set; }

        /// <summary>
        /// 自定义模板表格
        /// </summary>
        public SelfMbNodeModel SelfMbNode { get; set; }


        /// <summary>
        /// 模板节点
        /// </summary>
        public MbNodeModel MbNode { get; set; }

        /// <summary>
        /// 文件夹
        /// </summary>
        public FolderModel InfoFolder { get; set; }

        /// <summary>
        /// 标段数据
        /// </summary>
        public TablePackageModel TablePackage { get; set; }

        /// <summary>
        /// 分部分项划分
        /// </summary>
        public InfoPackageModel InfoPackage { get; set; }

        /// <summary>
        /// 节点类型
        /// </summary>
        public MbNodeType? NodeType { get; set; }

        public List<InfoSelectorNodeModel> Childs { get; set; }
    }
}

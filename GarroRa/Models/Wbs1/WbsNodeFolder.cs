using System;
using System.Collections.Generic;

namespace GarroRa.Models.Wbs1
{
    /// <summary>
    /// wsb节文件夹
    /// </summary>
    public class WbsNodeFolder
    {
        /// <summary>
        /// wbs节id
        /// </summary>
        public Int64 Id { get; set; }

        /// <summary>
        /// wbs编码
        /// </summary>
        public string WbsCode { get; set; }

        /// <summary>
        /// 父级编码
        /// </summary>
        public string ParentWbsCode { get; set; }

        /// <summary>
        /// 项目ID
        /// </summary>
        public Int64 ProjectId { get; set; }

        /// <summary>
        /// 是否文件夹
        /// </summary>
        public bool IsFolder { get; set; }

        /// <summary>
        /// 节点名称
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// 排序号
        /// </summary>
        public int SortNo { get; set; }

        /// <summary>
        /// 报检索引
        /// </summary>
        public List<InfoModel> Infos { get; set; }
    }
}

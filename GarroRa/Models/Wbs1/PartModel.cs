using System;
using System.Collections.Generic;

namespace GarroRa.Models.Wbs1
{
    /// <summary>
    /// A construction part under a wbs node, carrying its pile location, the dates of work and
    /// inspection, and its inspection records.
    /// </summary>
    class PartModel
    {
        /// <summary>
        /// 标识
        /// </summary>
        public long Id { get; set; }
        /// <summary>
        /// wbs编码
        /// </summary>
        public string WbsCode { get; set; }
        /// <summary>
        /// 排序号
        /// </summary>
        public int SerialNumber { get; set; }
        /// <summary>
        /// 名称
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// 桩号部位
        /// </summary>
        public string PilePart { get; set; }
        /// <summary>
        /// 桩号
        /// </summary>
        public string Pile { get; set; }
        /// <summary>
        /// 施工日期
        /// </summary>
        public DateTime? ConstructDate { get; set; }
        /// <summary>
        /// 施工完成日期
        /// </summary>
        public DateTime? ConstructEndDate { get; set; }
        /// <summary>
        /// 检验日期
        /// </summary>
        public DateTime? CheckDate { get; set; }

        /// <summary>
        /// 报检索引
        /// </summary>
        public List<InfoModel> Infos { get; set; }
    }
}

using SyroRex.Bus;
using GarroRa.Models;
using System;

namespace GarroRa.Commands.Apis.MeasuredProjects
{
    /// <summary>
    /// Request values for adding one measured item, linked to a table volume, a process record and
    /// its division and subdivision.
    /// </summary>
    class AddMeasuredProjectCommand : Command
    {
        /// <summary>
        /// 实测项目Id
        /// </summary>
        public long Id { get; set; }
        /// <summary>
        /// 实测项目关联的表格分册Id
        /// </summary>
        public long ProjectId { get; set; }
        /// <summary>
        /// 实测项目关联的过程资料Id
        /// </summary>
        public long InfoId { get; set; }
        /// <summary>
        /// 实测项目关联的分部工程
        /// </summary>
        public string FenBuProject { get; set; }
        /// <summary>
        /// 分项工程
        /// </summary>
        public string FenXiangProject { get; set; }
        /// <summary>
        /// 序号
        /// </summary>
        public int SortNo { get; set; }
        /// <summary>
        /// 实测项目
        /// </summary>
        public string MeasuredItem { get; set; }
        /// <summary>
        /// 实测项目合格率
        /// </summary>
        public decimal MeasuredPassRate { get; set; }
        /// <summary>
        /// 权重
        /// </summary>
        public int Weight { get; set; }
        /// <summary>
        /// 创建时间
        /// </summary>
        public DateTime CreatedTime { get; set; } = DateTime.Now;
        /// <summary>
        /// 更新时间
        /// </summary>
        public DateTime UpdatedTime { get; set; } = DateTime.Now;
        /// <summary>
        /// UserId is an int here, while DeleteLoginLogCommand carries its UserId as a string.
        /// </summary>
        public int UserId { get; set; }
        /// <summary>
        /// Shape of the server reply. No property on this command holds an instance of it.
        /// </summary>
        public class ResultModel
        {
            public long Id { get; set; }
        }
    }
}

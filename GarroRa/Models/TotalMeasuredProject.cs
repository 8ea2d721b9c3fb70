using System.Collections.Generic;

namespace GarroRa.Models
{
    /// <summary>
    /// 按资料查询到的全部实测项目
    /// </summary>
    public class TotalMeasuredProject
    {
        /// <summary>
        /// The lower-case name is the wire name, as in AddBatchMeasuredProjectCommand.
        /// </summary>
        public List<MeasuredProjectModel> list { get; set; }

        /// <summary>
        /// 实测得分
        /// </summary>
        public decimal total { get; set; }
    }
}

using SyroRex.Bus;
using System;

namespace GarroRa.Commands2.Wbs1Datas
{
    /// <summary>
    /// Updates a part record by Id. The three dates are nullable, so a date may be left unset.
    /// </summary>
    class UpdatePartCommand : Command
    {
     
        /// <summary>
        /// ID
        /// </summary>
        public long Id { get; set; }

        /// <summary>
        /// 序号
        /// </summary>
        public int SerialNumber { get; set; }

        /// <summary>
        /// 构件名称
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// 桩号
        /// </summary>
        public string Pile { get; set; }

        /// <summary>
        /// 部位
        /// </summary>
        public string PilePart { get; set; }

        /// <summary>
        /// 实际开始日期
        /// </summary>
        public DateTime? ConstructDate { get; set; }

        /// <summary>
        /// 实际完成日期
        /// </summary>
        public DateTime? ConstructEndDate { get; set; }

        /// <summary>
        /// 实际报验日期
        /// </summary>
        public DateTime? CheckDate { get; set; }
    }
}

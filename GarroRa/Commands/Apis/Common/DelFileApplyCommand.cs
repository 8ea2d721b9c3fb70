/*
 * Request values for deleting several file handover entries in one call, all sharing one remark.
 */
using SyroRex.Bus;
using System.Collections.Generic;

namespace GarroRa.Commands.Apis.Common
{
    /// <summary>
    /// Unlike most commands here, it has no result slot.
    /// </summary>
    class DelFileApplyCommand : Command
    {
        /// <summary>
        /// 需要删除的文件移交ID组，多条
        /// </summary>
        public List<string> fileOrderIds { get; set; }

        /// <summary>
        /// 删除时的删除备注
        /// </summary>
        public string delRemark { get; set; }

        /// <summary>
        /// 如果是已经确认的档案，是否删除时强制要走签名认证(true:走，false:不走走即直接删除)
        /// </summary>
        public bool isSign { get; set; }
    }
}

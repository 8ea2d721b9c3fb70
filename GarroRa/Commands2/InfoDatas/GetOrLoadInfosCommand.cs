using SyroRex;
using SyroRex.Bus;
using GarroRa.Models;
using GarroRa.Models.Wbs;
using System.Collections.Generic;
using System.Windows.Forms;
using static System.Windows.Forms.VisualStyles.VisualStyleElement.Window;

namespace GarroRa.Commands2.InfoDatas
{
    /// <summary>
    /// 获取或加载Info列表
    /// </summary>
    internal class GetOrLoadInfosCommand : Command
    {
        /// <summary>
        /// 单位工程Id
        /// </summary>
        public long UnitProjectId { get; set; }
        /// <summary>
        /// 刷新
        /// </summary>
        public bool MustRefresh { get; set; }

        /// <summary>
        /// 返回Info列表
        /// </summary>
        public List<InfoModel> ReturnInfos { get; set; }
    }
}

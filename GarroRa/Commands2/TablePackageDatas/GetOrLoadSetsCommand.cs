using SyroRex.Bus;
using GarroRa.Models;
using System.Collections.Generic;

namespace GarroRa.Commands2.TablePackageDatas
{
    /// <summary>
    /// 获取或载入分部分项表格包系列。
    /// </summary>
    class GetOrLoadSetsCommand : Command
    {
        /// <summary>
        /// 强制刷新。
        /// </summary>
        public bool MustRefresh { get; set; }

        /// <summary>
        /// 返回列表。
        /// </summary>
        public List<TablePackageSetModel> ReturnList { get; set; }
    }
}

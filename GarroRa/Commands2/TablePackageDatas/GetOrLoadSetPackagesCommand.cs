using SyroRex.Bus;
using GarroRa.Models;
using System.Collections.Generic;

namespace GarroRa.Commands2.TablePackageDatas
{
    /// <summary>
    /// 获取或载入分部分项表格包。
    /// </summary>
    class GetOrLoadSetPackagesCommand : Command
    {
        /// <summary>
        /// 表格包系列标识。
        /// 取自“表格包_包系列_标识”。
        /// </summary>
        public long SetId { get; set; }


        /// <summary>
        /// 强制刷新。
        /// </summary>
        public bool MustRefresh { get; set; }

        /// <summary>
        /// 返回列表。
        /// </summary>
        public List<TablePackageModel> ReturnList { get; set; }
    }
}

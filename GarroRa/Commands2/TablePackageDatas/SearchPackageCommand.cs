using SyroRex.Bus;
using GarroRa.Models;
using System.Collections.Generic;

namespace GarroRa.Commands2.TablePackageDatas
{
    /// <summary>
    /// 搜索分部分项表格包 - 命令。
    /// </summary>
    class SearchPackageCommand : Command
    {
        /// <summary>
        /// 大小。
        /// </summary>
        public int Size { get; set; }

        /// <summary>
        /// 搜索包括。
        /// </summary>
        public List<string> Keywords { get; set; }

        /// <summary>
        /// 返回列表。
        /// </summary>
        public List<TablePackageModel> ReturnList { get; set; }

        /// <summary>
        /// 向上查询级别。
        /// </summary>
        public int UpQueryLevel { get; set; } = 0;
    }
}

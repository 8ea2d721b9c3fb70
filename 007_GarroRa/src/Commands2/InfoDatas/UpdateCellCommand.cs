using System;
using GarroRa.Models;
using GarroRa.Handlers;
using NYCCPApp.Dbs;
using GarroRa.Models.Folders;
using NYAppCellV2.Models;
using NYCCPApp;
using SyroRex.Bus;
using GarroRa.Models.Wbs;
using System.Windows.Forms;
using NYAppCommonV2.Utils;
using GarroRa.Handlers.Wbs;
using NYAppCellV2.Functions;
using NortaNiaV2.Models;
using NYCCPApp.WinForms2;
using NortaNiaV2.Utils;
using Newtonsoft.Json;
using SyroRex2.Extensions;

namespace GarroRa.Commands2.InfoDatas
{
    /// <summary>
    /// 更新验收包内数据命令
    /// </summary>
    internal class UpdateCellCommand : Command
    {
        /// <summary>
        /// InfoId
        /// </summary>
        public long InfoId { get; set; }
        /// <summary>
        /// 表格文件类型
        /// </summary>
        public InfoCellFileType CellFileType { get; set; }
        /// <summary>
        /// 数据
        /// </summary>
        public Byte[] CellData { get; set; }

    }
}

using System;
using GarroRa.Models;
using SyroRex.Bus;
using GarroRa.Models.Wbs;
using System.Windows.Forms;
using Newtonsoft.Json;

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

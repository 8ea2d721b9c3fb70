using SyroRex.Bus;
using GarroRa.Models;
using System;

namespace GarroRa.Commands2.Commons
{
    /// <summary>
    /// 获取QrCode命令
    /// </summary>
    [Obsolete]
    internal class GetQrCodeContentCommand : Command
    {
        /// <summary>
        /// InfoId
        /// </summary>
        public long? InfoId { get; set; }

        /// <summary>
        /// CELL
        /// </summary>
        public InfoCellFileType CellFileType { get; set; } = InfoCellFileType.Table;

        /// <summary>
        /// 是否是打印模式
        /// </summary>
        public bool IsPrintModal { get; set; } = false;

        /// <summary>
        /// 返回内容
        /// </summary>
        public string ReturnContent { get; set; }
    }
}

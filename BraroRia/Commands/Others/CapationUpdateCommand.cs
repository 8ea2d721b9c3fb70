/*
 * Bundles an AxCell, the Xiang cell content as raw bytes and a delegate that returns the Jian
 * list. It also carries the random-fill flag, its pass percentage, a record-format string and a
 * delegate reporting whether the repeat check is on.
 */
using AxCELL50LibU;
using SyroRex.Bus;
using SyroRex.Delegates;
using System;
using System.Collections.Generic;

namespace BraroRia.Commands.Others
{
    public class CapationUpdateCommand : Command
    {
        public AxCell Cell { get; set; }

        public byte[] XiangCellContent { get; set; }

        /// <summary>
        /// 获取检验信息列表的函数
        /// </summary>
        public XFunc<List<JianModel>> GetJianListFunc { get; set; }

        /// <summary>
        /// 生成随机数标志
        /// </summary>
        public bool BuildRandom { get; set; }

        /// <summary>
        /// 随机数合格率
        /// </summary>
        public int RandomPassPercent { get; set; }

        /// <summary>
        /// 建筑工程主控项目检查记录格式
        /// </summary>
        public string JianCheckRecordFormat { get; set; }

        /// <summary>
        /// 检测单元格重复填写功能是否开启
        /// </summary>
        public XFunc<bool> CheckContinuteFunc { get; set; }

        /// <summary>
        /// Each entry reads its content as bytes through a getter delegate and stores it back
        /// through a save action.
        /// </summary>
        public class JianModel
        {
            public string Name { get; set; }

            public string FbfxName { get; set; }

            public XFunc<byte[]> GetCellContentFunc { get; set; }

            public Action<byte[]> SaveCellContentAction { get; set; }
        }
    }
}

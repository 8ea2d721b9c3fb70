/*
 * Bundles what a collect step needs for one Xiang sheet in an AxCell: a delegate yielding its Jian
 * items, delegates for the Fbfx name, BuZi name and number, and two digit settings.
 */
using AxCELL50LibU;
using SyroRex.Bus;
using SyroRex.Delegates;
using System.Collections.Generic;

namespace BraroRia.Commands.Collects
{
    public class XiangCollectCommand : Command
    {
        public AxCell Cell { get; set; }

        public XFunc<List<JianItemModel>> GetJianListFunc { get; set; }

        public XFunc<string> GetFbfxNameFunc { get; set; }

        public XFunc<string> GetFbfxBuZiNameFunc { get; set; }

        public XFunc<string> GetFbfxNumberFunc { get; set; }

        public int PassRateDecimalDigits { get; set; }

        public int DecimalPoint { get; set; }

        /// <summary>
        /// Every getter is virtual and get-only, so a base instance yields null or zero; SortNo and
        /// SerialNumber are plain ints rather than delegates.
        /// </summary>
        public class JianItemModel
        {
            public virtual XFunc<string> GetFbfxNameFunc { get; }

            public virtual XFunc<string> GetCapacityFunc { get; }

            public virtual XFunc<string> GetPartNameFunc { get; }

            public virtual string CheckResult { get; }

            public virtual int SortNo { get; }

            public virtual int SerialNumber { get; }

            public virtual XFunc<string> GetFbfxNumberFunc { get; }

            public virtual  XFunc<double?> GetPassRateFunc { get; }
        }
    }
}

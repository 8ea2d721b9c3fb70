/*
 * Bundles what a collect step needs to fill an AxCell: delegates that return the Xiang and Zi item
 * lists and their counts, plus two digit settings. Nothing is computed here, so each list or count
 * is produced only when something invokes its delegate.
 */
using AxCELL50LibU;
using SyroRex.Bus;
using SyroRex.Delegates;
using System.Collections.Generic;

namespace BraroRia.Commands.Collects
{
    public class BuZiCollectCommand : Command
    {
        public AxCell Cell { get; set; }

        public XFunc<List<XiangItemModel>> GetXiangListFunc { get; set; }

        public XFunc<List<ZiItemModel>> GetZiListFunc { get; set; }

        public XFunc<int> GetXiangAmountFunc { get; set; }

        public XFunc<int> GetZiAmountFunc { get; set; }

        public int PassRateDecimalDigits { get; set; }

        public int DecimalPoint { get; set; }

        /// <summary>
        /// Every member is a virtual get-only property with no setter or initializer, so a plain
        /// instance returns null or zero and real values come only from overrides.
        /// </summary>
        public class XiangItemModel
        {
            public virtual XFunc<string> GetZiFbfxNameFunc { get; }
            
            public virtual XFunc<string> GetFbfxNameFunc { get; }

            public virtual XFunc<int> GetJianAmountFunc { get; }

            public virtual XFunc<double?> GetPassRateFunc { get; }

            public virtual string CheckResult { get; }
        }

        public class ZiItemModel
        {
            public virtual XFunc<string> GetFbfxNameFunc { get; }

            /// <summary>
            /// Unlike the other amount delegates, this one returns a nullable int, so a missing
            /// count can be told apart from zero.
            /// </summary>
            public virtual XFunc<int?> GetXiangAmountFunc { get; }

            public virtual XFunc<int> GetJianAmountFunc { get; }

            public virtual XFunc<double?> GetPassRateFunc { get; }

            public virtual string CheckResult { get; }
        }
    }
}

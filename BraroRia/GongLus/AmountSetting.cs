using BraroRia.GongLus;
using BraroRia.GongLus.UserDatas;
using System;
using SyroRex;
using NortaNia;
using AxCELL50LibU;
using Newtonsoft.Json;
using SyroRex.Extensions;
using SyroRex.Utils;
using SyroRex.Exceptions;
using NortaNia.Models;
using BraroRia.Formulas;

namespace BraroRia.GongLus
{
    /// <summary>
    /// 容量数值设定
    /// </summary>
    public class AmountSetting
    {
        /// <summary>
        /// 类型
        /// </summary>
        public AmountSettingType Type { get; set; }

        /// <summary>
        /// 最小值
        /// </summary>
        public double? MinAmount { get; set; }

        /// <summary>
        /// 倍数
        /// </summary>
        public double? Multiple { get; set; }

        /// <summary>
        /// 数值
        /// </summary>
        public double? Amount { get; set; }

        /// <summary>
        ///  表达式
        /// </summary>
        public string Expression { get; set; }
    }
}

/*
 * Keyword search command; hits arrive through two callbacks, with TablePackageModel matches and
 * UniteMbNodeModel matches delivered separately.
 */
using System;
using SyroRex.Delegates;
using GarroRa.Models;

namespace GarroRa.Commands.TablePackage
{
    /// <summary>
    /// 搜索表格包
    /// </summary>
    public class SearchPackageCommand : SyroRex.Bus.Command
    {
        /// <summary>
        /// 关键词
        /// </summary>
        public string Keywords { get; set; }

        /// <summary>
        /// These are plain System.Action delegates, unlike the SyroRex XFunc type used for
        /// CheckContinueFunc.
        /// </summary>
        public Action<TablePackageModel> ReceiveSearchedPackageCallback { get; set; }
        public Action<UniteMbNodeModel> ReceiveSearchedNodeCallback { get; set; }

        /// <summary>
        /// 判断继续搜索的方法，如果返回false则不再继续搜索
        /// </summary>
        public XFunc<bool> CheckContinueFunc { get; set; }
    }
}

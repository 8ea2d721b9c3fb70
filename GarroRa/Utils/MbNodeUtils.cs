/*
 * Classifies MbNodeType values and builds tree node names from numeric ids, with a different
 * prefix for each kind of tree. The prefixes keep the same id distinct across trees: id 42 gives
 * mb_42, mbnode_42, selfmbnode_42 or baoyandanmbnode_42.
 */
using GarroRa.Models;

namespace GarroRa.Utils
{
    public class MbNodeUtils
    { 
        /// <summary>
        /// Returns true only for Bu, Zhi and Xiang. A null argument gives false, because comparing
        /// a null nullable enum with a value is false.
        /// </summary>
        public static bool IsStaticTable(MbNodeType? mbNodeType)
        {
            return mbNodeType == MbNodeType.Bu
                || mbNodeType == MbNodeType.Zhi
                || mbNodeType == MbNodeType.Xiang;
        }

        /// <summary>
        /// 获取模版树的TreeNodeName，选中树节点时使用
        /// </summary>
        public static string GetMbTreeNodeName(long mbId) => $"mb_{mbId}";

        /// <summary>
        /// 获取模版节点树的TreeNodeName，选中树节点时使用
        /// </summary>
        public static string GetMbNodeTreeNodeName(long mbNodeId) => $"mbnode_{mbNodeId}";

        /// <summary>
        /// 获取模版节点树的TreeNodeName，选中树节点时使用
        /// </summary>
        public static string GetSelfMbNodeTreeNodeName(long nodeId) => $"selfmbnode_{nodeId}";

        /// <summary>
        /// 获取模版节点树的TreeNodeName，选中树节点时使用
        /// </summary>
        public static string GetBaoYanDanMbNodeTreeNodeName(long nodeId) => $"baoyandanmbnode_{nodeId}";
    }
}

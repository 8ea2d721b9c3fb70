using SyroRex.Bus;
using SyroRex.Delegates;

namespace GarroRa.Commands2.Commons
{
    /// <summary>
    /// 云南资料编号选定后，获取原材料信息的建议值。
    /// </summary>
    static class GetYnMaterialInfoCommand
    {
        /// <summary>
        /// 原材料信息
        /// </summary>
        public class YnMaterialInfoModel
        {
            /// <summary>
            /// 检测单位
            /// </summary>
            public string AppraiseUnitName { get; set; }

            /// <summary>
            /// 建设单位（单位工程）
            /// </summary>
            public string BuildUnitName { get; set; }
        }

        public class GetYnMaterialInfoCommandData : Command
        {
            /// <summary>
            /// 选定的检测单位（工程类别代码）
            /// </summary>
            public string AppraiseUnitName { get; set; }

            /// <summary>
            /// 选定的建设单位（单位工程）
            /// </summary>
            public string BuildUnitName { get; set; }

            /// <summary>
            /// 单位工程设置中的检测单位
            /// </summary>
            public string AppraiseUnitSettingProjectMever { get; set; }

            /// <summary>
            /// 读取单位工程设置（供服务端取其它设置）
            /// </summary>
            public XFunc<string, string> ServerGetUnitSettingCallback { get; set; }

            public YnMaterialInfoModel ReturnInfo { get; set; }
        }
    }
}

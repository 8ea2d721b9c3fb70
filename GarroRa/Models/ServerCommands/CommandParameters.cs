/*
 * Groups property-bag classes, each holding the arguments of one kind of server-issued command,
 * nested inside one container class. None has behavior, validation or initializers, so any value
 * not set stays at its type default: zero for numbers, false for booleans, null for strings and
 * for the nullable Position.
 */
using System;

/// <summary>
/// 服务端下发指令的参数
/// </summary>
namespace GarroRa.Models.ServerCommands
{
    /// <summary>
    /// Has no members of its own. The nested classes are public, but this class has default
    /// internal access, so they can only be used inside this assembly.
    /// </summary>
    class CommandParameters
    {
        /// <summary>
        /// 强制登出的参数
        /// </summary>
        public class BeLogoutParameter
        {
            public string Title { get; set; }
            public string Message { get; set; }
        }

        public class PopUpWindowsParameter
        {
            public int Width { get; set; }
            public int Height { get; set; }
            public string Title { get; set; }
            public string Url { get; set; }
            public bool TopMost { get; set; }
            public bool IsDialog { get; set; }
            public bool Resizeable { get; set; }
            public bool IsPercenty { get; set; }
            public bool ScrollBarsDisabled { get; set; }
            public string WindowsKey { get; set; }
            /// <summary>
            /// Nullable so that "no position given" can be told apart from TopLeft. TopLeft is the
            /// enum's zero value, so a non-nullable field would silently default to it.
            /// </summary>
            public PositionType? Position { get; set; }
            /// <summary>
            /// Each member's number is set explicitly, so reordering or inserting members does not
            /// change the integer that stands for an existing position.
            /// </summary>
            public enum PositionType
            {
                TopLeft = 0,
                TopRight = 1,
                BottomLeft = 2,
                BottomRight = 3,
                Center = 4
            }
            public string Image { get; set; }
        }

        public class UpdateDbParameter
        {
            /// <summary>
            /// A 64-bit version value that is only carried here; it is not compared against
            /// anything in this class.
            /// </summary>
            public Int64 DbDataVersion { get; set; }
            public string DbDataUrl { get; set; }
        }

        public class UpdateSubmitingPendingAmountParameter
        {
            /// <summary>
            /// A plain int with no range check, so negative or zero amounts pass through unchanged.
            /// </summary>
            public int PendingAmount { get; set; }
        }
        /// <summary>
        /// 强制登出参数
        /// </summary>
        public class LogoutParameter
        {
            /// <summary>
            /// Left unset, this is false, so a logout counts as forced only when the flag is set to
            /// true.
            /// </summary>
            public bool IsForce { get; set; }
        }
        /// <summary>
        /// 打开Url的参数
        /// </summary>
        public class OpenUrlParameter
        {
            public string Url { get; set; }
        }
        /// <summary>
        /// 切换项目的参数
        /// </summary>
        public class SwitchProjectParameter
        {
            public long ProjectId { get; set; }
        }
        /// <summary>
        /// 切换单位工程的参数
        /// </summary>
        public class SwitchUnitProjectParameter
        {
            public long UnitProjectId { get; set; }
            public string UnitProjectName { get; set; }
            /// <summary>
            /// AllowEdit and AllowDesign are independent flags; nothing here links them, so any of
            /// the four combinations can be set.
            /// </summary>
            public bool AllowEdit { get; set; }
            public bool AllowDesign { get; set; }
        }
        /// <summary>
        /// 更新工位状态的参数
        /// </summary>
        public class UpdateStationStateParameter
        {
            /// <summary>
            /// 是否本地工具包
            /// </summary>
            public bool IsLocalPackage { get; set; }
            /// <summary>
            /// 是否试用版
            /// </summary>
            public bool IsTrialPackage { get; set; }
            /// <summary>
            /// 是否企业版
            /// </summary>
            public bool IsEnterprisePackage { get; set; }
            /// <summary>
            /// 过期时间
            /// </summary>
            public DateTime ExpiredDateTime { get; set; }
            /// <summary>
            /// 是否允许导出EXCEL
            /// </summary>
            public bool AllowExportExcel { get; set; }
        }
    }
}

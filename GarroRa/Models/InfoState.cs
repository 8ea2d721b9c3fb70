using System.ComponentModel;

namespace GarroRa.Models
{
    /// <summary>
    /// 验收包状态枚举
    /// </summary>
    public enum InfoState
    {
        /// <summary>
        /// 草稿
        /// </summary>
        [Description("草稿")]
        Draft = 0,
        /// <summary>
        /// 提交中
        /// </summary>
        [Description("提交")]
        Submitting = 1,
        /// <summary>
        /// 已提交
        /// </summary>
        [Description("提交")]
        Submitted = 2,
        /// <summary>
        /// 提交失败
        /// </summary>
        [Description("失败")]
        SubmitFail = 3,
        /// <summary>
        /// 已提交未签章
        /// </summary>
        [Description("归档无签章")]
        SubmitedWithoutSign = 10,
        /// <summary>
        /// 退回
        /// </summary>
        [Description("退回")]
        SigntureBack = 101,
        /// <summary>
        /// 签章完成
        /// </summary>
        [Description("完成")]
        SigntrueCompleted = 102,
    }
}

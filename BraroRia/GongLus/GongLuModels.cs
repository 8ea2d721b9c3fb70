/*
 * Enums for highway report value areas, evaluation-table frame types and amount settings; the
 * Description attributes hold the Chinese display text.
 */
namespace BraroRia.GongLus
{
    #region GongLuFormat.InsertTable
    public enum BaoGaoDangValueAreaType {
        [System.ComponentModel.Description("实测值偏差值")]
        MeasuredDeviationValue = 1,//实测值 偏差值
        [System.ComponentModel.Description("实测值")]
        MeasuredValue = 2, //实测值
        [System.ComponentModel.Description("偏差值")]
        DeviationValue = 3, //偏差值
        [System.ComponentModel.Description("设计值实测值偏差值")]
        DesignMeasuredDeviationValue = 4, //设计值 实测值 偏差值
    }

    public enum PingDingBiaoFrameType {
        [System.ComponentModel.Description("偏差值")]
        DeviationValue = 0, //偏差值
        [System.ComponentModel.Description("实测值")]
        MeasuredValue = 1, //实测值
    }
    #endregion

    #region GongLuAmountFormat
    public enum AmountSettingType {
        Multiple = 1,
        Amount,
        /// <summary>
        /// Numbering starts at 1, so Amount is 2, Tally 3, Between 4 and Expression 5; the Obsolete
        /// marks make the compiler warn wherever Tally or Between is used.
        /// </summary>
        [System.Obsolete("先不用")]
        Tally,
        [System.Obsolete("先不用")]
        Between,
        Expression,
    }
    #endregion
}

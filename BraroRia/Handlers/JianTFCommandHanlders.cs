/*
 * Recomputes the cells of a JianTF inspection sheet after one cell changes. Handle reads the sheet
 * layout from the edited cell. An edit to the capacity cell goes to a sheet-wide rebuild; an edit
 * to one project's amount, check amount, record or failure-count cell goes to a narrow update of
 * that project's row. The rebuild parses the capacity text into part amounts and picks a sample
 * size per part from fixed tables. It draws a random failure count, fills the record template and
 * stores per-part check counts in the sheet's JianData. The primary and non-primary totals are
 * recalculated after the cells they read have been written.
 */
using AxCELL50LibU;
using NortaNia;
using NortaNia.Models;
using SyroRex;
using SyroRex.Bus;
using SyroRex.Delegates;
using SyroRex.Extensions;
using SyroRex.Ioc;
using SyroRex.Utils;
using BraroRia.Commands.Jians;
using BraroRia.Jians.JianDatas;
using BraroRia.Jians.JianTF;
using BraroRia.Utils;
using System;
using System.Collections.Generic;
using System.Linq;

namespace BraroRia.Handlers
{
    /// <summary>
    /// JianTF 单元格变更命令处理器
    /// </summary>
    public class JianTFCommandHanlders : ICommandHandler<JianTFCellChangeCommand>
    {
        #region 常量

        /// <summary>
        /// 小于等于这个概率值将返回不合格数量0，大于返回不合格数量 1
        /// </summary>
        private const int UnqualifiedZeroPercenty = 80;

        /// <summary>
        /// 结果，合格
        /// </summary>
        private const string ResultQualifiedContent = "合格";

        /// <summary>
        /// 结果，不合格
        /// </summary>
        private const string ResultUnqualifiedContent = "不合格";

        #endregion

        #region 枚举

        /// <summary>
        /// 一键生成数据的范围
        /// </summary>
        internal enum BuildRange
        {
            /// <summary>
            /// 整个文档
            /// </summary>
            Full = 0,

            /// <summary>
            /// 有上下文内容的区域
            /// </summary>
            HasContext = 1,

            /// <summary>
            /// 当前选中的区域
            /// </summary>
            Selected = 2
        }

        #endregion

        #region 属性

        /// <summary>
        /// Assigned once in the constructor from the application-wide container and not reassigned
        /// anywhere in this class. The command-sender property below resolves its service through
        /// this field, so the container must be ready before that property is read.
        /// </summary>
        private IContainer _container;

        /// <summary>
        /// Expression-bodied, so GetObject runs again on every access instead of returning a cached
        /// instance. It always returns whatever the container yields at the moment of the call.
        /// </summary>
        private ICommandSender _commandSender => this._container.GetObject<ICommandSender>();

        #endregion

        #region 私有方法

        /// <summary>
        /// 测定个数
        /// </summary>
        private static int GetTallyAmount(double number)
        {
            // Maps a quantity onto a fixed sample-size table. Zero or negative gives 0, and
            // anything above 3200 stays at 50, the same as the last band. Example: 100 falls in
            // the (90, 150] band and gives 8.
            if (number <= 0)
            {
                // Comparisons run from the smallest bound upward, so each return covers the
                // half-open range above the previous bound. A quantity of exactly 0 stops here, as
                // does any negative quantity.
                return 0;
            }
            else if (number <= 1)
            {
                // Only values in (0, 1] reach this branch, so a fractional quantity such as 0.4
                // still asks for one measurement instead of none.
                return 1;
            }
            else if (number <= 15)
            {
                // The bound is inclusive: 15 returns 2, while 15.01 moves on to the next band and
                // returns 3.
                return 2;
            }
            else if (number <= 25)
            {
                return 3;
            }
            else if (number <= 90)
            {
                // This band is wide. Quantities of 26 and 90 both give 5, and 90.5 goes on to 8.
                return 5;
            }
            else if (number <= 150)
            {
                return 8;
            }
            else if (number <= 280)
            {
                return 13;
            }
            else if (number <= 500)
            {
                return 20;
            }
            else if (number <= 1200)
            {
                // Example: 1000 fails every earlier test, passes <= 1200 and returns 32.
                return 32;
            }
            else if (number <= 3200)
            {
                return 50;
            }
            else
            {
                // A NaN quantity fails every comparison above, including the <= 0 test, so it also
                // ends here and returns 50.
                return 50;
            }
        }

        /// <summary>
        /// 解析生产能力
        /// </summary>
        private static Dictionary<string, double> AnayleCapacity(string capacityText)
        {
            // Dictionary keyed by part name, holding the first parsed amount for each part.
            var result = CommonUtils.AnayleCapacityAmountAndUnit(capacityText);

            // The parser returns key/value pairs whose value is a tuple. Only Item1 of each tuple
            // is copied into the result, so nothing else in the tuple reaches the callers of this
            // method. An empty but non-null parse result gives an empty dictionary, and callers
            // treat that the same as null.
            if (result != null)
            {
                // A new dictionary is built rather than converting the parser output directly, so
                // that repeated keys can be filtered out. Dictionary.Add would throw on a repeated
                // key.
                var ret = new Dictionary<string, double>();

                // Entries with a null key are dropped. If a key repeats, only its first amount is
                // kept, because later duplicates are skipped rather than overwriting it.
                foreach (var item in result)
                {
                    // Dictionary keys cannot be null, so a null key has to be skipped before Add.
                    // An empty-string key is kept, and BuildProjectData treats it as the single
                    // unnamed amount.
                    if (item.Key != null)
                    {
                        if (!ret.ContainsKey(item.Key))
                        {
                            // The first occurrence of a key wins. For example, if the same part
                            // name appears twice, only the amount of the first appearance is kept.
                            ret.Add(item.Key, item.Value.Item1);
                        }
                    }
                }

                // The caller gets its own instance and may change it. BuildProjectData removes the
                // empty key from it before matching projects.
                return ret;
            }

            // Returns null, not an empty dictionary, when the text cannot be analysed. Callers
            // must check for both null and empty.
            return null;
        }

        /// <summary>
        /// 按照数量获取检查数量
        /// </summary>
        private static int GetCheckAmountByAmount(int amount, bool isPrimary, XFunc<int> getPrimaryProjectQualifiedPercentFunc, XFunc<int> getCommonProjectQualifiedPercentFunc)
        {
            // Looks up the sample size from one of two tables, the primary table or the common
            // one. The band is chosen by amount and then narrowed by the expected number of
            // failures.
            int percent;

            // Only the delegate for the chosen table is invoked, and the other one is not called
            // during this lookup.
            if (isPrimary)
            {
                // The delegate runs on every lookup, and that includes once per related part
                // during a multi-part rebuild. A delegate that returns different values between
                // calls can therefore put parts of the same project under different percents.
                percent = getPrimaryProjectQualifiedPercentFunc();
            }
            else
            {
                percent = getCommonProjectQualifiedPercentFunc();
            }

            // Expected failures are floored from the qualified percent supplied by the caller.
            // Example: amount 60 at 95% gives floor(60 * 5 / 100.0) = 3. The subtraction happens
            // in int before dividing by 100.0, so a percent above 100 gives a negative count. A
            // negative count falls into the smallest-failure branch of each band.
            int unqualifiedAmount = Convert.ToInt32(Math.Floor(amount * (100 - percent) / 100.0));

            // Primary table. Within a band, a higher expected failure count returns a smaller
            // sample. Amounts above 230 all use the final else branch.
            if (isPrimary)
            {
                // Up to 20 items, the sample size depends only on amount. The failure count is not
                // consulted.
                if (amount <= 10)
                {
                    // The first test is amount <= 10, so an amount of 0 or a negative amount also
                    // returns 3. Callers that pass such amounts get a nonzero sample size from
                    // this table.
                    return 3;
                }
                else if (amount <= 15)
                {
                    // Amounts 11 to 15 give 4 in both tables, because the common table has the
                    // same two opening steps.
                    return 4;
                }
                else if (amount <= 20)
                {
                    return 5;
                }
                else if (amount <= 25)
                {
                    // From 21 upward the failure count matters. Example: 24 at 90% gives floor(24
                    // * 10 / 100.0) = floor(2.4) = 2, which returns 6. At 85% it gives floor(3.6)
                    // = 3, which returns 4.
                    if (unqualifiedAmount <= 2)
                    {
                        return 6;
                    }
                    else
                    {
                        return 4;
                    }
                }
                else if (amount <= 30)
                {
                    // Example: 28 at 90% gives floor(2.8) = 2, which returns 7. At 89% it gives
                    // floor(28 * 11 / 100.0) = floor(3.08) = 3, which returns 4.
                    if (unqualifiedAmount <= 2)
                    {
                        return 7;
                    }
                    else
                    {
                        return 4;
                    }
                }
                else if (amount <= 35)
                {
                    if (unqualifiedAmount <= 2)
                    {
                        return 8;
                    }
                    else
                    {
                        return 5;
                    }
                }
                else if (amount <= 40)
                {
                    if (unqualifiedAmount <= 2)
                    {
                        return 9;
                    }
                    else
                    {
                        return 6;
                    }
                }
                else if (amount <= 45)
                {
                    // From 41 to 50 the band has three steps. Example: 42 at 93% gives floor(2.94)
                    // = 2, which returns 10. At 90% it gives floor(4.2) = 4, which falls to the
                    // last branch and returns 5.
                    if (unqualifiedAmount <= 2)
                    {
                        return 10;
                    }
                    else if (unqualifiedAmount <= 3)
                    {
                        return 6;
                    }
                    else
                    {
                        return 5;
                    }
                }
                else if (amount <= 50)
                {
                    if (unqualifiedAmount <= 2)
                    {
                        return 11;
                    }
                    else if (unqualifiedAmount <= 3)
                    {
                        return 7;
                    }
                    else
                    {
                        return 5;
                    }
                }
                else if (amount <= 60)
                {
                    // Continuing the 60-at-95% example, a failure count of 3 returns 9 here. At
                    // 100% the count is 0, which passes the <= 2 test and returns 14.
                    if (unqualifiedAmount <= 2)
                    {
                        return 14;
                    }
                    else if (unqualifiedAmount <= 3)
                    {
                        return 9;
                    }
                    else if (unqualifiedAmount <= 4)
                    {
                        return 6;
                    }
                    else
                    {
                        return 5;
                    }
                }
                else if (amount <= 70)
                {
                    // Example: 65 at 94% gives floor(65 * 6 / 100.0) = floor(3.9) = 3, which
                    // returns 10.
                    if (unqualifiedAmount <= 2)
                    {
                        return 16;
                    }
                    else if (unqualifiedAmount <= 3)
                    {
                        return 10;
                    }
                    else if (unqualifiedAmount <= 4)
                    {
                        return 7;
                    }
                    else
                    {
                        return 6;
                    }
                }
                else if (amount <= 80)
                {
                    // From 71 to 80 the band has five steps. Example: 80 at 94% gives floor(4.8) =
                    // 4, which returns 8.
                    if (unqualifiedAmount <= 2)
                    {
                        return 18;
                    }
                    else if (unqualifiedAmount <= 3)
                    {
                        return 11;
                    }
                    else if (unqualifiedAmount <= 4)
                    {
                        return 8;
                    }
                    else if (unqualifiedAmount <= 5)
                    {
                        return 6;
                    }
                    else
                    {
                        return 5;
                    }
                }
                else if (amount <= 90)
                {
                    if (unqualifiedAmount <= 2)
                    {
                        return 19;
                    }
                    else if (unqualifiedAmount <= 3)
                    {
                        return 13;
                    }
                    else if (unqualifiedAmount <= 4)
                    {
                        return 9;
                    }
                    else if (unqualifiedAmount <= 5)
                    {
                        return 7;
                    }
                    else if (unqualifiedAmount <= 6)
                    {
                        return 6;
                    }
                    else
                    {
                        return 5;
                    }
                }
                else if (amount <= 100)
                {
                    // Example: 100 at 95% gives exactly 5.0, floored to 5, which returns 8. At
                    // 100% the count is 0 and the result is 21.
                    if (unqualifiedAmount <= 2)
                    {
                        return 21;
                    }
                    else if (unqualifiedAmount <= 3)
                    {
                        return 14;
                    }
                    else if (unqualifiedAmount <= 4)
                    {
                        return 10;
                    }
                    else if (unqualifiedAmount <= 5)
                    {
                        return 8;
                    }
                    else if (unqualifiedAmount <= 6)
                    {
                        return 7;
                    }
                    else if (unqualifiedAmount <= 7)
                    {
                        return 6;
                    }
                    else
                    {
                        return 5;
                    }
                }
                else if (amount <= 110)
                {
                    // The 101–110 and 111–120 bands both return 25 for up to two failures. They
                    // differ only at higher failure counts.
                    if (unqualifiedAmount <= 2)
                    {
                        return 25;
                    }
                    else if (unqualifiedAmount <= 3)
                    {
                        return 15;
                    }
                    else if (unqualifiedAmount <= 4)
                    {
                        return 11;
                    }
                    else if (unqualifiedAmount <= 5)
                    {
                        return 9;
                    }
                    else if (unqualifiedAmount <= 6)
                    {
                        return 7;
                    }
                    else if (unqualifiedAmount <= 7)
                    {
                        return 6;
                    }
                    else
                    {
                        return 5;
                    }
                }
                else if (amount <= 120)
                {
                    if (unqualifiedAmount <= 2)
                    {
                        return 25;
                    }
                    else if (unqualifiedAmount <= 3)
                    {
                        return 16;
                    }
                    else if (unqualifiedAmount <= 4)
                    {
                        return 12;
                    }
                    else if (unqualifiedAmount <= 5)
                    {
                        return 10;
                    }
                    else if (unqualifiedAmount <= 6)
                    {
                        return 8;
                    }
                    else if (unqualifiedAmount <= 7)
                    {
                        return 7;
                    }
                    else if (unqualifiedAmount <= 8)
                    {
                        return 6;
                    }
                    else
                    {
                        return 5;
                    }
                }
                else if (amount <= 130)
                {
                    // In this band, failure counts of 8 and 9 both return 6, so the sample size
                    // stops shrinking for one step.
                    if (unqualifiedAmount <= 2)
                    {
                        return 30;
                    }
                    else if (unqualifiedAmount <= 3)
                    {
                        return 18;
                    }
                    else if (unqualifiedAmount <= 4)
                    {
                        return 13;
                    }
                    else if (unqualifiedAmount <= 5)
                    {
                        return 10;
                    }
                    else if (unqualifiedAmount <= 6)
                    {
                        return 8;
                    }
                    else if (unqualifiedAmount <= 7)
                    {
                        return 7;
                    }
                    else if (unqualifiedAmount <= 8)
                    {
                        return 6;
                    }
                    else if (unqualifiedAmount <= 9)
                    {
                        return 6;
                    }
                    else
                    {
                        return 5;
                    }
                }
                else if (amount <= 140)
                {
                    if (unqualifiedAmount <= 2)
                    {
                        return 30;
                    }
                    else if (unqualifiedAmount <= 3)
                    {
                        return 19;
                    }
                    else if (unqualifiedAmount <= 4)
                    {
                        return 14;
                    }
                    else if (unqualifiedAmount <= 5)
                    {
                        return 11;
                    }
                    else if (unqualifiedAmount <= 6)
                    {
                        return 9;
                    }
                    else if (unqualifiedAmount <= 7)
                    {
                        return 8;
                    }
                    else if (unqualifiedAmount <= 8)
                    {
                        return 7;
                    }
                    else if (unqualifiedAmount <= 9)
                    {
                        return 6;
                    }
                    else
                    {
                        return 5;
                    }
                }
                else if (amount <= 150)
                {
                    // From 141 upward the first step widens from two failures to three. Example:
                    // 145 at 98% gives floor(2.9) = 2, which passes <= 3 and returns 21.
                    if (unqualifiedAmount <= 3)
                    {
                        return 21;
                    }
                    else if (unqualifiedAmount <= 4)
                    {
                        return 15;
                    }
                    else if (unqualifiedAmount <= 5)
                    {
                        return 12;
                    }
                    else if (unqualifiedAmount <= 6)
                    {
                        return 10;
                    }
                    else if (unqualifiedAmount <= 7)
                    {
                        return 8;
                    }
                    else if (unqualifiedAmount <= 8)
                    {
                        return 7;
                    }
                    else if (unqualifiedAmount <= 9)
                    {
                        return 6;
                    }
                    else if (unqualifiedAmount <= 10)
                    {
                        return 6;
                    }
                    else
                    {
                        return 5;
                    }
                }
                else if (amount <= 170)
                {
                    // Example: 160 at 95% gives floor(8.0) = 8, which returns 8.
                    if (unqualifiedAmount <= 3)
                    {
                        return 23;
                    }
                    else if (unqualifiedAmount <= 4)
                    {
                        return 17;
                    }
                    else if (unqualifiedAmount <= 5)
                    {
                        return 13;
                    }
                    else if (unqualifiedAmount <= 6)
                    {
                        return 11;
                    }
                    else if (unqualifiedAmount <= 7)
                    {
                        return 9;
                    }
                    else if (unqualifiedAmount <= 8)
                    {
                        return 8;
                    }
                    else if (unqualifiedAmount <= 9)
                    {
                        return 7;
                    }
                    else if (unqualifiedAmount <= 10)
                    {
                        return 7;
                    }
                    else if (unqualifiedAmount <= 11)
                    {
                        return 6;
                    }
                    else if (unqualifiedAmount <= 12)
                    {
                        return 6;
                    }
                    else
                    {
                        return 5;
                    }
                }
                else if (amount <= 190)
                {
                    // Example: 180 at 97% gives floor(5.4) = 5, which returns 15.
                    if (unqualifiedAmount <= 3)
                    {
                        return 25;
                    }
                    else if (unqualifiedAmount <= 4)
                    {
                        return 19;
                    }
                    else if (unqualifiedAmount <= 5)
                    {
                        return 15;
                    }
                    else if (unqualifiedAmount <= 6)
                    {
                        return 12;
                    }
                    else if (unqualifiedAmount <= 7)
                    {
                        return 10;
                    }
                    else if (unqualifiedAmount <= 8)
                    {
                        return 9;
                    }
                    else if (unqualifiedAmount <= 9)
                    {
                        return 8;
                    }
                    else if (unqualifiedAmount <= 10)
                    {
                        return 7;
                    }
                    else if (unqualifiedAmount <= 11)
                    {
                        return 7;
                    }
                    else if (unqualifiedAmount <= 12)
                    {
                        return 6;
                    }
                    else if (unqualifiedAmount <= 13)
                    {
                        return 6;
                    }
                    else
                    {
                        return 5;
                    }
                }
                else if (amount <= 210)
                {
                    // From 191 the first step widens again, to four failures. Example: 200 at 98%
                    // gives floor(4.0) = 4, which returns 20.
                    if (unqualifiedAmount <= 4)
                    {
                        return 20;
                    }
                    else if (unqualifiedAmount <= 5)
                    {
                        return 16;
                    }
                    else if (unqualifiedAmount <= 6)
                    {
                        return 13;
                    }
                    else if (unqualifiedAmount <= 7)
                    {
                        return 12;
                    }
                    else if (unqualifiedAmount <= 8)
                    {
                        return 10;
                    }
                    else if (unqualifiedAmount <= 9)
                    {
                        return 9;
                    }
                    else if (unqualifiedAmount <= 10)
                    {
                        return 8;
                    }
                    else if (unqualifiedAmount <= 11)
                    {
                        return 7;
                    }
                    else if (unqualifiedAmount <= 12)
                    {
                        return 7;
                    }
                    else if (unqualifiedAmount <= 13)
                    {
                        return 6;
                    }
                    else if (unqualifiedAmount <= 14)
                    {
                        return 6;
                    }
                    else
                    {
                        return 5;
                    }
                }
                else if (amount <= 230)
                {
                    // Example: 220 at 95% gives floor(11.0) = 11, which returns 8. Counts of 14
                    // and above all return 6 in this band.
                    if (unqualifiedAmount <= 4)
                    {
                        return 25;
                    }
                    else if (unqualifiedAmount <= 5)
                    {
                        return 18;
                    }
                    else if (unqualifiedAmount <= 6)
                    {
                        return 15;
                    }
                    else if (unqualifiedAmount <= 7)
                    {
                        return 13;
                    }
                    else if (unqualifiedAmount <= 8)
                    {
                        return 11;
                    }
                    else if (unqualifiedAmount <= 9)
                    {
                        return 10;
                    }
                    else if (unqualifiedAmount <= 10)
                    {
                        return 9;
                    }
                    else if (unqualifiedAmount <= 11)
                    {
                        return 8;
                    }
                    else if (unqualifiedAmount <= 12)
                    {
                        return 7;
                    }
                    else if (unqualifiedAmount <= 13)
                    {
                        return 7;
                    }
                    else if (unqualifiedAmount <= 14)
                    {
                        return 6;
                    }
                    else
                    {
                        return 6;
                    }
                }
                else
                {
                    // Every amount above 230 uses this one band, however large it is. Example:
                    // 1000 at 99% gives floor(10.0) = 10, which returns 10. At 90% the count is
                    // 100, so the result is 6.
                    if (unqualifiedAmount <= 5)
                    {
                        return 19;
                    }
                    else if (unqualifiedAmount <= 6)
                    {
                        return 16;
                    }
                    else if (unqualifiedAmount <= 7)
                    {
                        return 14;
                    }
                    else if (unqualifiedAmount <= 8)
                    {
                        return 12;
                    }
                    else if (unqualifiedAmount <= 9)
                    {
                        return 11;
                    }
                    else if (unqualifiedAmount <= 10)
                    {
                        return 10;
                    }
                    else if (unqualifiedAmount <= 11)
                    {
                        return 9;
                    }
                    else if (unqualifiedAmount <= 12)
                    {
                        return 8;
                    }
                    else if (unqualifiedAmount <= 13)
                    {
                        return 7;
                    }
                    else if (unqualifiedAmount <= 14)
                    {
                        return 7;
                    }
                    else
                    {
                        return 6;
                    }
                }
            }
            else
            {
                // Common table. It returns smaller samples than the primary table for the same
                // band, and it never goes below 3.
                if (amount <= 10)
                {
                    // The common table's opening steps match the primary table. Amounts up to 10,
                    // including 0 and negative amounts, return 3.
                    return 3;
                }
                else if (amount <= 15)
                {
                    return 4;
                }
                else if (amount <= 20)
                {
                    // In the common table the failure count matters from 16 upward, earlier than
                    // in the primary table. Example: 18 at 85% gives floor(2.7) = 2, which returns
                    // 5. At 80% it gives floor(3.6) = 3, which returns 3.
                    if (unqualifiedAmount <= 2)
                    {
                        return 5;
                    }
                    else
                    {
                        return 3;
                    }
                }
                else if (amount <= 25)
                {
                    // Example: 24 at 85% gives floor(3.6) = 3, which returns 4. At 80% it gives
                    // floor(4.8) = 4, which falls to the last branch and returns 3.
                    if (unqualifiedAmount <= 2)
                    {
                        return 6;
                    }
                    else if (unqualifiedAmount <= 3)
                    {
                        return 4;
                    }
                    else
                    {
                        return 3;
                    }
                }
                else if (amount <= 30)
                {
                    if (unqualifiedAmount <= 2)
                    {
                        return 7;
                    }
                    else if (unqualifiedAmount <= 3)
                    {
                        return 4;
                    }
                    else if (unqualifiedAmount <= 4)
                    {
                        return 3;
                    }
                    else
                    {
                        return 3;
                    }
                }
                else if (amount <= 35)
                {
                    // Example: 32 at 90% gives floor(3.2) = 3, which returns 6.
                    if (unqualifiedAmount <= 2)
                    {
                        return 8;
                    }
                    else if (unqualifiedAmount <= 3)
                    {
                        return 6;
                    }
                    else if (unqualifiedAmount <= 4)
                    {
                        return 4;
                    }
                    else
                    {
                        return 3;
                    }
                }
                else if (amount <= 40)
                {
                    if (unqualifiedAmount <= 2)
                    {
                        return 9;
                    }
                    else if (unqualifiedAmount <= 3)
                    {
                        return 6;
                    }
                    else if (unqualifiedAmount <= 4)
                    {
                        return 4;
                    }
                    else if (unqualifiedAmount <= 5)
                    {
                        return 3;
                    }
                    else
                    {
                        return 3;
                    }
                }
                else if (amount <= 45)
                {
                    // From 41 the common table's first step widens to three failures. Example: 42
                    // at 95% gives floor(2.1) = 2, which passes <= 3 and returns 6.
                    if (unqualifiedAmount <= 3)
                    {
                        return 6;
                    }
                    else if (unqualifiedAmount <= 4)
                    {
                        return 5;
                    }
                    else if (unqualifiedAmount <= 5)
                    {
                        return 4;
                    }
                    else if (unqualifiedAmount <= 6)
                    {
                        return 3;
                    }
                    else
                    {
                        return 3;
                    }
                }
                else if (amount <= 50)
                {
                    if (unqualifiedAmount <= 3)
                    {
                        return 7;
                    }
                    else if (unqualifiedAmount <= 4)
                    {
                        return 5;
                    }
                    else if (unqualifiedAmount <= 5)
                    {
                        return 4;
                    }
                    else if (unqualifiedAmount <= 6)
                    {
                        return 3;
                    }
                    else
                    {
                        return 3;
                    }
                }
                else if (amount <= 60)
                {
                    // Example: 55 at 90% gives floor(5.5) = 5, which returns 5.
                    if (unqualifiedAmount <= 3)
                    {
                        return 9;
                    }
                    else if (unqualifiedAmount <= 4)
                    {
                        return 6;
                    }
                    else if (unqualifiedAmount <= 5)
                    {
                        return 5;
                    }
                    else if (unqualifiedAmount <= 6)
                    {
                        return 4;
                    }
                    else if (unqualifiedAmount <= 7)
                    {
                        return 4;
                    }
                    else if (unqualifiedAmount <= 8)
                    {
                        return 3;
                    }
                    else
                    {
                        return 3;
                    }
                }
                else if (amount <= 70)
                {
                    // From 61 the first step widens to four failures. Example: 65 at 90% gives
                    // floor(6.5) = 6, which returns 5.
                    if (unqualifiedAmount <= 4)
                    {
                        return 7;
                    }
                    else if (unqualifiedAmount <= 5)
                    {
                        return 6;
                    }
                    else if (unqualifiedAmount <= 6)
                    {
                        return 5;
                    }
                    else if (unqualifiedAmount <= 7)
                    {
                        return 4;
                    }
                    else if (unqualifiedAmount <= 8)
                    {
                        return 4;
                    }
                    else if (unqualifiedAmount <= 9)
                    {
                        return 3;
                    }
                    else if (unqualifiedAmount <= 10)
                    {
                        return 3;
                    }
                    else
                    {
                        return 3;
                    }
                }
                else if (amount <= 80)
                {
                    if (unqualifiedAmount <= 4)
                    {
                        return 8;
                    }
                    else if (unqualifiedAmount <= 5)
                    {
                        return 6;
                    }
                    else if (unqualifiedAmount <= 6)
                    {
                        return 5;
                    }
                    else if (unqualifiedAmount <= 7)
                    {
                        return 5;
                    }
                    else if (unqualifiedAmount <= 8)
                    {
                        return 4;
                    }
                    else if (unqualifiedAmount <= 9)
                    {
                        return 4;
                    }
                    else if (unqualifiedAmount <= 10)
                    {
                        return 3;
                    }
                    else if (unqualifiedAmount <= 11)
                    {
                        return 3;
                    }
                    else
                    {
                        return 3;
                    }
                }
                else if (amount <= 90)
                {
                    // Example: 90 at 95% gives floor(4.5) = 4, which passes the first test (<= 5)
                    // and returns 7.
                    if (unqualifiedAmount <= 5)
                    {
                        return 7;
                    }
                    else if (unqualifiedAmount <= 6)
                    {
                        return 6;
                    }
                    else if (unqualifiedAmount <= 7)
                    {
                        return 5;
                    }
                    else if (unqualifiedAmount <= 8)
                    {
                        return 5;
                    }
                    else if (unqualifiedAmount <= 9)
                    {
                        return 4;
                    }
                    else if (unqualifiedAmount <= 10)
                    {
                        return 4;
                    }
                    else if (unqualifiedAmount <= 11)
                    {
                        return 3;
                    }
                    else if (unqualifiedAmount <= 12)
                    {
                        return 3;
                    }
                    else if (unqualifiedAmount <= 13)
                    {
                        return 3;
                    }
                    else
                    {
                        return 3;
                    }
                }
                else if (amount <= 100)
                {
                    // Example: 100 at 93% gives exactly 7, which returns 6.
                    if (unqualifiedAmount <= 6)
                    {
                        return 7;
                    }
                    else if (unqualifiedAmount <= 7)
                    {
                        return 6;
                    }
                    else if (unqualifiedAmount <= 8)
                    {
                        return 5;
                    }
                    else if (unqualifiedAmount <= 9)
                    {
                        return 4;
                    }
                    else if (unqualifiedAmount <= 10)
                    {
                        return 4;
                    }
                    else if (unqualifiedAmount <= 11)
                    {
                        return 4;
                    }
                    else if (unqualifiedAmount <= 12)
                    {
                        return 3;
                    }
                    else if (unqualifiedAmount <= 13)
                    {
                        return 3;
                    }
                    else if (unqualifiedAmount <= 14)
                    {
                        return 3;
                    }
                    else
                    {
                        return 3;
                    }
                }
                else if (amount <= 110)
                {
                    if (unqualifiedAmount <= 6)
                    {
                        return 7;
                    }
                    else if (unqualifiedAmount <= 7)
                    {
                        return 6;
                    }
                    else if (unqualifiedAmount <= 8)
                    {
                        return 5;
                    }
                    else if (unqualifiedAmount <= 9)
                    {
                        return 5;
                    }
                    else if (unqualifiedAmount <= 10)
                    {
                        return 4;
                    }
                    else if (unqualifiedAmount <= 11)
                    {
                        return 4;
                    }
                    else if (unqualifiedAmount <= 12)
                    {
                        return 4;
                    }
                    else if (unqualifiedAmount <= 13)
                    {
                        return 3;
                    }
                    else if (unqualifiedAmount <= 14)
                    {
                        return 3;
                    }
                    else if (unqualifiedAmount <= 15)
                    {
                        return 3;
                    }
                    else if (unqualifiedAmount <= 16)
                    {
                        return 3;
                    }
                    else
                    {
                        return 3;
                    }
                }
                else if (amount <= 120)
                {
                    if (unqualifiedAmount <= 7)
                    {
                        return 7;
                    }
                    else if (unqualifiedAmount <= 8)
                    {
                        return 6;
                    }
                    else if (unqualifiedAmount <= 9)
                    {
                        return 5;
                    }
                    else if (unqualifiedAmount <= 10)
                    {
                        return 5;
                    }
                    else if (unqualifiedAmount <= 11)
                    {
                        return 4;
                    }
                    else if (unqualifiedAmount <= 12)
                    {
                        return 4;
                    }
                    else if (unqualifiedAmount <= 13)
                    {
                        return 4;
                    }
                    else if (unqualifiedAmount <= 14)
                    {
                        return 3;
                    }
                    else if (unqualifiedAmount <= 15)
                    {
                        return 3;
                    }
                    else if (unqualifiedAmount <= 16)
                    {
                        return 3;
                    }
                    else if (unqualifiedAmount <= 17)
                    {
                        return 3;
                    }
                    else
                    {
                        return 3;
                    }
                }
                else if (amount <= 130)
                {
                    // Example: 125 at 92% gives floor(10.0) = 10, which returns 5.
                    if (unqualifiedAmount <= 7)
                    {
                        return 7;
                    }
                    else if (unqualifiedAmount <= 8)
                    {
                        return 6;
                    }
                    else if (unqualifiedAmount <= 9)
                    {
                        return 6;
                    }
                    else if (unqualifiedAmount <= 10)
                    {
                        return 5;
                    }
                    else if (unqualifiedAmount <= 11)
                    {
                        return 5;
                    }
                    else if (unqualifiedAmount <= 12)
                    {
                        return 4;
                    }
                    else if (unqualifiedAmount <= 13)
                    {
                        return 4;
                    }
                    else if (unqualifiedAmount <= 14)
                    {
                        return 4;
                    }
                    else if (unqualifiedAmount <= 15)
                    {
                        return 3;
                    }
                    else if (unqualifiedAmount <= 16)
                    {
                        return 3;
                    }
                    else if (unqualifiedAmount <= 17)
                    {
                        return 3;
                    }
                    else if (unqualifiedAmount <= 18)
                    {
                        return 3;
                    }
                    else if (unqualifiedAmount <= 19)
                    {
                        return 3;
                    }
                    else
                    {
                        return 3;
                    }
                }
                else if (amount <= 140)
                {
                    if (unqualifiedAmount <= 8)
                    {
                        return 7;
                    }
                    else if (unqualifiedAmount <= 9)
                    {
                        return 6;
                    }
                    else if (unqualifiedAmount <= 10)
                    {
                        return 5;
                    }
                    else if (unqualifiedAmount <= 11)
                    {
                        return 5;
                    }
                    else if (unqualifiedAmount <= 12)
                    {
                        return 5;
                    }
                    else if (unqualifiedAmount <= 13)
                    {
                        return 4;
                    }
                    else if (unqualifiedAmount <= 14)
                    {
                        return 4;
                    }
                    else if (unqualifiedAmount <= 15)
                    {
                        return 4;
                    }
                    else if (unqualifiedAmount <= 16)
                    {
                        return 4;
                    }
                    else if (unqualifiedAmount <= 17)
                    {
                        return 3;
                    }
                    else if (unqualifiedAmount <= 18)
                    {
                        return 3;
                    }
                    else if (unqualifiedAmount <= 19)
                    {
                        return 3;
                    }
                    else if (unqualifiedAmount <= 20)
                    {
                        return 3;
                    }
                    else
                    {
                        return 3;
                    }
                }
                else if (amount <= 150)
                {
                    if (unqualifiedAmount <= 8)
                    {
                        return 7;
                    }
                    else if (unqualifiedAmount <= 9)
                    {
                        return 6;
                    }
                    else if (unqualifiedAmount <= 10)
                    {
                        return 6;
                    }
                    else if (unqualifiedAmount <= 11)
                    {
                        return 5;
                    }
                    else if (unqualifiedAmount <= 12)
                    {
                        return 5;
                    }
                    else if (unqualifiedAmount <= 13)
                    {
                        return 5;
                    }
                    else if (unqualifiedAmount <= 14)
                    {
                        return 4;
                    }
                    else if (unqualifiedAmount <= 15)
                    {
                        return 4;
                    }
                    else if (unqualifiedAmount <= 16)
                    {
                        return 4;
                    }
                    else if (unqualifiedAmount <= 17)
                    {
                        return 4;
                    }
                    else if (unqualifiedAmount <= 18)
                    {
                        return 3;
                    }
                    else if (unqualifiedAmount <= 19)
                    {
                        return 3;
                    }
                    else if (unqualifiedAmount <= 20)
                    {
                        return 3;
                    }
                    else if (unqualifiedAmount <= 21)
                    {
                        return 3;
                    }
                    else if (unqualifiedAmount <= 22)
                    {
                        return 3;
                    }
                    else
                    {
                        return 3;
                    }
                }
                else if (amount <= 170)
                {
                    // Example: 160 at 95% gives 8, which passes <= 9 and returns 7.
                    if (unqualifiedAmount <= 9)
                    {
                        return 7;
                    }
                    else if (unqualifiedAmount <= 10)
                    {
                        return 7;
                    }
                    else if (unqualifiedAmount <= 11)
                    {
                        return 6;
                    }
                    else if (unqualifiedAmount <= 12)
                    {
                        return 6;
                    }
                    else if (unqualifiedAmount <= 13)
                    {
                        return 5;
                    }
                    else if (unqualifiedAmount <= 14)
                    {
                        return 5;
                    }
                    else if (unqualifiedAmount <= 15)
                    {
                        return 5;
                    }
                    else if (unqualifiedAmount <= 16)
                    {
                        return 4;
                    }
                    else if (unqualifiedAmount <= 17)
                    {
                        return 4;
                    }
                    else if (unqualifiedAmount <= 18)
                    {
                        return 4;
                    }
                    else if (unqualifiedAmount <= 19)
                    {
                        return 4;
                    }
                    else if (unqualifiedAmount <= 20)
                    {
                        return 3;
                    }
                    else if (unqualifiedAmount <= 21)
                    {
                        return 3;
                    }
                    else if (unqualifiedAmount <= 22)
                    {
                        return 3;
                    }
                    else if (unqualifiedAmount <= 23)
                    {
                        return 3;
                    }
                    else if (unqualifiedAmount <= 24)
                    {
                        return 3;
                    }
                    else
                    {
                        return 3;
                    }
                }
                else if (amount <= 190)
                {
                    if (unqualifiedAmount <= 10)
                    {
                        return 7;
                    }
                    else if (unqualifiedAmount <= 11)
                    {
                        return 7;
                    }
                    else if (unqualifiedAmount <= 12)
                    {
                        return 6;
                    }
                    else if (unqualifiedAmount <= 13)
                    {
                        return 6;
                    }
                    else if (unqualifiedAmount <= 14)
                    {
                        return 5;
                    }
                    else if (unqualifiedAmount <= 15)
                    {
                        return 5;
                    }
                    else if (unqualifiedAmount <= 16)
                    {
                        return 5;
                    }
                    else if (unqualifiedAmount <= 17)
                    {
                        return 4;
                    }
                    else if (unqualifiedAmount <= 18)
                    {
                        return 4;
                    }
                    else if (unqualifiedAmount <= 19)
                    {
                        return 4;
                    }
                    else if (unqualifiedAmount <= 20)
                    {
                        return 4;
                    }
                    else if (unqualifiedAmount <= 21)
                    {
                        return 4;
                    }
                    else if (unqualifiedAmount <= 22)
                    {
                        return 4;
                    }
                    else if (unqualifiedAmount <= 23)
                    {
                        return 3;
                    }
                    else if (unqualifiedAmount <= 24)
                    {
                        return 3;
                    }
                    else
                    {
                        return 3;
                    }
                }
                else if (amount <= 210)
                {
                    // Example: 200 at 92% gives floor(16.0) = 16, which returns 5.
                    if (unqualifiedAmount <= 11)
                    {
                        return 7;
                    }
                    else if (unqualifiedAmount <= 12)
                    {
                        return 7;
                    }
                    else if (unqualifiedAmount <= 13)
                    {
                        return 6;
                    }
                    else if (unqualifiedAmount <= 14)
                    {
                        return 6;
                    }
                    else if (unqualifiedAmount <= 15)
                    {
                        return 5;
                    }
                    else if (unqualifiedAmount <= 16)
                    {
                        return 5;
                    }
                    else if (unqualifiedAmount <= 17)
                    {
                        return 5;
                    }
                    else if (unqualifiedAmount <= 18)
                    {
                        return 5;
                    }
                    else if (unqualifiedAmount <= 19)
                    {
                        return 4;
                    }
                    else if (unqualifiedAmount <= 20)
                    {
                        return 4;
                    }
                    else if (unqualifiedAmount <= 21)
                    {
                        return 4;
                    }
                    else if (unqualifiedAmount <= 22)
                    {
                        return 4;
                    }
                    else if (unqualifiedAmount <= 23)
                    {
                        return 4;
                    }
                    else if (unqualifiedAmount <= 24)
                    {
                        return 4;
                    }
                    else
                    {
                        return 3;
                    }
                }
                else if (amount <= 230)
                {
                    if (unqualifiedAmount <= 12)
                    {
                        return 7;
                    }
                    else if (unqualifiedAmount <= 13)
                    {
                        return 7;
                    }
                    else if (unqualifiedAmount <= 14)
                    {
                        return 6;
                    }
                    else if (unqualifiedAmount <= 15)
                    {
                        return 6;
                    }
                    else if (unqualifiedAmount <= 16)
                    {
                        return 6;
                    }
                    else if (unqualifiedAmount <= 17)
                    {
                        return 5;
                    }
                    else if (unqualifiedAmount <= 18)
                    {
                        return 5;
                    }
                    else if (unqualifiedAmount <= 19)
                    {
                        return 5;
                    }
                    else if (unqualifiedAmount <= 20)
                    {
                        return 5;
                    }
                    else if (unqualifiedAmount <= 21)
                    {
                        return 4;
                    }
                    else if (unqualifiedAmount <= 22)
                    {
                        return 4;
                    }
                    else if (unqualifiedAmount <= 23)
                    {
                        return 4;
                    }
                    else if (unqualifiedAmount <= 24)
                    {
                        return 4;
                    }
                    else
                    {
                        return 4;
                    }
                }
                else
                {
                    // Above 230 the common table never returns less than 4. Example: 1000 at 98%
                    // gives floor(20.0) = 20, which returns 5.
                    if (unqualifiedAmount <= 13)
                    {
                        return 7;
                    }
                    else if (unqualifiedAmount <= 14)
                    {
                        return 7;
                    }
                    else if (unqualifiedAmount <= 15)
                    {
                        return 6;
                    }
                    else if (unqualifiedAmount <= 16)
                    {
                        return 6;
                    }
                    else if (unqualifiedAmount <= 17)
                    {
                        return 6;
                    }
                    else if (unqualifiedAmount <= 18)
                    {
                        return 5;
                    }
                    else if (unqualifiedAmount <= 19)
                    {
                        return 5;
                    }
                    else if (unqualifiedAmount <= 20)
                    {
                        return 5;
                    }
                    else if (unqualifiedAmount <= 21)
                    {
                        return 5;
                    }
                    else if (unqualifiedAmount <= 22)
                    {
                        return 4;
                    }
                    else if (unqualifiedAmount <= 23)
                    {
                        return 4;
                    }
                    else if (unqualifiedAmount <= 24)
                    {
                        return 4;
                    }
                    else
                    {
                        return 4;
                    }
                }
            }
        }

        /// <summary>
        /// 随机获取不合格数量
        /// </summary>
        /// <returns></returns>
        private static int RandomGetUnqualifiedAmount()
        {
            // Next's upper bound is exclusive, so the draw is 1..100 inclusive. That gives an 80%
            // chance of 0 failures and a 20% chance of 1.
            int probability = RandomUtils.CreateRandom().Next(1, 101);  //返回1到100之间的值

            // Only 0 or 1 can come back from here. Every caller compares this value with "> 1" or
            // "<= 1".
            if (probability <= UnqualifiedZeroPercenty)
            {
                // The random source comes from RandomUtils.CreateRandom on every call. Any seeding
                // rule belongs to that helper.
                return 0;
            }
            else
            {
                // Callers subtract this value from the check count, so a check count of 0 with one
                // failure yields a qualified count of -1.
                return 1;
            }
        }

        /// <summary>
        /// 更新项目总数
        /// </summary>
        internal static void UpdateProjectAmountTotal(bool isPrimary, AxCell cell, JianTF jian)
        {
            // Sums the amount cells of primary or non-primary projects into one shared total cell.
            var projects = jian.Projects.FindAll(m => m.IsPrimary == isPrimary);

            // The total goes to the first project in the group that has a total position. If no
            // project has one, nothing is written.
            NortaNia.Models.CellPosition sumPosition = projects.GetFirstOrDefault(m => m.AmountTotalPosition != null)?.AmountTotalPosition;

            // Without a total cell the method returns before reading any project cell. The total
            // cell then keeps whatever it held.
            if (sumPosition == null)
            {
                return;
            }

            // The sum starts at 0, so a group whose amount cells are all empty, slashed or
            // non-numeric writes "0" into the total.
            int sum = 0;

            foreach (var project in projects)
            {
                if (project.AmountPosition != null)
                {
                    // Project cells are read with GetCellStringInEditing here. The slash and
                    // number checks further down read them with GetCellString instead.
                    string cellContent = cell.GetCellStringInEditing(project.AmountPosition);

                    int temp;

                    // Non-numeric, empty and non-positive cells add nothing. A "/" cell therefore
                    // counts as 0.
                    if (int.TryParse(cellContent, out temp))
                    {
                        // Negative whole numbers such as "-3" parse successfully but are skipped
                        // by this test.
                        if (temp > 0)
                        {
                            sum += temp;
                        }
                    }
                }
            }

            // The total cell is overwritten on every call, so text typed into it is replaced the
            // next time any amount in the group changes.
            cell.SetCellString(sumPosition, sum.ToString());
        }

        /// <summary>
        /// 更新项目检查总数
        /// </summary>
        internal static void UpdateProjectCheckAmountTotal(bool isPrimary, AxCell cell, JianTF jian)
        {
            // Same rule as the amount total, but it sums the check-amount cells into the
            // check-amount total cell.
            var projects = jian.Projects.FindAll(m => m.IsPrimary == isPrimary);

            // The check total looks up its own position, separately from the amount total, so the
            // two totals may sit under different projects of the same group.
            NortaNia.Models.CellPosition sumPosition = projects.GetFirstOrDefault(m => m.CheckAmountTotalPosition != null)?.CheckAmountTotalPosition;

            if (sumPosition == null)
            {
                return;
            }

            int sum = 0;

            foreach (var project in projects)
            {
                if (project.CheckAmountPosition != null)
                {
                    // As with the amount total, the in-editing reader is used for each
                    // check-amount cell.
                    string cellContent = cell.GetCellStringInEditing(project.CheckAmountPosition);

                    int temp;

                    // Only whole numbers count. "12.5" fails int.TryParse and adds nothing.
                    if (int.TryParse(cellContent, out temp))
                    {
                        if (temp > 0)
                        {
                            sum += temp;
                        }
                    }
                }
            }

            // Written even when the sum is 0, replacing any earlier total.
            cell.SetCellString(sumPosition, sum.ToString());
        }

        /// <summary>
        /// 构建项目信息
        /// </summary>
        internal static void BuildProjectData(BuildRange range, AxCell cell, JianTF jian, bool random, string recordFormat, XFunc<int> getPrimaryProjectQualifiedPercentFunc, XFunc<int> getCommonProjectQualifiedPercentFunc, bool skipUnconfiguredProjects = false)
        {
            //获取生产能力，如果是空的，那么什么都不做：

            string capacityCellContent = cell.GetCellStringInEditing(jian.CapacityPosition);

            // An empty capacity leaves every project cell untouched. Cells are not cleared in that
            // case.
            if (capacityCellContent.IsNullOrWhiteSpace())
            {
                return;
            }

            // Each call parses the text afresh, so removing the empty key below changes only this
            // call's copy.
            var anayleResult = AnayleCapacity(capacityCellContent); //对 "1249.09 t/c、35964.15m   "进行分析

            // Null or empty analysis means the capacity could not be read, so nothing is written.
            if (anayleResult == null || anayleResult.Count == 0)
            {
                return;
            }

            // When named parts exist, an unnamed amount is discarded. Projects then match only on
            // named parts. An unnamed key survives only when it is the sole entry.
            if (anayleResult.Count > 1)
            {
                if (anayleResult.ContainsKey(string.Empty))
                {
                    anayleResult.Remove(string.Empty);
                }
            }

            // Stays null for Full and HasContext. The Selected case is the only one that reads it.
            CellArea selectedArea = null;

            // The selection is read only for the Selected range. In the other ranges selectedArea
            // stays null and is never used.
            if (range == BuildRange.Selected)
            {
                selectedArea = cell.GetSelectedArea();
            }

            // A sheet without stored data starts from an empty JianData. It is saved back at the
            // end whatever happens.
            var jianData = JianDataUtils.GetJianData(cell);

            if (jianData == null)
            {
                jianData = new JianData();
            }

            // Created before the loop because every branch below looks up, adds to or removes from
            // this list.
            if (jianData.CheckAmounts == null)
            {
                jianData.CheckAmounts = new List<CheckAmount>();
            }

            // Projects are handled in list order. Each one writes only its own cells, so the order
            // decides only which random draw each project receives.
            foreach (var project in jian.Projects)
            {
                // Reserve projects are never rewritten. When called with skipUnconfiguredProjects,
                // projects with no related parts are skipped too, so their cells keep whatever the
                // user typed.
                if (project.IsReserve || (skipUnconfiguredProjects && (project.RelationParts == null || project.RelationParts.Count == 0)))
                {
                    continue;
                }

                // Starts false. The switch decides its value, and the slash test after the switch
                // may turn it off again for a Full build.
                bool doWork = false;

                switch (range)
                {
                    case BuildRange.Full:
                        {
                            // Full selects every project that survived the reserve and
                            // unconfigured checks above.
                            doWork = true;
                            break;
                        }
                    case BuildRange.HasContext:
                        {
                            // HasContext touches only projects whose amount or check amount
                            // already holds a parseable number.
                            if (CheckPositionIsNumber(cell, project.AmountPosition) || CheckPositionIsNumber(cell, project.CheckAmountPosition))
                            {
                                // The number test reads the committed cell text. An amount cell
                                // holding text that is not a number therefore does not qualify the
                                // project.
                                doWork = true;
                            }
                            else
                            {
                                doWork = false;
                            }

                            break;
                        }
                    case BuildRange.Selected:
                        {
                            // Selected works by the record cell. A project without a record
                            // position is never updated in this mode.
                            if (project.RecordPosition != null)
                            {
                                //只更新当前选中的
                                if (selectedArea.CheckAreaIncludePostion(project.RecordPosition))
                                {
                                    // Inclusion is tested only against the record cell. Selecting
                                    // just a project's amount or result cell does not include that
                                    // project.
                                    doWork = true;
                                }
                                else
                                {
                                    doWork = false;
                                }
                            }
                            else
                            {
                                // Without a record position, Selected mode has no cell to test
                                // against the selection.
                                doWork = false;
                            }

                            break;
                        }
                    default:
                        // Any BuildRange value outside the three defined members throws here.
                        throw new ArgumentOutOfRangeException(nameof(range));
                }


                // Projects marked with "/" are protected only in a Full rebuild. The other ranges
                // already exclude them, because "/" does not parse as a number and is checked
                // against the selection only through the record cell.
                if (range == BuildRange.Full && IsSlashProject(cell, project))
                {
                    doWork = false;
                }

                if (!doWork)
                {
                    continue;
                }

                // All six values are assigned on every branch below. This satisfies definite
                // assignment, because any of them may be written to the sheet at the end of the
                // loop body.
                string recordFormatContent;
                string resultContent;
                string qualifiedAmount;
                string checkAmount;
                string amount;
                string unqualifiedAmunt;

                // This is the single unnamed-amount case. A project matches it only if its related
                // parts contain an empty string.
                if (anayleResult.Count == 1 && anayleResult.ContainsKey(string.Empty))
                {
                    // A null RelationParts list counts as not matching, so such a project is
                    // blanked in the unnamed case.
                    if (project.RelationParts?.Contains(string.Empty) ?? false)
                    {
                        // Fractional capacity is rounded up. Example: 1249.09 becomes 1250.
                        int tAmount = Convert.ToInt32(Math.Ceiling(anayleResult[string.Empty]));

                        //true是随机，如果是false那么就是只构造数据区域的数据
                        if (random)
                        {
                            int tCheckAmount;

                            if (project.IsCheckAll)
                            {
                                // Check-all projects inspect every item. The table lookup is
                                // skipped, and so are both percent delegates.
                                tCheckAmount = tAmount;
                            }
                            else
                            {
                                tCheckAmount = GetCheckAmountByAmount(tAmount, project.IsPrimary, getPrimaryProjectQualifiedPercentFunc, getCommonProjectQualifiedPercentFunc);
                            }

                            // One draw per project, so two projects on the same sheet get
                            // independent results.
                            int tUnqualifiedAmount = RandomGetUnqualifiedAmount();
                            int tqualifiedAmount = tCheckAmount - tUnqualifiedAmount;
                            bool tIsQualified = tUnqualifiedAmount <= 1;

                            // Percent is rounded to two decimals, then multiplied by 100 and
                            // rounded up. Example: 6 of 7 gives 0.857, then 0.86, then 86. It is
                            // recomputed when the clamp below applies.
                            int qualifiedPercent = tCheckAmount == 0 ? 0 : Convert.ToInt32(Math.Ceiling(Math.Round(tqualifiedAmount * 1.0 / tCheckAmount, 2) * 100));

                            // The table can ask for more samples than exist. Example: a primary
                            // amount of 2 gives a table value of 3, which is clamped to 2. An
                            // amount of 0 is left unclamped.
                            if (tAmount > 0 && tCheckAmount > tAmount)
                            {
                                tCheckAmount = tAmount;
                                // The qualified count and percent are recomputed from the clamped
                                // check count, so the record agrees with it. Example: amount 2
                                // with one failure gives 1 of 2, 0.5, and 50%.
                                tqualifiedAmount = tCheckAmount - tUnqualifiedAmount;
                                qualifiedPercent = Convert.ToInt32(Math.Ceiling(Math.Round(tqualifiedAmount * 1.0 / tCheckAmount, 2) * 100));
                            }

                            // The amount cell gets the rounded-up capacity, not the capacity text:
                            // 1249.09 is written as 1250.
                            amount = tAmount.ToString();
                            checkAmount = tCheckAmount.ToString();
                            qualifiedAmount = tCheckAmount.ToString();
                            unqualifiedAmunt = tUnqualifiedAmount.ToString();
                            // Text set on the project's result format takes precedence. The
                            // built-in 合格/不合格 is used only when the format or its text is null.
                            resultContent = !tIsQualified ? project.ResultFormat?.UnqualifiedContent ?? ResultUnqualifiedContent : project.ResultFormat?.QualifiedContent ?? ResultQualifiedContent;

                            // A null recordFormat leaves the record null. Placeholders absent from
                            // the format are simply not replaced.
                            recordFormatContent = recordFormat?.Replace("{总数}", tCheckAmount.ToString())?.Replace("{合格率}", string.Format("{0}%", qualifiedPercent))?.Replace("{不合格数}", tUnqualifiedAmount.ToString())?.Replace("{合格数}", tqualifiedAmount.ToString());
                        }
                        else
                        {
                            // Non-random mode blanks every numeric cell of the project, including
                            // the amount.
                            amount = string.Empty;
                            checkAmount = string.Empty;
                            qualifiedAmount = string.Empty;
                            unqualifiedAmunt = string.Empty;
                            resultContent = string.Empty;
                            // In non-random mode, the placeholders become single spaces. This
                            // keeps the record layout while leaving the numbers blank.
                            recordFormatContent = recordFormat?.Replace("{总数}", " ")?.Replace("{合格率}", " ")?.Replace("{不合格数}", " ")?.Replace("{合格数}", " ");
                        }
                    }
                    else
                    {
                        // A project with no unnamed part has all of its cells blanked.
                        recordFormatContent = string.Empty;
                        resultContent = string.Empty;
                        amount = string.Empty;
                        checkAmount = string.Empty;
                        qualifiedAmount = string.Empty;
                        unqualifiedAmunt = string.Empty;
                    }

                    // No per-part check counts apply in the unnamed case. Any earlier entry for
                    // this project's check cell is removed so it cannot go stale.
                    jianData.CheckAmounts.RemoveAll(m => m.Position?.EqualPosition(project.CheckAmountPosition) ?? false);
                }
                else
                {
                    // Keeps only the named parts this project is related to. The empty key is
                    // excluded even though it can no longer be present at this point.
                    var relationProjects = anayleResult.FindAll(m =>
                    {
                        if (string.IsNullOrEmpty(m.Key))
                        {
                            return false;
                        }

                        // Matching uses exact string equality between a related part name and a
                        // parsed key, so part names that differ in case or spacing do not match.
                        return project.RelationParts?.XAny(m2 => m2 == m.Key) ?? false;
                    });

                    // Amount is the sum of each part rounded up separately. Example: 1.2 + 1.2
                    // gives 2 + 2 = 4, not 3.
                    if (relationProjects?.Count > 0)
                    {
                        //添加测评数量
                        amount = relationProjects.Sum(m => Convert.ToInt32(Math.Ceiling(m.Value))).ToString();

                        if (random)
                        {
                            // Sums the per-part sample sizes into the project's check count.
                            int tAmount = 0;

                            // One CheckAmount entry per check cell, found by its position. It is
                            // reused across rebuilds, so existing part counts are overwritten, not
                            // duplicated.
                            var item = jianData.CheckAmounts.XFind(m => m.Position?.EqualPosition(project.CheckAmountPosition) ?? false);

                            // Entries are matched by the check-amount position, so a project that
                            // moves its check cell to another position gets a fresh entry.
                            if (item == null)
                            {
                                // A new entry joins jianData, which is saved once after the loop.
                                item = new CheckAmount() { Position = project.CheckAmountPosition };
                                jianData.CheckAmounts.Add(item);
                            }

                            if (item.PartAmount == null)
                            {
                                item.PartAmount = new Dictionary<string, int>();
                            }

                            // A sample size is chosen per part and then added up. Example: two
                            // primary parts of 10 each give 3 + 3 = 6, whereas one part of 20
                            // would give 5.
                            foreach (var relationPart in relationProjects)
                            {
                                // Each part's amount is rounded up on its own before the table
                                // lookup. The amount cell sums the parts the same way.
                                string part = relationPart.Key;
                                double pAmount = relationPart.Value;
                                int tAmount2 = Convert.ToInt32(Math.Ceiling(pAmount));
                                int tCheckAmount;

                                if (project.IsCheckAll)
                                {
                                    tCheckAmount = tAmount2;
                                }
                                else
                                {
                                    // Each part is looked up with its own amount, so the primary
                                    // or common table is applied per part.
                                    tCheckAmount = GetCheckAmountByAmount(tAmount2, project.IsPrimary, getPrimaryProjectQualifiedPercentFunc, getCommonProjectQualifiedPercentFunc);
                                }

                                // Only parts in the current capacity are written. Any other keys
                                // already in PartAmount are left as they are.
                                if (item.PartAmount.ContainsKey(part))
                                {
                                    item.PartAmount[part] = tCheckAmount;
                                }
                                else
                                {
                                    item.PartAmount.Add(part, tCheckAmount);
                                }

                                // The sum can be 0 only when every part contributes 0, for example
                                // a check-all project whose parts all round to 0.
                                tAmount += tCheckAmount;
                            }

                            // A single random failure draw covers the whole project, not each
                            // part.
                            int tUnqualifiedAmount = RandomGetUnqualifiedAmount();
                            // The one failure is taken from the summed total. Example: parts
                            // giving 3 + 3 = 6 with one failure leave 5 qualified.
                            int tqualifiedAmount = tAmount - tUnqualifiedAmount;
                            bool tIsQualified = tUnqualifiedAmount <= 1;

                            // Example: a summed check count of 4 with one failure gives 3/4 =
                            // 0.75, so 75%. There is no clamp of the check count to the amount on
                            // this path.
                            int qualifiedPercent = tAmount == 0 ? 0 : Convert.ToInt32(Math.Ceiling(Math.Round(tqualifiedAmount * 1.0 / tAmount, 2) * 100));

                            checkAmount = tAmount.ToString();
                            qualifiedAmount = tAmount.ToString();
                            unqualifiedAmunt = tUnqualifiedAmount.ToString();
                            resultContent = !tIsQualified ? project.ResultFormat?.UnqualifiedContent ?? ResultUnqualifiedContent : project.ResultFormat?.QualifiedContent ?? ResultQualifiedContent;

                            // {总数} receives the summed check count here, not the summed amount
                            // written to the amount cell.
                            recordFormatContent = recordFormat?.Replace("{总数}", tAmount.ToString())?.Replace("{合格率}", string.Format("{0}%", qualifiedPercent))?.Replace("{不合格数}", tUnqualifiedAmount.ToString())?.Replace("{合格数}", tqualifiedAmount.ToString());
                        }
                        else
                        {
                            // The amount cell still receives the summed part amounts in non-random
                            // mode. Only the check-related cells are blanked.
                            checkAmount = string.Empty;
                            qualifiedAmount = string.Empty;
                            unqualifiedAmunt = string.Empty;
                            resultContent = string.Empty;
                            recordFormatContent = recordFormat?.Replace("{总数}", " ")?.Replace("{合格率}", " ")?.Replace("{不合格数}", " ")?.Replace("{合格数}", " ");

                            // Non-random mode writes no check counts, so the stored per-part
                            // counts for this cell are dropped.
                            jianData.CheckAmounts.RemoveAll(m => m.Position?.EqualPosition(project.CheckAmountPosition) ?? false);
                        }
                    }
                    else
                    {
                        // A project with no matching named part is blanked, and its stored part
                        // counts are removed.
                        recordFormatContent = string.Empty;
                        resultContent = string.Empty;
                        amount = string.Empty;
                        checkAmount = string.Empty;
                        qualifiedAmount = string.Empty;
                        unqualifiedAmunt = string.Empty;

                        jianData.CheckAmounts.RemoveAll(m => m.Position?.EqualPosition(project.CheckAmountPosition) ?? false);
                    }
                }

                // Each cell is written only if the project defines that position. The values
                // prepared above are otherwise discarded.
                if (project.AmountPosition != null)
                {
                    // Cells are written in a fixed order: amount, check amount, record, result,
                    // failure count and then the last cell.
                    cell.SetCellString(project.AmountPosition, amount);
                }

                if (project.CheckAmountPosition != null)
                {
                    cell.SetCellString(project.CheckAmountPosition, checkAmount);
                }

                if (project.RecordPosition != null)
                {
                    cell.SetCellString(project.RecordPosition, recordFormatContent);
                }

                if (project.ResultPosition != null)
                {
                    cell.SetCellString(project.ResultPosition, resultContent);
                }

                if (project.UnqualifiedAmountPosition != null)
                {
                    cell.SetCellString(project.UnqualifiedAmountPosition, unqualifiedAmunt);
                }

                if (project.MinCheckAmountPosition != null)
                {
                    cell.SetCellString(project.MinCheckAmountPosition, qualifiedAmount);
                }
            }

            // Saved once after all projects, so a failure partway leaves JianData unsaved while
            // earlier cells are already written.
            JianDataUtils.SaveJianData(cell, jianData);
        }

        /// <summary>
        /// 检查单元格是否有文本内容，如果有返回true，如果没有返回false
        /// </summary>
        private static bool CheckPositionHasContext(AxCell cell, NortaNia.Models.CellPosition position)
        {
            // Any non-whitespace text counts, including "/" and non-numbers. This differs from
            // CheckPositionIsNumber.
            if (position != null)
            {
                // Reads the committed cell string, not the in-editing value that the rebuild and
                // totals use.
                var c = cell.GetCellString(position);

                if (!c.IsNullOrWhiteSpace())
                {
                    return true;
                }
            }

            // A null position, or a cell holding only whitespace, counts as empty.
            return false;
        }

        /// <summary>
        /// 检查单元格是否有文本内容且是数字，如果有返回true，如果没有返回false
        /// </summary>
        private static bool CheckPositionIsNumber(AxCell cell, NortaNia.Models.CellPosition position)
        {
            if (position != null)
            {
                // Uses the committed cell string, not the in-editing one. Text such as "12.5"
                // counts, while "/" does not.
                var content = cell.GetCellString(position);

                if (!content.IsNullOrWhiteSpace())
                {
                    double temp;

                    // The parsed value is discarded, and only whether parsing succeeds matters.
                    // double.TryParse follows the current culture, so thousands separators and
                    // decimals are accepted as that culture allows.
                    return double.TryParse(content, out temp);
                }
            }

            return false;
        }

        /// <summary>
        /// 是否是斜杠项目
        /// </summary>
        private static bool IsSlashProject(AxCell cell, Project project)
        {
            // A project counts as slashed only if at least one of its amount and check-amount
            // cells is "/" and every non-empty one is. Example: "/" and empty gives true, but "/"
            // and "5" gives false.
            if (project == null)
            {
                // A null project is never treated as slashed.
                return false;
            }

            bool result = false;

            // Only the amount and check-amount cells are inspected. The record and result cells,
            // which a slash amount also fills with "/", are not consulted.
            NortaNia.Models.CellPosition[] positions = new NortaNia.Models.CellPosition[] { project.AmountPosition, project.CheckAmountPosition };

            foreach (var position in positions)
            {
                // A missing position is skipped rather than counting against the slash.
                if (position == null)
                {
                    continue;
                }

                // Spaces are cleared first, so " / " still counts as a slash.
                string content = StringUtils.ClearSpaceAndMore(cell.GetCellString(position));

                // An empty cell neither confirms nor rules out the slash.
                if (string.IsNullOrEmpty(content))
                {
                    continue;
                }

                if (content == "/")
                {
                    result = true;
                }
                else
                {
                    // Any text other than "/" ends the check at once, so one numeric cell is
                    // enough to keep the project in a Full rebuild.
                    return false;
                }
            }

            // When both cells are missing or empty, the result stays false and a Full rebuild
            // still processes the project.
            return result;
        }

        /// <summary>
        /// 更改生产能力
        /// </summary>
        private void ChangeCapacity(AxCell cell, JianTF jianTF, bool random, string recordFormat, string originalCapacity, XFunc<int> getPrimaryProjectQualifiedPercentFunc, XFunc<int> getCommonProjectQualifiedPercentFunc)
        {
            //获取生产能力，如果是空的，那么什么都不做：

            string capacityCellContent = cell.GetCellStringInEditing(jianTF.CapacityPosition);

            // This matches the early exit in BuildProjectData. Clearing the capacity cell
            // therefore leaves every project cell, and both totals, as they were.
            if (capacityCellContent.IsNullOrWhiteSpace())
            {
                return;
            }

            // Uses CheckPositionHasContext, so any text, including "/", marks the sheet as already
            // filled. The HasContext rebuild chosen later then requires actual numbers before it
            // touches a project.
            bool hasContext = false;

            // If no project has an amount or check amount yet, the sheet is treated as fresh and
            // rebuilt in full.
            foreach (var project in jianTF.Projects)
            {
                // Stops at the first project with text in its amount or check-amount cell. Later
                // projects are not examined.
                if (CheckPositionHasContext(cell, project.AmountPosition))
                {
                    hasContext = true;
                    break;
                }

                if (CheckPositionHasContext(cell, project.CheckAmountPosition))
                {
                    hasContext = true;
                    break;
                }
            }

            BuildRange range;

            if (hasContext)
            {
                // The capacity is parsed here only to choose the range. BuildProjectData parses it
                // again on its own.
                var anayleResult = AnayleCapacity(capacityCellContent); //对 "1249.09 t/c、35964.15m   "进行分析

                // Named parts are present. A rebuild is Full when the set of parts may have
                // changed, and HasContext when only the values changed.
                if (anayleResult != null && (anayleResult.Count > 1 || (anayleResult.Count == 1 && !anayleResult.ContainsKey(string.Empty))))
                {
                    // With no earlier capacity to compare against, the part set is unknown, so
                    // everything is rebuilt.
                    if (string.IsNullOrEmpty(originalCapacity))
                    {
                        range = BuildRange.Full;
                    }
                    else
                    {
                        // The earlier text is parsed the same way as the current text, so that the
                        // two part sets can be compared.
                        var anayleResult2 = AnayleCapacity(originalCapacity);

                        // A different number of parts means projects may map to different parts,
                        // so a full rebuild is needed.
                        if (anayleResult2 == null || anayleResult2.Count != anayleResult.Count)
                        {
                            // Example: two parts before the edit and three after gives Full. So
                            // does an earlier text that the parser cannot read.
                            range = BuildRange.Full;
                        }
                        else
                        {
                            // HasContext is the provisional choice until the key check below finds
                            // a part name that was not there before.
                            range = BuildRange.HasContext;

                            // Same part count and text that differs, ignoring case. Any new part
                            // name not in the old capacity forces a full rebuild.
                            if (!originalCapacity.Equals(capacityCellContent, StringComparison.OrdinalIgnoreCase))
                            {
                                //获取key的结果，如果有找不到的项目，那么更新全部：
                                foreach (string key in anayleResult.Keys)
                                {
                                    // Keys are compared exactly. A part whose name changes only in
                                    // case counts as new here, but only if the whole text also
                                    // differs in some other way, because the whole-text comparison
                                    // above ignores case.
                                    if (!anayleResult2.ContainsKey(key))
                                    {
                                        range = BuildRange.Full;
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
                else
                {
                    // An unnamed-only capacity updates just the projects that already have
                    // numbers.
                    range = BuildRange.HasContext;
                }
            }
            else
            {
                // No project has amount or check text yet, so every configured project is filled.
                range = BuildRange.Full;
            }

            // Unconfigured projects are skipped so that capacity edits never blank them.
            BuildProjectData(range, cell, jianTF, random, recordFormat, getPrimaryProjectQualifiedPercentFunc, getCommonProjectQualifiedPercentFunc, true);

            // Totals run after the rebuild because they read the freshly written cells. Both
            // groups are updated because a capacity change can affect either.
            UpdateProjectAmountTotal(true, cell, jianTF);

            UpdateProjectAmountTotal(false, cell, jianTF);

            UpdateProjectCheckAmountTotal(true, cell, jianTF);

            UpdateProjectCheckAmountTotal(false, cell, jianTF);
        }

        /// <summary>
        /// 更改数量
        /// </summary>
        private void ChangeAmount(AxCell cell, Project project, bool random, string recordFormat, XFunc<int> getPrimaryProjectQualifiedPercentFunc, XFunc<int> getCommonProjectQualifiedPercentFunc)
        {
            // Reads only the project's amount cell. The capacity and the stored per-part counts in
            // JianData are not consulted or changed.
            string amountContent = cell.GetCellStringInEditing(project.AmountPosition);

            if (amountContent.IsNullOrWhiteSpace())
            {
                return;
            }

            int tAmount;

            // Only whole numbers are accepted. "12.5" or "/" leave the row unchanged.
            if (!int.TryParse(amountContent, out tAmount))
            {
                // Whole numbers only. An amount cell with "12.5" or "/" leaves the check, record,
                // result and failure cells as they were.
                return;
            }

            int tCheckAmount;

            if (project.IsCheckAll)
            {
                tCheckAmount = tAmount;
            }
            else
            {
                // No clamp is applied after this lookup. A primary amount of 2 therefore gives a
                // check count of 3, whereas the unnamed-capacity rebuild would clamp it to 2.
                tCheckAmount = GetCheckAmountByAmount(tAmount, project.IsPrimary, getPrimaryProjectQualifiedPercentFunc, getCommonProjectQualifiedPercentFunc);
            }

            string tCheckAmountString;
            string recordContent;
            string resultContent;
            string tUnqualifiedAmount;

            if (random)
            {
                // The draw is 0 with 80% probability and 1 otherwise.
                int tUnquantifiedAmount = RandomGetUnqualifiedAmount();
                int tQualifiedAmount = tCheckAmount - tUnquantifiedAmount;
                // With failures limited to 0 or 1 here, this is always true.
                bool isQualified = tUnquantifiedAmount <= 1;

                // Example: check count 4 with one failure gives 3/4 = 0.75, so 75. With no failure
                // the ratio is 1 and the percent is 100.
                int qualifiedPercent = tCheckAmount == 0 ? 0 : Convert.ToInt32(Math.Ceiling(Math.Round(tQualifiedAmount * 1.0 / tCheckAmount, 2) * 100));

                // The amount cell and the totals are not written by this method. Only the
                // dependent cells below change.
                tCheckAmountString = tCheckAmount.ToString();
                tUnqualifiedAmount = tUnquantifiedAmount.ToString();
                resultContent = !isQualified ? project.ResultFormat?.UnqualifiedContent ?? ResultUnqualifiedContent : project.ResultFormat?.QualifiedContent ?? ResultQualifiedContent;
                recordContent = recordFormat?.Replace("{总数}", tCheckAmount.ToString())?.Replace("{合格率}", string.Format("{0}%", qualifiedPercent))?.Replace("{不合格数}", tUnquantifiedAmount.ToString())?.Replace("{合格数}", tQualifiedAmount.ToString());
            }
            else
            {
                tCheckAmountString = string.Empty;
                tUnqualifiedAmount = string.Empty;
                resultContent = string.Empty;
                // Unlike the other non-random paths, the total is still written into the record,
                // while the check cell itself is blanked.
                recordContent = recordFormat?.Replace("{总数}", tCheckAmount.ToString())?.Replace("{合格率}", " ")?.Replace("{不合格数}", " ")?.Replace("{合格数}", " ");
            }

            // Each cell is written only if its position exists. A project without a check-amount
            // position still gets its record and result updated.
            if (project.CheckAmountPosition != null)
            {
                cell.SetCellString(project.CheckAmountPosition, tCheckAmountString);
            }

            if (project.RecordPosition != null)
            {
                cell.SetCellString(project.RecordPosition, recordContent);
            }

            if (project.ResultPosition != null)
            {
                cell.SetCellString(project.ResultPosition, resultContent);
            }

            if (project.UnqualifiedAmountPosition != null)
            {
                cell.SetCellString(project.UnqualifiedAmountPosition, tUnqualifiedAmount);
            }
        }

        /// <summary>
        /// 更改检查数量
        /// </summary>
        private void ChangeCheckAmount(AxCell cell, Project project, bool random, string recordFormat)
        {
            // The typed check amount is used as given. It is not compared with the sample table or
            // with the amount.
            string checkAmountContent = cell.GetCellStringInEditing(project.CheckAmountPosition);

            if (checkAmountContent.IsNullOrWhiteSpace())
            {
                return;
            }

            int checkAmount;

            if (!int.TryParse(checkAmountContent, out checkAmount))
            {
                return;
            }

            //获取数量的值：
            string amountContent = cell.GetCellStringInEditing(project.AmountPosition);

            // The amount must also be present and a whole number, otherwise nothing changes even
            // though the check amount is valid.
            if (amountContent.IsNullOrWhiteSpace())
            {
                return;
            }

            int amount;

            if (!int.TryParse(amountContent, out amount))
            {
                return;
            }

            string tUnqualifiedAmountString;
            string recordContent;
            string resultContent;

            if (random)
            {
                // The random draw is applied to the check amount the user typed.
                int tUnquantifiedAmount = RandomGetUnqualifiedAmount();
                int qualifiedAmount = checkAmount - tUnquantifiedAmount;
                bool isQualified = tUnquantifiedAmount <= 1;

                // Example: 4 checked with none failed gives 100%. With one failed it gives 3/4 =
                // 0.75, so 75%.
                int qualifiedPercent = checkAmount == 0 ? 0 : Convert.ToInt32(Math.Ceiling(Math.Round(qualifiedAmount * 1.0 / checkAmount, 2) * 100));

                tUnqualifiedAmountString = tUnquantifiedAmount.ToString();
                resultContent = !isQualified ? project.ResultFormat?.UnqualifiedContent ?? ResultUnqualifiedContent : project.ResultFormat?.QualifiedContent ?? ResultQualifiedContent;
                recordContent = recordFormat?.Replace("{总数}", checkAmount.ToString())?.Replace("{合格率}", string.Format("{0}%", qualifiedPercent))?.Replace("{不合格数}", tUnquantifiedAmount.ToString())?.Replace("{合格数}", qualifiedAmount.ToString());
            }
            else
            {
                tUnqualifiedAmountString = string.Empty;
                resultContent = string.Empty;
                // The typed check amount still fills {总数} in non-random mode. The other
                // placeholders become single spaces.
                recordContent = recordFormat?.Replace("{总数}", checkAmount.ToString())?.Replace("{合格率}", " ")?.Replace("{不合格数}", " ")?.Replace("{合格数}", " ");
            }

            // The check-amount cell itself is never rewritten here, so the user's entry stays as
            // typed.
            if (project.RecordPosition != null)
            {
                cell.SetCellString(project.RecordPosition, recordContent);
            }

            if (project.ResultPosition != null)
            {
                cell.SetCellString(project.ResultPosition, resultContent);
            }

            if (project.UnqualifiedAmountPosition != null)
            {
                cell.SetCellString(project.UnqualifiedAmountPosition, tUnqualifiedAmountString);
            }
        }

        /// <summary>
        /// 更改记录
        /// </summary>
        private void ChangeRecord(AxCell cell, Project project, bool random, string recordFormat)
        {
            // An emptied record cell is left alone, and the result and failure cells keep their
            // values.
            string recordContent = cell.GetCellStringInEditing(project.RecordPosition);

            if (recordContent.IsNullOrWhiteSpace())
            {
                return;
            }

            //验算公式：
            double? total;

            double? qualifiedPercent;

            double? unqualifiedAmount;

            int? qualifiedAmount;

            // The edited record is parsed against the same format used to build it. This method
            // then acts only on the failure count it extracts.
            JianCheckResultUtils.GetNumberFromContent(recordFormat, recordContent, out total, out qualifiedPercent, out unqualifiedAmount, out qualifiedAmount);

            // If the record does not yield a failure count, the result and failure cells are left
            // as they are.
            if (unqualifiedAmount.HasValue)
            {
                // A fractional failure count is rounded up. Example: 1.2 becomes 2, which is a
                // failure.
                int amount = Convert.ToInt32(Math.Ceiling(unqualifiedAmount.Value));

                // More than one failure means unqualified, so 0 or 1 still pass. This matches
                // ChangeUnqualifiedAmount.
                string resultContent = amount > 1 ? project.ResultFormat?.UnqualifiedContent ?? ResultUnqualifiedContent : project.ResultFormat?.QualifiedContent ?? ResultQualifiedContent;

                // The failure cell receives the rounded-up whole number, so a record stating 1.2
                // failures leaves "2" in that cell and an unqualified result.
                cell.SetCellString(project.ResultPosition, resultContent);
                cell.SetCellString(project.UnqualifiedAmountPosition, amount.ToString());
            }
        }

        /// <summary>
        /// 更改不合格数量
        /// </summary>
        private void ChangeUnqualifiedAmount(AxCell cell, Project project)
        {
            // Reads the failure-count cell that was just edited.
            string unqualifiedAmountContent = cell.GetCellStringInEditing(project.UnqualifiedAmountPosition);

            if (unqualifiedAmountContent.IsNullOrWhiteSpace())
            {
                return;
            }

            int unqualifiedAmount;

            // Non-integer text such as "/" or "1.5" leaves the result cell untouched.
            if (!int.TryParse(unqualifiedAmountContent, out unqualifiedAmount))
            {
                return;
            }

            // The same "> 1" threshold as ChangeRecord, so a typed 1 is still qualified.
            string resultContent = unqualifiedAmount > 1 ? project.ResultFormat?.UnqualifiedContent ?? ResultUnqualifiedContent : project.ResultFormat?.QualifiedContent ?? ResultQualifiedContent;

            // Only the result cell changes. The record text is not regenerated from the new count.
            cell.SetCellString(project.ResultPosition, resultContent);
        }

        /// <summary>
        /// 更改数量，如果斜杠返回true，其它值返回false
        /// </summary>
        private bool ChangeAmount(AxCell cell, Project project)
        {
            // A project without an amount cell cannot be slashed, so nothing is written.
            if (project.AmountPosition == null)
            {
                return false;
            }

            string amountContent = cell.GetCellStringInEditing(project.AmountPosition);

            if (amountContent.IsNullOrWhiteSpace())
            {
                return false;
            }

            // A slash amount propagates "/" to the check, failure, result and record cells. The
            // amount and check totals then count it as 0.
            if (amountContent.Trim() == "/")
            {
                // Each dependent cell is set to the bare "/" whatever it held before, including
                // any record text.
                cell.SetCellString(project.CheckAmountPosition, "/");
                cell.SetCellString(project.UnqualifiedAmountPosition, "/");
                cell.SetCellString(project.ResultPosition, "/");
                cell.SetCellString(project.RecordPosition, "/");

                // True reports that the slash was propagated. Handle refreshes the totals in
                // either case.
                return true;
            }

            return false;
        }

        #endregion

        #region 构造方法

        /// <summary>
        /// 构造方法
        /// </summary>
        public JianTFCommandHanlders()
        {
            // The container is taken from the application-wide context at construction time.
            this._container = SyroRex.AppContext.Container;
        }

        #endregion

        /// <summary>
        /// 命令处理
        /// </summary>
        public void Handle(JianTFCellChangeCommand command)
        {
            // Rows not on a JianTF sheet, or sheets without a capacity position or projects, are
            // ignored.
            JianTF jian = command.Cell.GetJian();

            // A null layout ends handling with no cell written.
            if (jian == null)
            {
                return;
            }

            // The capacity comparison below needs this position, so a sheet without one is ignored
            // entirely.
            if (jian.CapacityPosition == null)
            {
                return;
            }

            // With no projects, no cell on the sheet depends on the change.
            if (jian.Projects == null || jian.Projects.Count == 0)
            {
                return;
            }

            // The capacity position is compared first, so if a project cell shares that position,
            // the edit is treated as a capacity edit.
            NortaNia.Models.CellPosition changePosition = command.ChangePosition;

            // A capacity edit rebuilds many rows. Any other edit affects only the first project
            // whose position matches.
            if (jian.CapacityPosition.EqualPosition(changePosition))
            {
                // The command's random flag, record format, earlier capacity text and both percent
                // delegates are passed through unchanged.
                ChangeCapacity(command.Cell, jian, command.BuildRandom, command.CheckRecordFormatContent, command.OriginalCapacity, command.GetPrimaryProjectQualifiedPercentFunc, command.GetCommonProjectQualifiedPercentFunc);
            }
            else
            {
                // Projects are scanned in list order, and the scan stops at the first position
                // match.
                foreach (var project in jian.Projects)
                {
                    if (changePosition.EqualPosition(project.AmountPosition))
                    {
                        // This is the slash-only overload, so typing a number into an amount does
                        // not recalculate that row. It still refreshes both totals for the
                        // project's group.
                        ChangeAmount(command.Cell, project);

                        UpdateProjectAmountTotal(project.IsPrimary, command.Cell, jian);

                        UpdateProjectCheckAmountTotal(project.IsPrimary, command.Cell, jian);
                        // The break means a position shared by several projects is applied only to
                        // the first of them. The checks also run in a fixed order: amount, then
                        // check amount, then record, then failure count.
                        break;
                    }

                    // A check-amount edit recalculates the record, result and failure cells from
                    // the typed value.
                    if (changePosition.EqualPosition(project.CheckAmountPosition))
                    {
                        // Only the check total is refreshed here, because the amount cell is not
                        // changed by this path.
                        ChangeCheckAmount(command.Cell, project, command.BuildRandom, command.CheckRecordFormatContent);

                        UpdateProjectCheckAmountTotal(project.IsPrimary, command.Cell, jian);
                        break;
                    }

                    // A record edit derives only the result and failure cells from the parsed
                    // text.
                    if (changePosition.EqualPosition(project.RecordPosition))
                    {
                        // Record and failure-count edits change no numbers that feed the totals,
                        // so no total is updated.
                        ChangeRecord(command.Cell, project, command.BuildRandom, command.CheckRecordFormatContent);
                        break;
                    }

                    // A failure-count edit rewrites only the result cell.
                    if (changePosition.EqualPosition(project.UnqualifiedAmountPosition))
                    {
                        ChangeUnqualifiedAmount(command.Cell, project);
                        break;
                    }
                }
            }
        }
    }
}

/*
 * Helpers that work on a spreadsheet cell control (AxCell). One path finds a linked material
 * number cell and rewrites its trailing serial, and another sets fonts cell by cell by input type.
 * A third reads the current settings through the command sender, shows the random-sampling dialog,
 * saves the edited values and builds a fill command from them. The last pair reads an inspection
 * date, either from pooled cell content or from an info title. The class keeps no state between
 * calls; settings live behind the command sender.
 */
using AxCELL50LibU;
using NortaNia;
using NortaNia.Model;
using NortaNia.Models;
using BraroRia.Formulas;
using BraroRia.Links;
using SyroRex.Bus;
using WelvoZo.Commands.CenterForms.Cells;
using WelvoZo.Forms.Common;
using GarroRa.Commands.AppSettings;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace GarroRa.Utils
{
    class BizUtils
    {
        #region 云南编号处理

        /// <summary>
        /// Returns the first linked variable whose link note is in the list and whose right-hand
        /// cell reads exactly "资料号". Otherwise it returns null.
        /// </summary>
        private static CellPosition GetYunNanCellPosition(AxCell cell)
        {
            // Notes are compared with List.Contains, so matching is exact and case-sensitive.
            List<string> ynNos = new List<string>()
            {
                "e70109", "e70101", "e70103", "e70104", "e70105", "e70106", "e70111", "e70108",
                "e70113", "e70114", "e70112", "e70110", "e70102", "e70107", "e70701", "e70702",
                "e70703", "e70704", "e70705", "e70706", "e70707", "e70708"
            };
            // When several variables qualify, the first in the order returned here wins.
            List<VarInfo> vars = CellUtils.GetAllVars(cell);
            foreach (VarInfo var in vars)
            {
                // Variable names that give no link position are skipped.
                CellPosition position1 = LinkUtils.GetLinkPositionFromVarName(var.Name);
                if (position1 != null)
                {
                    var model = LinkUtils.GetCellLinkModel(cell, position1);
                    string tabletext = string.Empty;
                    // The label is read from the right-hand neighbour. With no neighbour,
                    // tabletext stays empty and the position cannot match.
                    var nextPos1 = CellUtils.GetNextPosition(cell, position1, CellUtils.NextPositionDirection.Right);
                    if (nextPos1 != null)
                    {
                        tabletext = CellUtils.GetCellString(cell, nextPos1);
                    }
                    // model is used without a null check, so every linked position must have a
                    // link model.
                    if (ynNos.Contains(model.Note) && tabletext == "资料号")
                    {
                        return position1;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Does nothing when no qualifying position exists.
        /// </summary>
        public static void YunnNanMaterialNoProcess(AxCell cell, int sortNo)
        {
            var cellPosition = GetYunNanCellPosition(cell);

            if (cellPosition != null)
            {
                // An empty cell skips the rewrite below and is written back as read.
                var no = CellUtils.GetCellString(cell, cellPosition);
                if (!string.IsNullOrEmpty(no))
                {
                    // Keeps everything up to and including the last '-' and appends sortNo padded
                    // to three digits. For example, "YN-12-007" with 5 gives "YN-12-005". Text
                    // without '-' becomes just "005".
                    no = no.Substring(0, no.LastIndexOf("-") + 1) + sortNo.ToString("D3");
                }
                // "D3" pads to at least three digits without truncating. For example, 1234 gives
                // "1234", and -5 gives "-005".
                CellUtils.SetCellString(cell, cellPosition, no);
            }
        }
        #endregion

        #region 字体
        public static void UpdateCellFont(AxCell cell, string tableFont, string userFont)
        {
            // Every position returned here is visited, and each cell's input type is looked up
            // separately.
            List<CellPosition> poses = CellUtils.GetCellPositions(cell);
            foreach (var pos in poses)
            {
                // Attachment cells get the table font and all other cells the user font. An empty
                // font name leaves those cells unchanged.
                InputType inputType = CellUtils.GetInputType(cell, pos.Sheet, pos.Col, pos.Row);
                if (inputType == InputType.Attachment)
                {
                    if (!string.IsNullOrEmpty(tableFont))
                    {
                        CellUtils.SetFontFamily(cell, pos.Sheet, pos.Col, pos.Row, tableFont);
                    }
                }
                else
                {
                    if (!string.IsNullOrEmpty(userFont))
                    {
                        CellUtils.SetFontFamily(cell, pos.Sheet, pos.Col, pos.Row, userFont);
                    }
                }
            }
        }
        #endregion
        #region 随机抛样
        public static RandomFailNumberIconType GetRandomFailNumberIcon(int failNumberIcon)
        {
            // Values 0 and 4 both map to ShanJiaoXing. Any value outside 0 to 4 throws.
            switch (failNumberIcon)
            {
                case 0:
                    return RandomFailNumberIconType.ShanJiaoXing;
                case 1:
                    return RandomFailNumberIconType.YuanXing;
                case 2:
                    return RandomFailNumberIconType.FangXing;
                case 3:
                    return RandomFailNumberIconType.Kongbai;
                case 4:
                    return RandomFailNumberIconType.ShanJiaoXing;
            }
            throw new ArgumentOutOfRangeException("randomFailNumberIcon");
        }

        /// <summary>
        /// 示例数：按软件设置打开示例数设定，确定后保存设置，返回按所选范围填写示例数的命令；取消时返回 null
        /// </summary>
        public static BuildRandomCommand ShowRandomDialog(Form owner, ICommandSender commandSender)
        {
            // The settings are read once. The Jian… format values passed to the command later come
            // from this snapshot, because the dialog never edits them.
            var setting = commandSender.SendAndGetResult(new GetSettingsCommand(), m => m.ReturnSetting);
            // The using block disposes the dialog after its Result has been copied out.
            using (var dialog = new RandomDialog(new RandomDialog.DataModel
            {
                RandomDecimalDigits = setting.RandomDecimalDigits,
                RandomLess2DecimalDigits = setting.RandomLess2DecimalDigits,
                AverageDecimalDigits = setting.AverageDecimalDigits,
                RandomPassPercentStart = setting.RandomPassPercentStart,
                RandomPassPercentEnd = setting.RandomPassPercentEnd,
                PassRateDecimalDigits = setting.AveragePassRateDecimalDigits,
                TFPrimaryProjectRandomQualifiedPercentStart = setting.TFPrimaryProjectRandomQualifiedPercentStart,
                TFPrimaryProjectRandomQualifiedPercentEnd = setting.TFPrimaryProjectRandomQualifiedPercentEnd,
                TFCommonProjectRandomQualifiedPercentStart = setting.TFCommonProjectRandomQualifiedPercentStart,
                TFCommonProjectRandomQualifiedPercentEnd = setting.TFCommonProjectRandomQualifiedPercentEnd,
                DecimalPoint = setting.PassRateDecimalPoint,
                FailNumberIcon = setting.FailNumberIcon,
                NoPassMultiple = setting.NoPassMultiple,
            }))
            {
                dialog.StartPosition = FormStartPosition.CenterScreen;
                // Any result other than OK returns null, and the settings are left unchanged.
                if (dialog.ShowDialog(owner) != DialogResult.OK)
                {
                    return null;
                }
                var data = dialog.Result;
                // Settings are saved before the command is built. A FailNumberIcon outside 0 to 4
                // therefore reaches storage and then throws in GetRandomFailNumberIcon.
                commandSender.Send(new SaveSettingsCommand
                {
                    RandomDecimalDigits = data.RandomDecimalDigits,
                    RandomLess2DecimalDigits = data.RandomLess2DecimalDigits,
                    AverageDecimalDigits = data.AverageDecimalDigits,
                    RandomPassPercentStart = data.RandomPassPercentStart,
                    RandomPassPercentEnd = data.RandomPassPercentEnd,
                    AveragePassRateDecimalDigits = data.PassRateDecimalDigits,
                    TFPrimaryProjectRandomQualifiedPercentStart = data.TFPrimaryProjectRandomQualifiedPercentStart,
                    TFPrimaryProjectRandomQualifiedPercentEnd = data.TFPrimaryProjectRandomQualifiedPercentEnd,
                    TFCommonProjectRandomQualifiedPercentStart = data.TFCommonProjectRandomQualifiedPercentStart,
                    TFCommonProjectRandomQualifiedPercentEnd = data.TFCommonProjectRandomQualifiedPercentEnd,
                    PassRateDecimalPoint = data.DecimalPoint,
                    FailNumberIcon = data.FailNumberIcon,
                    NoPassMultiple = data.NoPassMultiple,
                });
                // The fill range is taken only from the dialog and is not part of the saved
                // settings.
                return new BuildRandomCommand(data.RandomFillingRange, data.RandomDecimalDigits, data.RandomLess2DecimalDigits,
                    data.RandomPassPercentStart, data.RandomPassPercentEnd, data.PassRateDecimalDigits, null, setting.JianTFCheckRecordFormat,
                    data.TFPrimaryProjectRandomQualifiedPercentStart, data.TFPrimaryProjectRandomQualifiedPercentEnd,
                    data.TFCommonProjectRandomQualifiedPercentStart, data.TFCommonProjectRandomQualifiedPercentEnd,
                    null, null,
                    setting.JianPrimaryProjectCheckRecordFormatAll, setting.JianGeneralProjectCheckRecordFormatAll,
                    setting.JianPrimaryProjectCheckResultFormatAll, setting.JianGeneralProjectCheckResultFormatAll,
                    setting.JianPrimaryProjectCheckRecordFormat, setting.JianGeneralProjectCheckRecordFormat,
                    setting.JianPrimaryProjectCheckResultFormat, setting.JianGeneralProjectCheckResultFormat,
                    setting.JianPrimaryProjectUnCheckResult, setting.JianGeneralProjectUnCheckResult,
                    GetRandomFailNumberIcon(data.FailNumberIcon), data.NoPassMultiple);
            }
        }

        #endregion
        #region 报验日期

        /// <summary>
        /// 报验单内容中的报验日期，以 Ticks 文字返回；内容中没有报验日期时为空字符串
        /// </summary>
        public static string GetBaoyanCellDate(long infoId, byte[] baoYanCellContent)
        {
            // The pooled cell is returned in the finally block, even when reading the date throws.
            var cell = CellUtils.GetCellFromPool(baoYanCellContent);
            try
            {
                var date = LinkUtils.GetBaoYanDate(cell);
                // The tick count is written as digits, and a caller can rebuild the DateTime from
                // it with new DateTime(ticks).
                return date == null ? string.Empty : $"{date.Value.Ticks}";
            }
            finally
            {
                cell.ReleaseCellToPool();
            }
        }

        /// <summary>
        /// 从报验单文件名（信息项标题）中读出的日期，如 “基础报验2023-05-08”、“2023年5月8日”、“20230508”；没有时为null
        /// </summary>
        public static DateTime? GetDateFromBaoyanFileName(AxCell cell, GarroRa.Models.InfoModel info)
        {
            // Group 1 is the year. The separated form fills groups 2 and 3 with one or two digits
            // each. The compact form fills groups 4 and 5 with exactly two digits each. A null
            // info or title becomes an empty string, which never matches.
            var match = Regex.Match(info?.Title ?? string.Empty, @"(\d{4})(?:[-./年](\d{1,2})[-./月](\d{1,2})日?|(\d{2})(\d{2}))");
            while (match.Success)
            {
                var year = int.Parse(match.Groups[1].Value);
                // For example, "2023年5月8日" gives groups 2023, 5 and 8, and "20230508" gives 2023
                // with groups 4 and 5 as "05" and "08".
                var month = int.Parse(match.Groups[2].Success ? match.Groups[2].Value : match.Groups[4].Value);
                var day = int.Parse(match.Groups[3].Success ? match.Groups[3].Value : match.Groups[5].Value);
                // Checks run left to right, so DaysInMonth is only reached with a year of at least
                // 1 and a month from 1 to 12. A candidate such as "20231399" is rejected here
                // instead of throwing.
                if (year >= 1 && month >= 1 && month <= 12 && day >= 1 && day <= DateTime.DaysInMonth(year, month))
                {
                    return new DateTime(year, month, day);
                }
                // A rejected candidate moves the scan to the next match after it, so a later valid
                // date in the title can still be returned.
                match = match.NextMatch();
            }
            return null;
        }

        #endregion
    }
}

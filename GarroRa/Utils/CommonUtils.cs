/*
 * Gathers static helpers that report facts about the host machine and fill a spreadsheet cell with
 * a date. The OS checks and version strings are read from Environment on every access. The CPU and
 * disk serial numbers are fetched once through ComputerUtils and cached in static fields, and they
 * become an empty string when the lookup returns null or throws. ShowDateSet opens a date dialog
 * near the mouse pointer, keeps it inside the primary screen's working area, and writes the chosen
 * date into the given cell.
 */
using NortaNia;
using NortaNia.Models;
using SyroRex;
using SyroRex.Bus;
using SyroRex.Delegates;
using SyroRex.Extensions;
using SyroRex.Utils;
using SyroRex.WinForm;
using SyroRex.WinForm.Dialogs;
using GarroRa.Models;
using NYCCPApp.Properties;
using System;
using System.Collections.Concurrent;
using System.Windows.Forms;

namespace GarroRa.Utils
{
    /// <summary>
    /// 常用的通用方法类。
    /// </summary>
    internal class CommonUtils
    {
        //是否为Windows xp系统。
        public static bool IsXp
        {
            get
            {
                // Windows XP reports NT version 5.1, so both the major and the minor part must
                // match.
                return Environment.OSVersion.Platform == PlatformID.Win32NT
                       && Environment.OSVersion.Version.Major == 5
                       && Environment.OSVersion.Version.Minor == 1;
            }
        }

        // CPU序列号.
        private static string _cpuNumber;
        public static string CpuNumber
        {
            get
            {
                // A null field means the value has not been fetched yet; an empty string from a
                // failed lookup is cached as well, so the lookup is not retried.
                if (_cpuNumber == null)
                {
                    try
                    {
                        _cpuNumber = ComputerUtils.GetFirstCpuNumber() ?? string.Empty;
                    }
                    catch
                    {
                        _cpuNumber = string.Empty;
                    }
                }
                return _cpuNumber;
            }
        }

        //磁盘序列号.
        private static string _diskVolumeSerialNumber;
        public static string DiskVolumeSerialNumber
        {
            get
            {
                // Uses the same fetch-once caching as CpuNumber, so a failed disk lookup also
                // stays an empty string.
                if (_diskVolumeSerialNumber == null)
                {
                    try
                    {
                        _diskVolumeSerialNumber = ComputerUtils.GetFirstDiskNumber() ?? string.Empty;
                    }
                    catch
                    {
                        _diskVolumeSerialNumber = string.Empty;
                    }
                }
                return _diskVolumeSerialNumber;
            }
        }

        //操作系统代码.
        public static string OsCode
        {
            get
            {
                return Environment.OSVersion.ToString();
            }
        }

        //.net framework 版本号.
        public static string NETVersion
        {
            get
            {
                return Environment.Version?.ToString();
            }
        }

        // 设置日期.
        public static void ShowDateSet(AxCELL50LibU.AxCell cell, CellPosition position)
        {
            using (DateSelectDialog frm = new DateSelectDialog())
            {
                var point = Control.MousePosition;

                frm.StartPosition = FormStartPosition.Manual;
                // Places the dialog 50 pixels up and left of the pointer, so the pointer lands
                // inside it.
                int left = point.X - 50;
                int top = point.Y - 50;

                //窗口可放置的最大上边距和左边距.
                int tounongFormMaxTop = Screen.PrimaryScreen.WorkingArea.Height - frm.Height;
                int formMaxLeft = Screen.PrimaryScreen.WorkingArea.Width - frm.Width;
                // The upper bound is applied before the lower bound, so a dialog larger than the
                // screen ends up at 0; for example, a width of 1280 and a dialog width of 300 give
                // a maximum of 980, and a pointer at X=1250 gives 1200, which is capped to 980.
                left = NumberUtils.IfGtBecome(left, formMaxLeft, formMaxLeft);
                top = NumberUtils.IfGtBecome(top, tounongFormMaxTop, tounongFormMaxTop);
                left = NumberUtils.IfLtBecome(left, 0, 0);
                top = NumberUtils.IfLtBecome(top, 0, 0);

                frm.Left = left;
                frm.Top = top;

                // Only OK writes to the cell; cancelling leaves the cell unchanged.
                if (frm.ShowDialog() == DialogResult.OK)
                {
                    // An empty or null date is replaced by a blank year-month-day template rather
                    // than left empty.
                    CellUtils.SetCellString(cell, position, StringUtils.IfNullOrEmptyThenBecome(frm.ReturnDateString, "  年  月  日"));
                    cell.SaveEdit();
                }
            }
        }
    }
}

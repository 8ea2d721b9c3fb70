/*
 * Nested helper types of WbsForm: a settings adapter and several classes of string constants.
 * WbsUnitProjectSettingAccess keeps no state of its own beyond four delegates, so reading and
 * saving settings runs entirely through whatever code the form passes in. The constant classes
 * gather fixed keys in one place, and FolderUnitLinks reuses some GongLuLinks values so that the
 * paired keys always stay equal.
 */
using SyroRex;
using SyroRex.Bus;
using SyroRex.Delegates;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows.Forms;
using GarroRa.Commands2.Commons;
using System.Web;
using NPOI.SS.Formula.Functions;
using System.Data.OleDb;
using GarroRa.Events;
using GarroRa.Utils;
using GarroRa.Events2.InfoDatas;

namespace GarroRa.FormWbs1
{
    public partial class WbsForm : Form, 
        ICommandHandler<RefreshCommand>, 
        ICommandHandler<SearchCommand>, 
        ICommandHandler<PrintCommand>, 
        ICommandHandler<GetQrCodeContentCommand>, 
        ICommandHandler<ShowWbstwoSelectorCommand>, 
        ICommandHandler<ShowWbsthreeSelectorCommand>, 
        ICommandHandler<ExportSummaryCommand>,
        ICommandHandler<ExportCommand>,
        ICommandHandler<OpenUnitProjectInfoCommand>,
        IEventHandler<UpdateInfoStateEvent>
    {
        /// <summary>
        /// Each interface member passes its arguments straight to the matching delegate and returns
        /// that delegate's result unchanged. Missing keys, nulls and exceptions are therefore
        /// handled by the supplied delegates, not here.
        /// </summary>
        class WbsUnitProjectSettingAccess : IUnitProjectSettingAccess
        {
            XFunc<string, string> _getItemFunc;
            XAction<string, string> _saveItemFunc;
            XFunc<Dictionary<string, string>> _getItemsFunc;
            Action<Dictionary<string, string>> _saveItemsFunc;

            /// <summary>
            /// No delegate is checked for null when it is stored. A null one fails only later, when
            /// the member that uses it is called.
            /// </summary>
            public WbsUnitProjectSettingAccess(
                XFunc<string, string> getItemFunc,
                XAction<string, string> saveItemFunc,
                XFunc<Dictionary<string, string>> getItemsFunc,
                Action<Dictionary<string, string>> saveItemsFunc)
            {
                _getItemFunc = getItemFunc;
                _saveItemFunc = saveItemFunc;
                _getItemsFunc = getItemsFunc;
                _saveItemsFunc = saveItemsFunc;
            }

            public string GetItem(string key)
            {
                return _getItemFunc(key);
            }

            public Dictionary<string, string> GetItems()
            {
                return _getItemsFunc();
            }

            public void SaveItem(string key, string value)
            {
                _saveItemFunc(key, value);
            }

            public void SaveItems(Dictionary<string, string> items)
            {
                _saveItemsFunc(items);
            }
        }

        /// <summary>
        /// String ids grouped as compile-time constants, so every use shares one spelling.
        /// </summary>
        class CenterInfoIds
        {
            public const String Table = "table";

            public const String BaoYan = "baoYan";

            public const String Page = "page";

            public const String Detail = "detail";

            public const String ResultAttachment = "resultAttachment";
        }

        /// <summary>
        /// Image key names, kept as constants so each lookup uses the same text.
        /// </summary>
        class NodeImages
        {
            public const String Folder = "Folder";

            public const String UnitProject = "UnitProject";

            public const String Process = "Process";

            public const String Part = "Part";

            public const String Shi = "Shi";
        }

        /// <summary>
        /// Link codes are kept as opaque strings; FolderUnitLinks refers to some of them.
        /// </summary>
        class GongLuLinks
        {
            public const String ConstructDate = "e50701";

            public const String CheckDate = "e50702";

            public const String PilePart = "e50801";

            public const String Pile = "e50802";
        }

        class FolderUnitLinks
        {
            public const String UnitName = "b1117";

            public const String DivisionName = "b1118";

            public const String SubItemName = "b1119";

            /// <summary>
            /// EngineeringPart takes Pile's value and EngineeringPart1 takes PilePart's value, not
            /// the other way round. Changing either GongLuLinks value changes these too.
            /// </summary>
            public const String EngineeringPart = GongLuLinks.Pile;

            public const String EngineeringPart1 = GongLuLinks.PilePart;

            public const String Prefix = "b1120";

            /// <summary>
            /// Aliases GongLuLinks.CheckDate, so both names always resolve to the same code.
            /// </summary>
            public const String CheckDate = GongLuLinks.CheckDate;
        }
    }
}

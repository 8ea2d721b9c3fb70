/*
 * Looks up UniteMbNode titles and writes them into every cell position that LinkUtils reports for
 * the "e506" link key. Both overloads that take a command sender turn their input into a title
 * list through a private GetMbTableNames helper. They then pass that list to the overload that
 * writes the cells. Each lookup is a synchronous command, and inputs whose lookup returns null are
 * dropped, so the title list can be shorter than the input.
 */
using AxCELL50LibU;
using NortaNia;
using NortaNia.Models;
using SyroRex.Bus;
using SyroRex.Delegates;
using BraroRia.Links;
using GarroRa.Commands.UnitProjects;
using GarroRa.Commands2.Mbs;
using GarroRa.Models;
using System.Collections.Generic;

namespace GarroRa.Utils
{
    internal class GongLuUtils
    {
        /// <summary>
        /// Each id costs two commands: one fetches the InfoModel, and its MbNodeId and OfficialMb
        /// then fetch the node. An id with no info or no node adds nothing.
        /// </summary>
        private static List<string> GetMbTableNames(ICommandSender commandSender, List<long> infoIds)
        {
            List<string> titles = new List<string>();
            foreach (var infoId in infoIds) {
                var info = commandSender.SendAndGetResult<InfoModel, GetInfoModelCommand>(new GetInfoModelCommand { InfoId = infoId }, m => m.ReturnInfo);
                if(info is null) {
                    continue;
                }
                var ufModel = commandSender.SendAndGetResult<UniteMbNodeModel, GetUniteMbNodeCommand>(new GetUniteMbNodeCommand { MbNodeId = info.MbNodeId, OfficialMb = info.OfficialMb }, m => m.ReturnInfo);
                if(ufModel != null) {
                    titles.Add(ufModel.Title);
                }
            }
            return titles;
        }

        /// <summary>
        /// The items already carry MbNodeId and OfficialMb, so only one command is sent per item,
        /// unlike the id overload.
        /// </summary>
        private static List<string> GetMbTableNames(ICommandSender commandSender, List<TablePackageItemModel> tablePackageItems)
        {
            List<string> titles = new List<string>();
            foreach (var item in tablePackageItems) {
                var ufModel = commandSender.SendAndGetResult<UniteMbNodeModel, GetUniteMbNodeCommand>(new GetUniteMbNodeCommand { MbNodeId = item.MbNodeId, OfficialMb = item.OfficialMb }, m => m.ReturnInfo);
                if (ufModel != null) {
                    titles.Add(ufModel.Title);
                }
            }
            return titles;
        }

        public static void FillJianYanPiFuFuJian(AxCell cell, List<string> tableTitles)
        {
            // A null list makes the null-conditional Count > 0 false, so null and empty lists both
            // leave the cell untouched.
            if(!(tableTitles?.Count > 0)) {
                return;
            }


            var position = LinkUtils.GetLinkPositions(cell, "e506");

            if (!(position?.Count > 0)) {
                return;
            }
            // Every position gets the same text; for example, titles "A" and "B" become "A", a
            // newline, then "B".
            string str = string.Join(System.Environment.NewLine, tableTitles.ToArray());
            foreach (var item in position) {
                CellUtils.SetCellString(cell, item, str);
                }
        }

        public static void FillJianYanPiFuFuJian(ICommandSender commandSender, AxCell cell, List<TablePackageItemModel> tablePackageItems)
        {
            var titles = GetMbTableNames(commandSender, tablePackageItems);
            FillJianYanPiFuFuJian(cell, titles);
        }

        public static void FillJianYanPiFuFuJian(ICommandSender commandSender, AxCell cell, List<long> infoIds)
        {
            var titles = GetMbTableNames(commandSender, infoIds);
            FillJianYanPiFuFuJian(cell, titles);
        }
    }
}

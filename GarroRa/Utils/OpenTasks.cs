/*
 * Fetches package sets with GetProjectMatchOfficialTbPackageSetsCommand and rebuilds each set's
 * flat node list into a tree of PackageModel with TurnPackages. It then sends one
 * BatchAddTablePackageCommand per set that yields any packages. A progress message is reported
 * before the fetch and before each set.
 */
using SyroRex.Bus;
using SyroRex.Delegates;
using SyroRex.Extensions;
using GarroRa.Commands.Apis.Common;
using GarroRa.Commands.Apis.TablePackages;
using GarroRa.Models;
using System;
using System.Collections.Generic;
using static GarroRa.Commands.Apis.Common.GetProjectMatchOfficialTbPackageSetsCommand;
using static GarroRa.Commands.Apis.TablePackages.BatchAddTablePackageCommand;

namespace GarroRa.Utils
{
    class OpenTasks
    {
        public const string AddDefaultPackages = "AddDefaultPackages";
        /// <summary>
        /// Collects the nodes whose ParentId equals parentId, starting from null for the roots, and
        /// recurses with each node's own Id to fill its ChildPackages. Each level scans the whole
        /// list again. Returns null rather than an empty list when nothing matches, so leaves end
        /// with ChildPackages null. Example: A(Id 1, ParentId null) and B(Id 2, ParentId 1) give
        /// [A], where A.ChildPackages is [B] and B.ChildPackages is null.
        /// </summary>
        static List<PackageModel> TurnPackages(List<OfficialTbPackageNodeModel> list, long? parentId = null)
        {
            var lis = list.XFindAll(m => m.ParentId == parentId);
            if (lis?.Count > 0)
            {
                var z = new List<PackageModel>();
                foreach (var item in lis)
                {
                    var childPs = TurnPackages(list, item.Id);
                    var p = new PackageModel
                    {
                        TBTablePackageId = item.Id,
                        Name = item.Name,
                        Descript = item.Descript,
                        Items = item.Items?.Mapping(m => new ItemModel
                        {
                            OfficialMb = true,
                            MbFolderName = m.MbFolderName,
                            MbNodeId = m.NodeId
                        }),
                        ChildPackages = childPs
                    };
                    z.Add(p);
                }
                return z;
            }
            else
            {
                return null;
            }
        }

        public static void ExecuteAddDefaultPackages(Action<string> progressReport, XFunc<bool> checkCancel,
            System.Windows.Forms.Form loadingForm, ICommandSender commandSender)
        {

            progressReport($"初始工序数据{Environment.NewLine}获取工序数据");
            // A null or empty ReturnList ends the task here, and no batch command is sent.
            var sets = commandSender.SendAndGetResult(new GetProjectMatchOfficialTbPackageSetsCommand(),
                m => m.ReturnList);

            if (sets?.Count > 0)
            {
                for (var y = 0; y < sets.Count; y++)
                {
                    var set = sets[y];
                    // y is zero-based, so the message counts from 1: the third of five sets shows
                    // 3/5.
                    progressReport($"初始工序数据{Environment.NewLine}正在复制第{y + 1}/{sets.Count}个工序包");
                    var ps = TurnPackages(set.Nodes);
                    if (ps?.Count > 0)
                    {
                        commandSender.Send(new BatchAddTablePackageCommand { Packages = ps });
                    }
                }
            }
        }
    }
}

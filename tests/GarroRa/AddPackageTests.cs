using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using GarroRa.Commands.UnitProjects;
using GarroRa.Commands2.InfoDatas;
using GarroRa.Commands2.Mbs;
using GarroRa.Events.Mbs;
using GarroRa.Events.Packages;
using GarroRa.Forms;
using GarroRa.Models;
using SyroRex.Bus;
using SyroRex.WinForm.Forms;
using Xunit;

namespace NYCCPApp.Tests.GarroRa
{
    /// <summary>
    /// Process mode (job 23): tables of a table package made in the open unit project, the program joined by
    /// its own start against the stand-in server. Needs a display: run under xvfb-run.
    /// </summary>
    [Collection("AppContext")]
    public class AddPackageTests : IDisposable
    {
        private readonly StandInServer _server = new StandInServer();

        public void Dispose() => _server.Dispose();

        [Fact]
        public void ShowAddPackage_MakesAPackageWithItsTablesPerPart()
        {
            var mainForm = _server.SetupProgram(out var openData);
            mainForm.Show();
            var bus = SyroRex.AppContext.Container.GetObject<ICommandSender>();
            // the package form's process tree loaded down to its templates, as before a user picks a process (a load still
            // running would open its modal progress inside the one below)
            var packageForm = AllControls(mainForm).OfType<PackageForm>().Single();
            var tree = AllControls(packageForm).OfType<TreeView>().Single(m => m.Name == "PackageTreeView");
            var until = DateTime.Now.AddSeconds(30);
            while (!(mainForm.Text.Contains("1#楼") && Nodes(tree.Nodes).Any(m => m.Tag is UniteMbNodeModel)) && DateTime.Now < until)
            {
                Application.DoEvents();
            }
            var unitProjectId = openData.DefaultUnitProject.Id;

            // "填写成功!" is a modal message box: closed as soon as it shows
            var closer = new Timer { Interval = 50 };
            closer.Tick += (s, e) =>
            {
                foreach (var box in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm" && f.Visible).ToList())
                {
                    box.DialogResult = DialogResult.OK;
                }
            };
            closer.Start();
            // package 3 "钢筋工程" of set 1 holds template 7 in folder "钢筋"
            bus.Send(new ShowAddPackageCommand
            {
                TablePackageId = 3,
                TablePackageSetId = 1,
                Parts = new List<string> { "一层", "二层" },
                Items = new List<ShowAddPackageCommand.PackageItemModel> { new ShowAddPackageCommand.PackageItemModel { OfficialMb = true, MbNodeId = 7, MbFolderName = "钢筋" } },
            });
            closer.Stop();
            mainForm.Hide();
            mainForm.Dispose();

            // read back from the server
            var packages = bus.SendAndGetResult(new GetOrLoadPackagesCommand { UnitProjectId = unitProjectId, MustRefresh = true }, m => m.ReturnPackages)
                .FindAll(m => m.TablePackageId == 3);
            var infos = bus.SendAndGetResult(new GetOrLoadInfosCommand { UnitProjectId = unitProjectId, MustRefresh = true }, m => m.ReturnInfos)
                .FindAll(m => m.MbNodeId == 7 && m.FolderId != null);
            Assert.Equal(new[] { "一层", "二层" }, packages.Select(m => m.Name));
            Assert.Equal(new[] { "一层", "二层" }, infos.Select(m => m.Title));
            Assert.Equal(new[] { infos[0].Id, infos[1].Id }, packages.Select(m => m.Items.Single().InfoId));
        }

        /// <summary>新建工序表格 in process mode, a template picked before: the process tree stays shown, the template tree hidden.</summary>
        [Fact]
        public void ShowAddPackage_InProcessMode_KeepsTheProcessTreeShown()
        {
            var mainForm = _server.SetupProgram(out _);
            mainForm.Show();
            var bus = SyroRex.AppContext.Container.GetObject<ICommandSender>();
            var form = AllControls(mainForm).OfType<UnitProjectForm>().Single();
            void Loaded()
            {
                var until = DateTime.Now.AddSeconds(30);
                while (!(mainForm.Text.Contains("1#楼") && !AllControls(mainForm).OfType<LoadingTaskForm>().Any()) && DateTime.Now < until)
                {
                    Application.DoEvents();
                }
            }
            Loaded();
            SyroRex.AppContext.Container.GetObject<IEventPublisher>().Publish(new ChangeMbNodeEvent
            {
                Node = bus.SendAndGetResult(new GetUniteMbNodeCommand { MbNodeId = 2, OfficialMb = true }, m => m.ReturnInfo)
            });
            Loaded();
            bus.Send(new TurnViewModeCommand { Mode = TurnViewModeCommand.ViewMode.Package });
            var closer = new Timer { Interval = 50 };
            closer.Tick += (s, e) => Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm" && f.Visible).ToList().ForEach(f => f.DialogResult = DialogResult.OK);
            closer.Start();
            bus.Send(new ShowAddPackageCommand
            {
                TablePackageId = 3,
                TablePackageSetId = 1,
                Parts = new List<string> { "一层" },
                Items = new List<ShowAddPackageCommand.PackageItemModel> { new ShowAddPackageCommand.PackageItemModel { OfficialMb = true, MbNodeId = 7, MbFolderName = "钢筋" } },
            });
            closer.Stop();
            Loaded();

            Assert.True(AllControls(form).Single(m => m.Name == "PackageTreeView").Visible);
            Assert.False(AllControls(form).Single(m => m.Name == "InfoTreeView").Visible);
            mainForm.Hide();
            mainForm.Dispose();
        }

        /// <summary>A page's 工序建表 (addTablePkg) for a process whose upload still runs is turned away: adding stays enabled.</summary>
        [Fact]
        public void AddPackageWebSocket_WhileTheSameProcessUploads_LeavesAddingEnabled()
        {
            var mainForm = _server.SetupProgram(out var openData);
            mainForm.Show();
            var bus = SyroRex.AppContext.Container.GetObject<ICommandSender>();
            var form = AllControls(mainForm).OfType<UnitProjectForm>().Single();
            var packageForm = AllControls(mainForm).OfType<PackageForm>().Single();
            var until = DateTime.Now.AddSeconds(30);
            while (!(mainForm.Text.Contains("1#楼") && !AllControls(mainForm).OfType<LoadingTaskForm>().Any()) && DateTime.Now < until)
            {
                Application.DoEvents();
            }
            // package 3 "钢筋工程" of set 1, named by pages with its template package id, has an upload running
            bus.SendAndGetResult(new global::GarroRa.Commands2.TablePackageDatas.GetOrLoadSetPackagesCommand { SetId = 1 }, m => m.ReturnList).Single(m => m.Id == 3).TbTablePackageId = 30;
            var adding = (System.Collections.IDictionary)typeof(UnitProjectForm).GetField("_addingTasks", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(form);
            adding.Add(3L, new AddingModel("Folder"));
            Exception thrown = null;
            System.Threading.ThreadExceptionEventHandler caught = (s, e) => thrown = e.Exception;
            Application.ThreadException += caught;
            try
            {
                typeof(UnitProjectForm).GetMethod("addPackageWebSocket", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                    .Invoke(form, new object[] { 30L, openData.DefaultUnitProject.Id, new List<string> { "一层" }, null });
                Application.DoEvents();
            }
            finally
            {
                Application.ThreadException -= caught;
                adding.Remove(3L);
            }
            var enabled = AllControls(packageForm).Single(m => m.Name == "PackageSplitContainer").Enabled;
            mainForm.Hide();
            mainForm.Dispose();

            Assert.Null(thrown);
            Assert.True(enabled);
        }

        /// <summary>汇总 on a group in process mode makes a new group (FastAddPackage), as does a page's addTablePkg with no parts:
        /// after a group is deleted, its number is not given again.</summary>
        [Fact]
        public void FastAddPackage_AfterAGroupIsDeleted_NumbersTheNewGroupPastTheOthers()
        {
            var mainForm = _server.SetupProgram(out var openData);
            mainForm.Show();
            var bus = SyroRex.AppContext.Container.GetObject<ICommandSender>();
            var form = AllControls(mainForm).OfType<UnitProjectForm>().Single();
            var until = DateTime.Now.AddSeconds(30);
            while (!(mainForm.Text.Contains("1#楼") && !AllControls(mainForm).OfType<LoadingTaskForm>().Any()) && DateTime.Now < until)
            {
                Application.DoEvents();
            }
            var unitProjectId = openData.DefaultUnitProject.Id;
            // the process tree's click on package 3 "钢筋工程" of set 1, named by pages with its template package id
            var package = bus.SendAndGetResult(new global::GarroRa.Commands2.TablePackageDatas.GetOrLoadSetPackagesCommand { SetId = 1 }, m => m.ReturnList).Single(m => m.Id == 3);
            package.TbTablePackageId = 30;
            SyroRex.AppContext.Container.GetObject<IEventPublisher>().Publish(new ChangePackageNodeEvent { Package = package });
            var adding = (System.Collections.IDictionary)typeof(UnitProjectForm).GetField("_addingTasks", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(form);
            Func<List<InfoPackageModel>> groups = () => bus.SendAndGetResult(new GetOrLoadPackagesCommand { UnitProjectId = unitProjectId }, m => m.ReturnPackages).FindAll(m => m.TablePackageId == 3);
            Action<Action> add = start =>
            {
                var count = groups().Count;
                start();
                var end = DateTime.Now.AddSeconds(30);
                while ((adding.Count > 0 || groups().Count == count) && DateTime.Now < end)
                {
                    Application.DoEvents();
                }
            };
            Action fastAdd = () => bus.Send(new FastAddPackageCommand());
            add(fastAdd);
            add(fastAdd);
            bus.Send(new DeletePackageCommand { UnitProjectId = unitProjectId, PackageId = groups().Single(m => m.Name == "001").Id });
            add(fastAdd);
            add(() => typeof(UnitProjectForm).GetMethod("addPackageWebSocket", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                .Invoke(form, new object[] { 30L, unitProjectId, null, null }));
            mainForm.Hide();
            mainForm.Dispose();

            Assert.Equal(new[] { "002", "003", "004" }, groups().Select(m => m.Name));
        }

        private static IEnumerable<TreeNode> Nodes(TreeNodeCollection nodes)
        {
            return nodes.Cast<TreeNode>().SelectMany(m => new[] { m }.Concat(Nodes(m.Nodes)));
        }

        private static IEnumerable<Control> AllControls(Control parent)
        {
            return parent.Controls.Cast<Control>().SelectMany(m => new[] { m }.Concat(AllControls(m)));
        }
    }
}

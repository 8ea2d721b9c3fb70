using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using GarroRa.Commands.Mbs;
using GarroRa.Commands2.Projects;
using GarroRa.Commands2.Stations;
using GarroRa.Events2.Commons;
using GarroRa.Forms;
using GarroRa.Forms2.Common;
using GarroRa.Handlers;
using GarroRa.Handlers.Apis;
using GarroRa.Handlers2;
using GarroRa.Models;
using BraroRia.Models;
using Newtonsoft.Json;
using SyroRex.Bus.Impls;
using SyroRex.Ioc;
using SyroRex.WebViews;
using WelvoZo.Forms.Centers;
using Xunit;

namespace NYCCPApp.Tests.GarroRa
{
    /// <summary>
    /// The main window and its left-hand forms over the handlers as the start joins them, against an
    /// HttpListener that answers the project API by route. Needs a display: run under xvfb-run.
    /// </summary>
    [Collection("AppContext")]
    public class MainFormTests : IDisposable
    {
        private const string Token = "tk-main";
        private readonly HttpListener _listener = new HttpListener();
        private readonly string _root;
        private readonly InProcessBus _bus = GarroRaStart.NewBus();
        private readonly Dictionary<string, string> _routes = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        private readonly List<string> _tokens = new List<string>();
        private Action _cleanup = () => { };

        public MainFormTests()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            var port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            _root = $"http://127.0.0.1:{port}/";
            _listener.Prefixes.Add(_root);
            _listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();

            var apiUrl = _root + "api/project/1/";
            _bus.Register(new ProjectHandlers());
            _bus.Register(new IdentityHandlers());
            _bus.Register(new ApiHandlers(apiUrl, Token, 1));
            _bus.Register(new TablePackageApiHandlers(apiUrl, Token, 1));
            _bus.Register(new TablePackageDataHandlers());
            _bus.Register(new MbHandlers());
            _bus.Register(new SelfMbHandlers());
            _bus.Send(new SetProjectCommand { ProjectId = 1, ProjectName = "示例工程", UnitProjects = new List<UnitProjectModel>() });
            _bus.Send(new SaveStationStateCommand { IsTrialPackage = true });

            _routes["api/project/1/selfmb/GetNodes"] = "[]";
            // one set whose top packages hang under the set id, with one sub-package
            _routes["api/project/1/tablePackage/GetSets"] = JsonConvert.SerializeObject(new[]
            {
                new { Id = 1, Name = "主体工序", SortNo = 1, DataVersion = 2, PackageDataFileUrl = _root + "files/set1.json" }
            });
            _routes["files/set1.json"] = JsonConvert.SerializeObject(new
            {
                DataVersion = 2,
                Packages = new[]
                {
                    new { Id = 10, SetId = 1, ParentId = (long?)1, Name = "钢筋工程", SortNo = 1 },
                    new { Id = 11, SetId = 1, ParentId = (long?)10, Name = "钢筋原材料", SortNo = 1 },
                }
            });
        }

        public void Dispose()
        {
            _listener.Close();
            _cleanup();
        }

        /// <summary>Answers each request from _routes (JSON, 200) or with 500 and a message.</summary>
        private void Serve()
        {
            while (_listener.IsListening)
            {
                HttpListenerContext ctx;
                try
                {
                    ctx = _listener.GetContext();
                }
                catch (Exception)
                {
                    return;
                }
                string reply;
                lock (_routes)
                {
                    _tokens.Add(ctx.Request.Headers["Token"]);
                    _routes.TryGetValue(ctx.Request.Url.AbsolutePath.TrimStart('/'), out reply);
                }
                var bytes = Encoding.UTF8.GetBytes(reply ?? "{\"Message\":\"服务器错误\"}");
                ctx.Response.StatusCode = reply == null ? 500 : 200;
                ctx.Response.ContentType = "application/json; charset=utf-8";
                ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
                ctx.Response.Close();
            }
        }

        private static void WaitUntil(Func<bool> done)
        {
            var end = DateTime.Now.AddSeconds(20);
            while (!done() && DateTime.Now < end)
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
        }

        /// <summary>The control of that name on the form itself, not on a form embedded in it.</summary>
        private static T Find<T>(Form form, string name) where T : Control
        {
            return (T)form.Controls.Find(name, true).Single(c => c.FindForm() == form);
        }

        [Fact]
        public void PackageForm_LoadsSetsAndPackagesThroughTheHandlers()
        {
            using (var form = new PackageForm(1, true, false, false, null))
            {
                _bus.Register(form);
                form.Show();
                var tree = Find<TreeView>(form, "PackageTreeView");
                WaitUntil(() => tree.Visible);

                var set = Assert.Single(tree.Nodes.Cast<TreeNode>());
                Assert.Equal("主体工序", set.Text);
                var package = Assert.Single(set.Nodes.Cast<TreeNode>());
                Assert.Equal("钢筋工程", package.Text);
                Assert.Equal("钢筋原材料", Assert.Single(package.Nodes.Cast<TreeNode>()).Text);
                lock (_routes)
                {
                    Assert.Contains(Token, _tokens);
                }
            }
        }

        [Fact]
        public void PackageForm_ServerError_HidesTreeAndOffersReload()
        {
            _routes.Remove("api/project/1/tablePackage/GetSets");
            using (var form = new PackageForm(1, true, false, false, null))
            {
                _bus.Register(form);
                form.Show();
                var reload = Find<LinkLabel>(form, "LoadLinkLabel");
                WaitUntil(() => reload.Visible);

                Assert.True(reload.Visible);
                Assert.False(Find<TreeView>(form, "PackageTreeView").Visible);
                Assert.True(Find<ToolStrip>(form, "PackageTool").Enabled);
            }
        }

        [Fact]
        public void MainForm_Shown_EmbedsSubFormsAndBuildsRightTabsAndServerToolbar()
        {
            _routes["api/project/1/mb/getProjectMbs"] = JsonConvert.SerializeObject(new[]
            {
                new { MbId = 1, Name = "房建通用表格", Province = 0, Profession = 1, SortNo = 1, MbVersion = Environment.TickCount & 0xffff, MbDataUrl = _root + "files/mb1.json" }
            });
            _routes["files/mb1.json"] = JsonConvert.SerializeObject(new
            {
                Nodes = new[] { new { Id = 2, MbId = 1, ParentNodeId = (long?)null, NodeType = 1, Title = "图纸会审记录", SortNo = 1 } }
            });
            _routes["api/project/1/BaoYanDan/GetBaoYanDanList"] = "[]";
            var container = (IContainer)SyroRex.AppContext.Container;
            container.RegisterSignleton<IWebViewFactory, IEWebViewFactory>(new IEWebViewFactory());
            _bus.Register(new PageUrlHandlers(1, _root + "page"));
            _bus.Register(new AppSettingHandlers(new Dictionary<string, string>()));
            _bus.Register(new BaoYanDanHandlers());
            // the window icon is read from beside the program (here the test host); made for this test when missing
            var iconPath = global::GarroRa.Utils.PathUtils.GetIconFilePath();
            if (!File.Exists(iconPath))
            {
                using (var stream = File.Create(iconPath))
                {
                    SystemIcons.Application.Save(stream);
                }
                _cleanup = () => File.Delete(iconPath);
            }
            var showed = new EventLog<MainFormShowedEvent>();
            _bus.Register(showed);
            var registered = new List<object>();

            // as the start creates them
            var center = new CenterForm(true, container, () => new List<LinkNodeModel>(), code => code);
            _bus.Register(center);
            // the template form opens its centre page before MainForm embeds the centre form, so the
            // centre form needs its window already
            var centerHandle = center.Handle;
            var mbForm = new MbForm(false, false, null);
            _bus.Register(mbForm);
            var packageForm = new PackageForm(1, false, false, false, null);
            _bus.Register(packageForm);
            var unitProjectForm = new Form();
            var tool = new ToolModel
            {
                Menus = new List<ToolMenuModel>
                {
                    new ToolMenuModel { Key = "print", Name = "打印", Command = new ClientCommand { CommandCode = "Print" } },
                    new ToolMenuModel { IsSeparator = true },
                    new ToolMenuModel { Key = "submitings", Name = "异常文件", Command = new ClientCommand { CommandCode = "ShowSubmitings" } },
                }
            };
            var rightTabs = new List<RightTabModel>
            {
                new RightTabModel { TabType = RightTabType.Example, Key = "Example", Name = "示例" },
                new RightTabModel { TabType = RightTabType.Page, Key = "Specification", Name = "规范", Url = _root + "page/1/spec" },
            };
            using (var main = new MainForm("工程资料", mbForm, packageForm, unitProjectForm, center, tool, "示例工程", "试用用户",
                false, null, rightTabs, null, null, o => { registered.Add(o); _bus.Register(o); }, false))
            {
                _bus.Register(main);
                main.Show();
                var mbTree = Find<TreeView>(mbForm, "MbTreeView");
                WaitUntil(() => showed.Received.Count == 1 && mbTree.Nodes.Count > 0 && mbTree.Nodes[0].Nodes.Count > 0 && Find<ToolStrip>(mbForm, "TopTool").Enabled);

                Assert.Equal("MbTabPage", mbForm.Parent.Name);
                Assert.Equal("PackageTabPage", packageForm.Parent.Name);
                Assert.Equal("UnitProjectTabPage", unitProjectForm.Parent.Name);
                Assert.Same(Find<SyroRex.WinForm.UserControls.SplitContainer>(main, "MainSplitContainer2").Panel1, center.Parent);
                Assert.Contains("示例工程", main.Text);
                Assert.Contains("(试用)", main.Text);

                // right tabs from the project's configuration; the example form joins the bus
                var tab2 = Find<TabControl>(main, "Tab2");
                Assert.Equal(new[] { "示例", "规范" }, tab2.TabPages.Cast<TabPage>().Select(p => p.Text));
                Assert.IsType<LiForm>(Assert.Single(registered));
                Assert.IsType<TabPageForm>(tab2.TabPages[1].Controls[0]);

                // a page's calls reach the main window through the common script object
                var page = new global::GarroRa.Utils.CommonWebBrowserScriptObject(_bus, _bus, main);
                page.ShowRightTab("Specification");
                Assert.Same(tab2.TabPages[1], tab2.SelectedTab);
                Assert.Contains("\"unitProject\":null", page.GetCurrentShowInfo());

                // the toolbar is the server's, items named by their keys
                var items = Find<ToolStrip>(main, "TopTool").Items.Cast<ToolStripItem>().ToList();
                Assert.Equal(new[] { "print", null, "submitings" }, items.Select(i => i is ToolStripSeparator ? null : i.Name));
                _bus.Publish(new UpdateSubmitingPendingAmountEvent { PendingAmount = 3 });
                Assert.Equal("异常文件(3)", items[2].Text);

                // the template tree: the official root holds the project's template and its node
                var mbNode = mbTree.Nodes[0].Nodes.Cast<TreeNode>().SelectMany(n => n.Nodes.Cast<TreeNode>()).Single();
                Assert.Equal("房建通用表格", mbNode.Text);
                var tableNode = Assert.Single(mbNode.Nodes.Cast<TreeNode>());
                Assert.Equal("图纸会审记录", tableNode.Text);

                // search and locate, as the search dialog asks the template form
                var found = new List<MbNodeModel>();
                _bus.Send(new SearchMbCommand { Keywords = "会审", ReceiveSearchedMbCallback = found.Add, ReceiveSearchedSelMbCallback = n => { }, CheckContinueFunc = () => true });
                Assert.Equal(2, Assert.Single(found).Id);
                var located = false;
                _bus.Send(new LocateMbNodeCommand { NodeId = 2, SuccessAction = () => located = true });
                Assert.True(located);
                Assert.Same(tableNode, ((SyroRex.WinForm.UserControls.MyTreeView)mbTree).CurrentNode);
            }
        }
    }
}

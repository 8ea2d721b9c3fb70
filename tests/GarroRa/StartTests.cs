using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Windows.Forms;
using GarroRa.Commands.Apis.Mb;
using SyroRex.Bus;
using SyroRex.WebViews;
using Xunit;

namespace NYCCPApp.Tests.GarroRa
{
    /// <summary>
    /// NYCCPApp.Program's setup (not the message loop) against the stand-in project API server. Needs a display:
    /// run under xvfb-run.
    /// </summary>
    [Collection("AppContext")]
    public class StartTests : IDisposable
    {
        private readonly StandInServer _server = new StandInServer();

        public void Dispose() => _server.Dispose();

        [Fact]
        public void Setup_SignsInAndJoinsFormsAndHandlersToTheServer()
        {
            var mainForm = _server.SetupProgram(out var openData);
            Assert.Equal("示例工程", openData.ProjectName);

            // A command sent through the container's sender reaches the project API with the session token.
            var bus = SyroRex.AppContext.Container.GetObject<ICommandSender>();
            var mbs = bus.SendAndGetResult(new GetProjectMbsCommand(), m => m.ReturnMbs);
            Assert.Equal("房建通用表格", mbs.Single().Name);

            // Shown, the main form embeds the unit-project form, which opens the default unit project from the
            // server and tells the main form; the template tree loads, and every loading overlay goes once its
            // work is done (also while a modal loading dialog has the main form disabled).
            mainForm.Show();
            var until = DateTime.Now.AddSeconds(30);
            while (!(mainForm.Text.Contains("1#楼") && MbTreeNode(mainForm) != null && !Loading(mainForm).Any()) && DateTime.Now < until)
            {
                Application.DoEvents();
            }
            var mbNode = MbTreeNode(mainForm);
            var loading = Loading(mainForm).Select(m => m.Text).ToList();
            mainForm.Hide();
            mainForm.Dispose();
            Assert.StartsWith("示例工程-1#楼-工程资料", mainForm.Text);
            Assert.Equal("房建通用表格", mbNode?.Text);
            Assert.Empty(loading);
        }

        private static TreeNode MbTreeNode(Form mainForm) => All(mainForm).OfType<TreeView>().FirstOrDefault(m => m.Name == "MbTreeView")?.Nodes.Find("mb_1", true).FirstOrDefault();

        private static IEnumerable<Control> All(Control parent) => parent.Controls.Cast<Control>().SelectMany(m => new[] { m }.Concat(All(m)));

        private static IEnumerable<Form> Loading(Control parent) => All(parent).OfType<SyroRex.WinForm.Forms.LoadingTaskForm>();
    }
}

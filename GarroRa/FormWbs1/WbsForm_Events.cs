/*
 * Part of the WBS form that handles common commands and info-state update events, opens a report
 * viewer for the info item selected in the tree, and disposes the form's designer components.
 */
using System.Windows.Forms;
using GarroRa.Models;
using Newtonsoft.Json;
using SyroRex.Bus;
using GarroRa.Events2.InfoDatas;
using SyroRex.Extensions;
using System;

namespace GarroRa.FormWbs1
{
    public partial class WbsForm : Form, //命令处理
        ICommandHandler<Commands2.Commons.RefreshCommand>,
        ICommandHandler<Commands2.Commons.SearchCommand>,
        ICommandHandler<Commands2.Commons.PrintCommand>,
        ICommandHandler<Commands2.Commons.GetQrCodeContentCommand>,
        ICommandHandler<Commands2.Commons.ShowWbstwoSelectorCommand>,
        ICommandHandler<Commands2.Commons.ShowWbsthreeSelectorCommand>,
        ICommandHandler<Commands2.Commons.ExportSummaryCommand>,
        ICommandHandler<Commands2.Commons.ExportCommand>,
        ICommandHandler<Commands2.Commons.OpenUnitProjectInfoCommand>
        , IEventHandler<UpdateInfoStateEvent>
    {
        private void ToolGetResultView_Click(object sender, EventArgs e)
        {
            var toNode = this.WbsTreeView.CurrentNode;

            // Nothing opens unless the selected node's tag is an InfoModel.
            if (toNode == null) { return; }
            if (!(toNode.Tag is InfoModel)) { return; }

            this.Invoke(() =>
            {
                // The viewer takes the form's project id and the item's Id and MbNodeId;
                // Show(this) makes it a modeless window owned by this form, which closes along
                // with it.
                var item = toNode.Tag as InfoModel;
                //显示一个浏览多个压缩包中的报告单的窗口
                var view = new Common.BaoGaoDanViewForm(_projectId, item.Id, item.MbNodeId);
                view.StartPosition = FormStartPosition.CenterScreen;
                view.Show(this);
            });


        }

        protected override void Dispose(bool disposing)
        {
            // Designer components are released only on an explicit Dispose, before the base form
            // cleans up.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}

/*
 * Opens a measured-project dialog for the info node the user right-clicks in the WBS tree, and
 * provides a static helper that escapes a string for JSON. The click handler reads the selected
 * node's tag, and only InfoModel tags with a nonzero MbNodeId go on to open the dialog.
 */
using SyroRex.Bus;
using SyroRex.Bus.Impls;
using GarroRa.Commands2.Commons;
using GarroRa.FormWbs1.Common;
using GarroRa.Models;
using System;
using System.Windows.Forms;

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
        ICommandHandler<GarroRa.Commands2.Commons.OpenUnitProjectInfoCommand>,
        IEventHandler<GarroRa.Events2.InfoDatas.UpdateInfoStateEvent>
    {
        /// <summary>
        /// 在节点上右击查看实测项目
        /// </summary>
        private void ToolGetPdView_Click(object sender, EventArgs e)
        {
            // With no selected node there is no tag to inspect, so the click does nothing.
            if (WbsTreeView.CurrentNode == null)
                return;
            if (WbsTreeView.CurrentNode.Tag is InfoModel)
            {
                InfoModel model = (InfoModel)WbsTreeView.CurrentNode.Tag;
                // A zero MbNodeId ends the handler without opening anything.
                if (model.MbNodeId == 0)
                {
                    return;
                }
                try
                {
                    // The dialog gets this form's _projectId and the model's Id. ShowDialog blocks
                    // until it closes, and any exception here is swallowed.
                    var mMeasuredProjectViewForm = new GarroRa.FormWbs1.Common.MeasuredProjectViewForm(_projectId, model.Id);
                    mMeasuredProjectViewForm.StartPosition = FormStartPosition.CenterScreen;
                    mMeasuredProjectViewForm.ShowDialog();
                }
                catch (Exception)
                { }
            }
        }


        public static string EscapeJsonSpecialCharacters(string str)
        {
            if (string.IsNullOrEmpty(str))
                return str;
            str = EscapeJsonString(str);
            // Backslash is replaced first so the backslashes added by later replacements are not
            // doubled; a lone quote becomes backslash-quote.
            return str.Replace("\\", "\\\\").Replace("\"", "\\\"").Replace("\b", "\\b").Replace("\f", "\\f")
                .Replace("\n", "\\n").Replace("\r", "\\r").Replace("\t", "\\t");
        }
    }
}

/*
 * Part of the WBS window: it refreshes WBS tree nodes when an info's state changes in the current
 * unit project, and sends selected infos to a submission page. Each relevant tree node carries a
 * WbsModel in its Tag, and info details are fetched through GetInfoCommand on _commandSender
 * rather than read from the node. Submitting first sends SaveCellIfOpenCommand, then gathers the
 * selected infos and requests a submit page URL that opens in a popup window. The constructor
 * captures the current unit project, and the event handler compares incoming events against it.
 */
using SyroRex;
using SyroRex.Bus;
using SyroRex.Delegates;
using SyroRex.Extensions;
using SyroRex.Ioc;
using SyroRex.WinForm.UserControls;
using WelvoZo.Commands;
using WelvoZo.Commands.CenterForms;
using GarroRa.Commands;
using GarroRa.Commands.Mains;
using GarroRa.Commands.PageUrls;
using GarroRa.Commands2.Commons;
using GarroRa.Commands2.InfoDatas;
using GarroRa.Commands2.Mains;
using GarroRa.Commands2.Projects;
using GarroRa.Commands2.WbsForms;
using GarroRa.Models;
using GarroRa.Events.UnitProjects;
using GarroRa.Events2.InfoDatas;
using GarroRa.Events2.Projects;
using GarroRa.Models.Wbs;
using GarroRa.Utils;
using GarroRa.Events.Mains;


using System;
using System.Collections.Generic;
using System.Windows.Forms;
using CreateInfoCommand = GarroRa.Commands2.WbsForms.CreateInfoCommand;
using AppContext = SyroRex.AppContext;

namespace GarroRa.Forms2
{
    public partial class WbsForm : Form, ICommandHandler<GarroRa.Commands2.Commons.ShowCurrentNodePropertyEditCommand>, ICommandHandler<CreateInfoCommand>, ICommandHandler<ShowBuildBaoYanCommand>, ICommandHandler<ShowBuildYuanShiCommand>, ICommandHandler<ShowBuildCollectionCommand>, ICommandHandler<GetQrCodeContentCommand>, ICommandHandler<ShowWbsSelectorCommand>, ICommandHandler<ShowUnitProjectSelectCommand>, ICommandHandler<PrintCommand>, ICommandHandler<OpenUnitProjectInfoCommand>, ICommandHandler<ReplacePrimaryTableCellContentCommand>, IEventHandler<ChangeUnitProjectEvent>,IEventHandler<UpdateInfoStateEvent>        
    {
        /// <summary>
        /// Events with no unit project id, or for a unit project other than the one captured in the
        /// constructor, are dropped.
        /// </summary>
        void IEventHandler<UpdateInfoStateEvent>.Handle(UpdateInfoStateEvent @event)
        {
            if (!@event.UnitProjectId.HasValue || @event.UnitProjectId.Value != _currentUnitProject.Id)
            {
                return;
            }

            // The predicate matches only nodes whose Tag is a WbsModel with the event's InfoId, so
            // nodes without a WbsModel tag are skipped.
            var wbsNode = TreeNodeUtils.GetAllNodes(WbsTreeView).XFind(node=>
            {
                var nodeWbsInfo = node.Tag as WbsModel;
                if (nodeWbsInfo == null)
                {
                    return false;
                }

                if (nodeWbsInfo.InfoId == @event.InfoId)
                {
                    return true;
                }

                return false;
            });

            if (wbsNode == null)
            {
                return;
            }

            var wbsInfo = wbsNode.Tag as WbsModel;

            // The node text and the center form are updated inside Invoke on the form.
            this.Invoke(() =>
            {
                // The info is reloaded so the node text shows the new state; if the lookup returns
                // null, the old text stays.
                var info = _commandSender.SendAndGetResult<InfoModel, GetInfoCommand>(new GetInfoCommand()
                {
                    InfoId = wbsInfo.InfoId.Value
                }, m => m.ReturnInfo);

                if (info != null)
                {
                    wbsNode.Text = GetInfoNodeText(info);
                }

                // The node is reopened as a table only when it is the node shown in the center
                // form, so the displayed content matches the updated info.
                if (wbsNode== _centerFormOpenNode)
                {
                    ReOpenNode(wbsNode,InfoCellFileType.Table);
                }
            });


           
        }

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// The current unit project is fetched once here, and later UpdateInfoStateEvent filtering
        /// compares against it; the feature flags and the menu text format are stored before
        /// InitializeComponent runs.
        /// </summary>
        public WbsForm(long projectId, bool signV1Enabled, bool infoSubmitEnabled, bool cellAiAskEnabled, string cellAiAskMenuTextFormat)
        {
            _container = AppContext.Container;
            _projectId = projectId;
            _currentUnitProject = _commandSender.SendAndGetResult<UnitProjectModel, GetCurrentUnitProjectCommand>(new GetCurrentUnitProjectCommand(), m => m.ReturnUnitProject);
            _signV1Enabled = signV1Enabled;
            _infoSubmitEnabled = infoSubmitEnabled;
            _cellAiAskEnabled = cellAiAskEnabled;
            _cellAiAskMenuTextFormat= cellAiAskMenuTextFormat;
            InitializeComponent();
        }

        /// <summary>
        /// Requests one submit page URL covering all given info ids, with sign choosing signature
        /// submission. The page opens in a centered, resizable popup sized 98 by 90 in percent
        /// because IsPercenty is set, and its title depends on sign.
        /// </summary>
        private void InfosSubmit(List<InfoModel> infos,bool sign)
        {
            var url = _commandSender.SendAndGetResult<string, GetInfoSubmitPageCommand>(new GetInfoSubmitPageCommand()
            {
                InfoIds = infos.Mapping(m=>m.Id),
                Sign = sign,
            }, m => m.ReturnUrl);

            _commandSender.Send(new ShowPopUpWindowsCommand()
            {
                Url = url,
                Width = 98,
                Height = 90,
                IsPercenty = true,
                Position = ShowPopUpWindowsCommand.PositionType.Center,
                Resizeable = true,
                Title = sign ? "提交签章" : "提交文件",
                WindowsKey = "submitinfos",
            });
        }

        private void InfoSubmitFileMenuItem_Click(object sender, EventArgs e)
        {
            // The open cell is saved before infos are read, so unsaved edits are part of the
            // submission.
            _commandSender.Send(new SaveCellIfOpenCommand());
            var infos = new List<InfoModel>();
            // A selected node adds its info only if its Tag is a WbsModel with an InfoId and the
            // lookup returns a non-null info; if no node qualifies, an empty list is still
            // submitted.
            foreach (TreeNode node in this.WbsTreeView.SelectedNodes)
            {
                var wbsInfo = node.Tag as WbsModel;
                if (wbsInfo != null && wbsInfo.InfoId.HasValue)
                {
                    var info = _commandSender.SendAndGetResult<InfoModel, GetInfoCommand>(new GetInfoCommand()
                    {
                        InfoId = wbsInfo.InfoId.Value
                    }, m => m.ReturnInfo);

                    if (info != null)
                    {
                        infos.Add(info);
                    }
                }
            }

            InfosSubmit(infos, false);
        }

        private void InfoSubmitSignMenuItem_Click(object sender, EventArgs e)
        {
            // Gathers infos the same way as the file submit handler, but requests the page with
            // sign set to true.
            _commandSender.Send(new SaveCellIfOpenCommand());
            var infos = new List<InfoModel>();
            foreach (TreeNode node in this.WbsTreeView.SelectedNodes)
            {
                var wbsInfo = node.Tag as WbsModel;
                if (wbsInfo != null && wbsInfo.InfoId.HasValue)
                {
                    var info = _commandSender.SendAndGetResult<InfoModel, GetInfoCommand>(new GetInfoCommand()
                    {
                        InfoId = wbsInfo.InfoId.Value
                    }, m => m.ReturnInfo);

                    if (info != null)
                    {
                        infos.Add(info);
                    }
                }
            }
            InfosSubmit(infos, true);
        }

        /// <summary>
        /// Both id lists start empty rather than null.
        /// </summary>
        private List<long> _copyedWbsNodeIds = new List<long>();
        private List<long> _cutedWbsNodeIds = new List<long>();

        /// <summary>
        /// The designer's components container is disposed only on explicit disposal, and the base
        /// form then releases its own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}

/*
 * Builds a checkbox tree of templates from a node list fetched through the command bus, and saves
 * the user's single checked template back. Construction fetches the user's saved project setting
 * and the node list. It adds root nodes with ParentNodeId 0 together with their direct children,
 * and checks the child whose Id equals the saved NodeId. AfterCheck keeps at most one checked node
 * in _checkedNodes and rejects nodes named "0". Submit sends the checked node's Id and cell id,
 * and closes the form when the returned UserId is positive.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using SyroRex.Bus;
using SyroRex.Delegates;
using SyroRex.Ioc;
using SyroRex.Utils;
using GarroRa.Commands.Apis.Mb;
using GarroRa.Commands2.Commons;
using GarroRa.Models;
using SyroRex.WinForm.Forms.ToastNotifications;

namespace GarroRa.Forms.Common
{
    public partial class SelectSubPage : Form
    {
        private SyroRex.Ioc.IContainer _container;

        /// <summary>
        /// The command sender is resolved from the container on every access.
        /// </summary>
        private ICommandSender _commandSender => _container.GetObject<ICommandSender>();

        /// <summary>
        /// Holds the currently checked node; AfterCheck clears the list before adding, so it never
        /// holds more than one entry.
        /// </summary>
        List<TreeNode> _checkedNodes = new List<TreeNode>();

        public long _projectId = 0;

        public SelectSubPage()
        {
            InitializeComponent();
            // The container must be assigned before SetSubPageList runs, because _commandSender
            // reads it.
            _container = SyroRex.AppContext.Container;
            MbTreeView.Dock = DockStyle.Fill;
            SetSubPageList();
        }

        /// <summary>
        /// 获取模版列表
        /// </summary>
        public void SetSubPageList()
        {
            var baseUrl = ConfigUtils.GetConfig("apiUrl");
            // Both requests here and in SubmitButton_Click target the configured base with "/api/"
            // appended.
            var apiUrl = baseUrl + "/api/";


            // returnUserProject carries the saved selection, and its NodeId decides which child
            // starts checked.
            var userproject = _commandSender.SendAndGetResult<UserProjectBgd, GetUserProjectCommand>(
                new GetUserProjectCommand
                {
                    NodeId = 0,
                    CellId = 0,
                    ApiUrl = apiUrl
                }, m => m.returnUserProject);

            // The list comes back flat; the loop below rebuilds the hierarchy from ParentNodeId.
            var nodelist = _commandSender.SendAndGetResult<List<NodeModel>, GetNodeListCommand>(new GetNodeListCommand
            {
                MbId = 0,
                ApiUrl = apiUrl
            }, m => m.ReturnNode);

            // A null list leaves the tree exactly as it was.
            if (nodelist != null)
            {
                MbTreeView.Nodes.Clear();

                // Only two levels are built: the roots and their direct children; deeper
                // descendants are not added.
                foreach (var item in nodelist.FindAll(m => m.ParentNodeId == 0))
                {
                    var treeNode = new TreeNode();
                    treeNode.Text = item.TableName;
                    // Name holds CellInfoId as text, and AfterCheck treats the text "0" as a
                    // folder.
                    treeNode.Name = item.CellInfoId.ToString();
                    treeNode.Tag = item;
                    treeNode.ImageKey = "Mb";
                    treeNode.SelectedImageKey = "Mb";
                    MbTreeView.Nodes.Add(treeNode);

                    var children = nodelist.FindAll(m => m.ParentNodeId == item.Id);
                    foreach (var child in children)
                    {
                        var chidtreenode = new TreeNode();
                        chidtreenode.Text = child.TableName;
                        chidtreenode.Name = child.CellInfoId.ToString();
                        chidtreenode.Tag = child;
                        chidtreenode.ImageKey = "Jian";
                        chidtreenode.SelectedImageKey = "Jian";
                        // Inserting at index 0 makes the children appear in reverse list order.
                        treeNode.Nodes.Insert(0, chidtreenode);

                        // The comparison uses the node's own Id, which is the value
                        // SubmitButton_Click saves.
                        if (child.Id == userproject.NodeId)
                        {
                            chidtreenode.Checked = true;
                        }
                        treeNode.Expand();
                    }
                }
            }
        }

        private void MbTreeView_AfterCheck(object sender, TreeViewEventArgs e)
        {
            //如果选择目录就警告，提示用户
            if (e.Node.Name == "0")
            {
                // Unchecking a folder simply returns. Checking one shows a warning and unchecks
                // it, which runs this branch again.
                if (e.Node.Checked)
                {
                    _commandSender.Send(new ShowNotifyCommand
                    {
                        Content = "请选择模版表格，不能选择目录",
                        IconType = IconType.Warning
                    });
                    e.Node.Checked = false;
                }
                return;
            }

            //把原先选中的去掉
            if (_checkedNodes.Count > 0)
            {
                // Each uncheck here raises AfterCheck for that node, and the nested call clears
                // the list itself, so this loop ends early.
                for (var i = 0; i < _checkedNodes.Count; i++)
                {
                    var checkedNode = _checkedNodes[i];
                    if (checkedNode != e.Node)
                    {
                        if (checkedNode.Checked)
                        {
                            checkedNode.Checked = false;
                        }
                    }
                }

                _checkedNodes.Clear();
            }

            //收集选择的节点
            if (e.Node.Checked)
            {
                // For example, checking A and then B unchecks A and leaves the list as [B];
                // unchecking B then empties it.
                _checkedNodes.Add(e.Node);
            }
            else
            {
                _checkedNodes.Remove(e.Node);
            }
        }

        private void SubmitButton_Click(object sender, EventArgs e)
        {

            if (_checkedNodes.Count > 0)
            {
                // The list holds at most one node, so index 0 is the only selection.
                var selectnode = _checkedNodes[0];

                var nodeinfo = selectnode.Tag as NodeModel;

                if (selectnode.Tag is NodeModel)
                {
                    nodeinfo = selectnode.Tag as NodeModel;
                }

                // A node without CellInfoId sends a cell id of 0.
                var cellid = (long)0;

                if (nodeinfo!=null && nodeinfo.CellInfoId.HasValue)
                {
                    cellid= (long)nodeinfo.CellInfoId;
                }

                var baseUrl = ConfigUtils.GetConfig("apiUrl");
                var apiUrl = baseUrl + "/api/";

                // NodeId is the node's own Id, so reopening the page checks this same node.
                var returndata = _commandSender.SendAndGetResult<UserProjectBgd, UserProjectCommand>(
                    new UserProjectCommand
                    {
                        NodeId = nodeinfo.Id,
                        CellId = cellid,
                        ApiUrl = apiUrl
                    }, m => m.ReturnSuccess);

                // Only a positive UserId counts as success; otherwise the form stays open without
                // a message.
                if (returndata.UserId>0)
                {
                    _commandSender.Send(new ShowNotifyCommand
                    {
                        Content = "成功设置",
                        IconType = IconType.Information
                    });
                    Close();
                }
                
            }
            else
            {
                // With nothing checked, only a warning is shown and the form stays open.
                _commandSender.Send(new ShowNotifyCommand
                {
                    Content = "选择模版表格",
                    IconType = IconType.Warning
                });
            }

        }
    }
}

/*
 * Shows a dialog that lists the given infos and submits each of them for signing. When the form is
 * shown, it reads the sign setting for _infoId. If no archive category is set, it saves the first
 * server category as the default. It then fills _submitDt with one row per info and binds it to
 * the grid through bsSubmitTable. Submittable flags come from the server and are cached per
 * MbNodeId; that cache is refreshed after the settings dialog returns OK. The submit button runs
 * Save inside a progress task, reports success and failure counts, and then closes the dialog with
 * OK.
 */
using SyroRex.Bus;
using SyroRex.Delegates;
using SyroRex.Extensions;
using SyroRex.Logging;
using SyroRex.Utils;
using SyroRex.WinForm.Dialogs;
using SyroRex.WinForm.Forms;
using GarroRa.Commands.Apis.Signature;
using GarroRa.Commands.Apis.InfoSubmition;
using GarroRa.Commands2.Mbs;
using GarroRa.Models;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace GarroRa.Forms.Common
{
    /// <summary>
    /// Dialog that lists the selected forms with their submission state and submits them all for
    /// signing and archiving. It also makes sure an archive category is set before the list is
    /// shown.
    /// </summary>
    public class SubmitNotSignatureForm : Form
    {
        #region 构造函数

        /// <summary>
        /// getCellContentFunc is called with an info id and a file type and its result is loaded
        /// into a cell. getXmlTemplateFunc is called with an XML template id and its result is
        /// passed to the template build.
        /// </summary>
        public SubmitNotSignatureForm(ICommandSender commandSender, ILogFactory logFactory, long projectId, long unitProjectId, List<InfoModel> infos, bool isMbViewMode, long infoId, XFunc<byte[], long, InfoCellFileType> getCellContentFunc, XFunc<string, long> getXmlTemplateFunc)
        {
            _commandSender = commandSender;
            _logFactory = logFactory;
            _projectId = projectId;
            _unitProjectId = unitProjectId;

            // The caller's list is kept by reference. CellClick and Save find rows' infos in it by
            // Id, so a row whose Id is missing from it gets no model.
            _infos = infos;
            _isMbViewMode = isMbViewMode;
            _infoId = infoId;
            _getCellContentFunc = getCellContentFunc;
            _getXmlTemplateFunc = getXmlTemplateFunc;

            // Setting AutoGenerateColumns false again after the designer code keeps the grid to
            // its four designed columns. Without it, the DataTable's columns would be added as
            // extra generated columns.
            InitializeComponent();
            SignatureGridView.AutoGenerateColumns = false;
        }

        /// <summary>
        /// Escape closes the form, but the key is still passed to the base handler, so the base
        /// result decides whether the key counts as handled.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (keyData == Keys.Escape)
            {
                Close();
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }
        #endregion

        #region 字段变量
        private ICommandSender _commandSender;
        private ILogFactory _logFactory;

        private List<InfoModel> _infos;
        /// <summary>
        /// When true, a row shows the info title alone. When false, each row also needs a node
        /// lookup so the node title can be prefixed.
        /// </summary>
        private bool _isMbViewMode = true;
        /// <summary>
        /// Starting with a non-null ArchiveCategory matches what Shown reads; Shown replaces this
        /// instance with the server's result.
        /// </summary>
        private SignSettingModel _signSettingModel = new SignSettingModel() { ArchiveCategory = new SignSettingModel.ArchiveCategoryModel() };
        /// <summary>
        /// Has no columns until Shown adds them. Every reader uses the column names Id, Title,
        /// InfoState and SettingState.
        /// </summary>
        DataTable _submitDt = new DataTable("submit");

        /// <summary>
        /// Cache of the submittable flag, keyed by MbNodeId rather than by info id, so infos that
        /// share a node share one entry.
        /// </summary>
        private Dictionary<long, bool> _mbSubmittables = new Dictionary<long, bool>();

        /// <summary>
        /// Passed only to SignatureSettingForm.
        /// </summary>
        private long _projectId;
        /// <summary>
        /// Sent with every submittable-status query.
        /// </summary>
        private long _unitProjectId;

        /// <summary>
        /// The info whose sign setting is read in Shown and, when no category exists yet, written
        /// back.
        /// </summary>
        long _infoId;
        /// <summary>
        /// Called by Save for the table content of each info that has an XML template.
        /// </summary>
        XFunc<byte[], long, InfoCellFileType> _getCellContentFunc;
        XFunc<string, long> _getXmlTemplateFunc;

        /// <summary>
        /// Assigned only when a default category has to be chosen; otherwise it stays null.
        /// </summary>
        List<ArchiveCategoryModel> _categories;
        #endregion

        #region 事件

        private void SubmitNotSignatureForm_Shown(object sender, EventArgs e)
        {
            // The column names must match the DataPropertyName of the grid columns and the keys
            // used by every reader of these rows. Adding them a second time would throw, so this
            // relies on Shown firing once per form.
            _submitDt.Columns.Add("Id", typeof(long));
            _submitDt.Columns.Add("Title", typeof(string));
            _submitDt.Columns.Add("InfoState", typeof(int));
            _submitDt.Columns.Add("SettingState", typeof(bool));
            _submitDt.AcceptChanges();
            // Inside this callback the setting read, the default-category save and the row
            // building run in that order, and the grid is bound only at the end.
            ProgressTaskForm.Start("正在加载数据", false, (progressReport, checkCancel, form) =>
            {
                progressReport(-1, "请稍后...");
                //如果是没有设置过归档的，会有默认的归档设置
                _signSettingModel = _commandSender.SendAndGetResult<SignSettingModel, GetSignSettingCommand>(new GetSignSettingCommand { InfoId = _infoId }, m => m.ReturnSignSetting);
                // A null or empty Code means no archive category has been chosen yet. In that case
                // the first category is taken, its full path is built, and the setting is saved
                // back before the list is filled.
                bool isSended = !string.IsNullOrEmpty(_signSettingModel.ArchiveCategory.Code);
                if (!isSended)
                {
                    // The list is used both to pick the default and to resolve that category's
                    // parent chain in GetPath.
                    _categories = _commandSender.SendAndGetResult<List<ArchiveCategoryModel>, GetArchiveCategoriesCommand>(new GetArchiveCategoriesCommand(), m => m.ReturnArchiveCategories);
                    // An empty category list makes this index throw, so this branch needs at least
                    // one category from the server.
                    var firstCategory = _categories[0];
                    //选择列表中第一个归档目录
                    _signSettingModel.ArchiveCategory.Code = firstCategory.Code;
                    _signSettingModel.ArchiveCategory.Name = firstCategory.Name;
                    // The full list is passed because the path follows ParentId links through
                    // other categories.
                    _signSettingModel.ArchiveCategory.Path = GetPath(firstCategory.Id, _categories, "/");
                    _commandSender.SendAndGetResult<SetSignSettingCommand.StatusModel, SetSignSettingCommand>(new SetSignSettingCommand { InfoId = _infoId, SignSetting = _signSettingModel }, m => m.ReturnStatus);
                }

                foreach (var info in _infos)
                {
                    // Because of the per-node cache, three infos on the same MbNodeId cost one
                    // server query here.
                    var state = GetSubmittable(info);
                    var row = _submitDt.NewRow();
                    row["Id"] = info.Id;
                    if (_isMbViewMode)
                    {
                        row["Title"] = info.Title;
                    }
                    else
                    {
                        // This node lookup is not cached, so each info costs one call in this
                        // mode.
                        var uniteMb = _commandSender.SendAndGetResult<UniteMbNodeModel, GetUniteMbNodeCommand>(new GetUniteMbNodeCommand { MbNodeId = info.MbNodeId, OfficialMb = info.OfficialMb }, m => m.ReturnInfo);
                        // Null concatenates as empty, so a missing node gives "(title)". Otherwise
                        // the result reads "node title(info title)".
                        row["Title"] = uniteMb?.Title + "(" + info.Title + ")";
                    }
                    // Stored in an int column; CellFormatting casts it back to InfoState for
                    // display.
                    row["InfoState"] = info.State;
                    row["SettingState"] = state;
                    _submitDt.Rows.Add(row);
                }
                _submitDt.AcceptChanges();
                progressReport(100, "加载完成");
                // The grid is bound through Invoke so the data source is set on the UI thread.
                this.Invoke(() =>
                {
                    bsSubmitTable.DataSource = _submitDt;
                });
            });
        }

        /// <summary>
        /// A row index below zero is the header row, which is ignored.
        /// </summary>
        private void SignatureGridView_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex < 0)
                return;
            DataGridView dataGridView = (DataGridView)sender;
            DataGridViewRow dataGridViewRow = dataGridView.Rows[e.RowIndex];
            // Only clicks in the settings button column open the dialog; clicks in other cells do
            // nothing.
            if (e.ColumnIndex == dataGridViewRow.Cells[SignatureGridView_Setting.Name].ColumnIndex)
            {
                if (bsSubmitTable.Current == null)
                {
                    return;
                }
                var currentRow = bsSubmitTable.Current as DataRowView;
                // The Id column holds the info id handed to the settings dialog together with the
                // project id.
                var infoId = Convert.ToInt64(currentRow.Row["Id"]);
                var signatureSettingForm = new SignatureSettingForm(_commandSender, _logFactory, _projectId, infoId);
                // A Cancel result leaves every cached flag and row unchanged.
                if (signatureSettingForm.ShowDialog() == DialogResult.OK)
                {
                    var currentInfoModel = _infos.Find(m=>m.Id==infoId);
                    // If the id is not in _infos, nothing is refreshed, but AcceptChanges still
                    // runs below.
                    if (currentInfoModel != null)
                    {
                        // Only the edited info's node is re-queried. All rows are then re-read
                        // from the refreshed cache, so other rows on the same MbNodeId update too.
                        GetSubmittable(currentInfoModel, true);
                        foreach (DataRow row in _submitDt.Rows)
                        {
                            infoId = Convert.ToInt64(row["Id"]);
                            var infoModel = _infos.Find(m => m.Id == infoId);
                            if (infoModel != null)
                            {
                                var state = GetSubmittable(infoModel);
                                row["SettingState"] = state;
                            }
                        }
                    }
                    _submitDt.AcceptChanges();
                }
            }
        }

        /// <summary>
        /// Only formats values for display; the underlying DataTable values stay as int and bool.
        /// </summary>
        private void SignatureGridView_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            if (e.RowIndex < 0)
                return;
            DataGridView dataGridView = (DataGridView)sender;
            DataGridViewRow dataGridViewRow = dataGridView.Rows[e.RowIndex];
            if (e.ColumnIndex == dataGridViewRow.Cells[SignatureGridView_SubmitStatus.Name].ColumnIndex)
            {
                // The stored integer is shown as the display text of its InfoState member.
                e.Value = EnumUtils.GetDisplay((InfoState)e.Value);
            }
            else if (e.ColumnIndex == dataGridViewRow.Cells[SignatureGridView_SettingStauts.Name].ColumnIndex)
            {
                if (e.Value != null)
                {
                    // True uses the normal window text colour, and false is drawn in red so unset
                    // rows stand out.
                    var boolValue = Convert.ToBoolean(e.Value);
                    e.CellStyle.ForeColor = boolValue ? SystemColors.WindowText : Color.Red;
                    e.Value = boolValue ? "已设置" : "未设置";
                }
            }
        }
        #endregion

        #region 私有方法
        /// <summary>
        /// Returns the cached flag unless isRefresh is set. A fresh server result adds the cache
        /// entry or overwrites the existing one.
        /// </summary>
        private bool GetSubmittable(InfoModel info, bool isRefresh = false)
        {
            // On a cache hit no server call is made. With isRefresh true the server is always
            // queried.
            if (!isRefresh && _mbSubmittables.ContainsKey(info.MbNodeId))
            {
                return _mbSubmittables[info.MbNodeId];
            }
            else
            {
                // The query is scoped by _unitProjectId and the info's node, not by the info
                // itself.
                var submittable = _commandSender.SendAndGetResult<bool, GetSubmittableStatusCommand>(new GetSubmittableStatusCommand { UnitProjectId = _unitProjectId, MbNodeId = info.MbNodeId }, m => m.ReturnSubmittable);
                if (!_mbSubmittables.ContainsKey(info.MbNodeId))
                {
                    _mbSubmittables.Add(info.MbNodeId, submittable);
                }
                else
                {
                    _mbSubmittables[info.MbNodeId] = submittable;
                }
                return submittable;
            }
        }

        /// <summary>
        /// Submits every listed row and counts only status Code 1 as a success. A row whose node
        /// has no XML template is still submitted, with an empty TbXml.
        /// </summary>
        private void Save(bool isSubmitFlow = false)
        {
            // Each row adds to exactly one of these counters, so their sum is the row count.
            int sucess = 0, fail = 0;
            StringBuilder sbErrorMessage = new StringBuilder();

            foreach (DataRow row in _submitDt.Rows)
            {
                var infoId = Convert.ToInt64(row["Id"]);
                var infoModel = _infos.Find(m => m.Id == infoId);
                // The node is looked up again here, whatever mode the titles were built in.
                var uniteMb = _commandSender.SendAndGetResult<UniteMbNodeModel, GetUniteMbNodeCommand>(new GetUniteMbNodeCommand { MbNodeId = infoModel.MbNodeId, OfficialMb = infoModel.OfficialMb }, m => m.ReturnInfo);
                string content = "";
                // Without a node or a template id, content stays "" and the Base64 of empty bytes
                // is sent.
                if (uniteMb != null && uniteMb.XmlTemplateId.HasValue)
                {
                    //赋值
                    BraroRia.Utils.TemplateUtils.SetValue("BGID", infoModel.Id.ToString().ToGuid());
                    BraroRia.Utils.TemplateUtils.SetValue("BGMC", infoModel.Title);
                    // The serial number is zero-padded to three digits, e.g. 7 becomes "007".
                    BraroRia.Utils.TemplateUtils.SetValue("ZLSXH", infoModel.SerialNumber.ToString("000"));
                    // The cell is created, filled with the info's table content, built against the
                    // template, then released.
                    var cell = NortaNia.CellUtils.GetCell(null);
                    // The cell is filled with the bytes the caller returns for this info's Table
                    // file type.
                    NortaNia.CellUtils.SetContent(cell, _getCellContentFunc.Invoke(infoModel.Id, InfoCellFileType.Table));
                    // The template text comes from the caller, looked up by the node's
                    // XmlTemplateId.
                    content = BraroRia.Utils.TemplateUtils.Build(cell, _getXmlTemplateFunc.Invoke(uniteMb.XmlTemplateId.Value));
                    NortaNia.CellUtils.Release(cell);
                }
                // The built XML is sent as UTF-8 bytes encoded in Base64.
                var status = _commandSender.SendAndGetResult<SubmitSignCommand.StatusModel, SubmitSignCommand>(new SubmitSignCommand { InfoId = infoId, IsSubmitFlow = isSubmitFlow, TbXml = Convert.ToBase64String(Encoding.UTF8.GetBytes(content)) }, m => m.ReturnStatus);
                // Any code other than SUCCESSED counts as a failure, and its message is kept for
                // the summary.
                if (status.Code == SubmitSignCommand.StatusModel.SUCCESSED)
                {
                    sucess++;
                }
                else
                {
                    fail++;
                    // Each failure message ends with CRLF, so two failures give two lines after
                    // the header.
                    sbErrorMessage.AppendFormat("{0}\r\n", status.Message);
                }
            }
            if (sbErrorMessage.Length > 0)
            {
                // The header is prepended only when at least one row failed. Example:
                // "成功：2份，失败：1份！\r\n错误信息：msg\r\n".
                sbErrorMessage.Insert(0, "\r\n" + "错误信息：");
            }
            // The result box is shown through Invoke so it appears on the UI thread.
            this.Invoke(() =>
            {
                // With 2 successes and no failures, the text is "成功：2份，失败：0份！" with nothing
                // appended.
                MessageBoxDialog.Show(string.Format("成功：{0}份，失败：{1}份！{2}", sucess, fail, sbErrorMessage.ToString()), "提交完成");
            });
        }
        #endregion

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Setting DialogResult before Close lets the caller tell a cancel apart from the OK
            // that follows a submit.
            DialogResult = DialogResult.Cancel;
            Close();
        }

        private void SaveNotButton_Click(object sender, EventArgs e)
        {
            // The second callback closes the dialog with OK once the submit task has finished.
            ProgressTaskForm.Start("正在保存数据", false, (progressReport, checkCancel, form) =>
            {
                progressReport(-1, "请稍后...");
                // False is passed here, so every submit command is sent with IsSubmitFlow false.
                Save(false);
                progressReport(100, "保存完成");
            }, form =>
            {
                this.Invoke(() =>
                {
                    DialogResult = DialogResult.OK;
                    Close();
                });
            });
        }

        /// <summary>
        /// Builds the category path from the root down to id. Example: A(1, no parent), B(2, parent
        /// 1) with "/" gives "A/B". It returns null for a null or empty list, and an empty string
        /// when id is not found.
        /// </summary>
        private string GetPath(long id, List<ArchiveCategoryModel> categories, string splitString)
        {
            // For a null list the lifted comparison yields false, so both a null list and an empty
            // list return null.
            if (!(categories?.Count > 0))
            {
                return null;
            }
            var findId = id;
            var names = new List<string>();
            // The walk is capped at 100 steps, so a parent loop cannot spin forever.
            for (var i = 0; i < 100; i++)
            {
                // Each step searches the whole list, so a walk costs at most 100 linear searches.
                var row = categories.Find(m => m.Id == findId);
                if (row == null)
                {
                    // A missing id stops the walk. If an ancestor is missing part way up, the path
                    // starts at the last ancestor that was found.
                    break;
                }
                names.Add(row.Name);
                if (row.ParentId == null)
                {
                    break;
                }
                // Moving to the parent collects the next name up; a null ParentId marks the root.
                findId = row.ParentId.Value;
            }
            // Names are collected leaf first, so the list is reversed to read from the root down.
            names.Reverse();
            // A single root category with no parent gives just its name, with no separator.
            return string.Join(splitString, names.ToArray());
        }

        #region 设计器

        private IContainer components = null;
        private DataGridView SignatureGridView;
        private Panel TopPanel;
        private Button btnCancel;
        /// <summary>
        /// Sits between _submitDt and the grid. CellClick reads the selected row through its
        /// Current item.
        /// </summary>
        private BindingSource bsSubmitTable;
        private GroupBox groupBox1;
        private Button SaveNotButton;
        private DataGridViewTextBoxColumn SignatureGridView_TableName;
        private DataGridViewTextBoxColumn SignatureGridView_SubmitStatus;
        /// <summary>
        /// Bound to SettingState and formatted in CellFormatting, but the designer creates it
        /// hidden.
        /// </summary>
        private DataGridViewTextBoxColumn SignatureGridView_SettingStauts;
        /// <summary>
        /// Has no DataPropertyName, so its cells show the style's NullValue text. The designer
        /// creates it hidden, and its clicks are handled in CellClick.
        /// </summary>
        private DataGridViewButtonColumn SignatureGridView_Setting;

        /// <summary>
        /// The container holds bsSubmitTable, so disposing it also releases the binding source.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Binds the three text columns to the DataTable by DataPropertyName and hooks CellClick,
        /// CellFormatting and Shown to the handlers above.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            DataGridViewCellStyle columnHeadersStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle rowHeadersStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle tableNameStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle submitStatusStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle settingStatusStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle settingStyle = new DataGridViewCellStyle();
            SignatureGridView = new DataGridView();
            bsSubmitTable = new BindingSource(components);
            TopPanel = new Panel();
            SaveNotButton = new Button();
            btnCancel = new Button();
            groupBox1 = new GroupBox();
            SignatureGridView_TableName = new DataGridViewTextBoxColumn();
            SignatureGridView_SubmitStatus = new DataGridViewTextBoxColumn();
            SignatureGridView_SettingStauts = new DataGridViewTextBoxColumn();
            SignatureGridView_Setting = new DataGridViewButtonColumn();
            ((ISupportInitialize)SignatureGridView).BeginInit();
            ((ISupportInitialize)bsSubmitTable).BeginInit();
            TopPanel.SuspendLayout();
            groupBox1.SuspendLayout();
            SuspendLayout();
            // 
            // SignatureGridView
            // 
            SignatureGridView.AllowUserToAddRows = false;
            SignatureGridView.AllowUserToDeleteRows = false;
            SignatureGridView.AutoGenerateColumns = false;
            SignatureGridView.BorderStyle = BorderStyle.None;
            SignatureGridView.ColumnHeadersBorderStyle = DataGridViewHeaderBorderStyle.Single;
            columnHeadersStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            columnHeadersStyle.BackColor = SystemColors.Control;
            columnHeadersStyle.Font = new Font("宋体", 9F, FontStyle.Regular, GraphicsUnit.Point, 134);
            columnHeadersStyle.ForeColor = SystemColors.WindowText;
            columnHeadersStyle.SelectionBackColor = SystemColors.Highlight;
            columnHeadersStyle.SelectionForeColor = SystemColors.HighlightText;
            columnHeadersStyle.WrapMode = DataGridViewTriState.True;
            SignatureGridView.ColumnHeadersDefaultCellStyle = columnHeadersStyle;
            SignatureGridView.ColumnHeadersHeight = 24;
            SignatureGridView.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            SignatureGridView.Columns.AddRange(new DataGridViewColumn[] {
            SignatureGridView_TableName,
            SignatureGridView_SubmitStatus,
            SignatureGridView_SettingStauts,
            SignatureGridView_Setting});
            SignatureGridView.DataSource = bsSubmitTable;
            SignatureGridView.Dock = DockStyle.Fill;
            SignatureGridView.EditMode = DataGridViewEditMode.EditOnEnter;
            SignatureGridView.EnableHeadersVisualStyles = false;
            SignatureGridView.Location = new Point(3, 17);
            SignatureGridView.Name = "SignatureGridView";
            SignatureGridView.ReadOnly = true;
            rowHeadersStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            rowHeadersStyle.BackColor = SystemColors.Control;
            rowHeadersStyle.Font = new Font("宋体", 9F, FontStyle.Regular, GraphicsUnit.Point, 134);
            rowHeadersStyle.ForeColor = SystemColors.WindowText;
            rowHeadersStyle.SelectionBackColor = SystemColors.Highlight;
            rowHeadersStyle.SelectionForeColor = SystemColors.HighlightText;
            rowHeadersStyle.WrapMode = DataGridViewTriState.True;
            SignatureGridView.RowHeadersDefaultCellStyle = rowHeadersStyle;
            SignatureGridView.RowHeadersWidth = 21;
            SignatureGridView.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            SignatureGridView.RowTemplate.Height = 24;
            SignatureGridView.RowTemplate.Resizable = DataGridViewTriState.False;
            SignatureGridView.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            SignatureGridView.Size = new Size(478, 401);
            SignatureGridView.TabIndex = 0;
            SignatureGridView.CellClick += new DataGridViewCellEventHandler(SignatureGridView_CellClick);
            SignatureGridView.CellFormatting += new DataGridViewCellFormattingEventHandler(SignatureGridView_CellFormatting);
            // 
            // bsSubmitTable
            // 
            bsSubmitTable.Sort = "";
            // 
            // TopPanel
            // 
            TopPanel.Controls.Add(SaveNotButton);
            TopPanel.Controls.Add(btnCancel);
            TopPanel.Dock = DockStyle.Bottom;
            TopPanel.Location = new Point(0, 421);
            TopPanel.Name = "TopPanel";
            TopPanel.Size = new Size(484, 40);
            TopPanel.TabIndex = 13;
            // 
            // SaveNotButton
            // 
            SaveNotButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            SaveNotButton.BackColor = Color.FromArgb(37, 146, 224);
            SaveNotButton.FlatStyle = FlatStyle.Popup;
            SaveNotButton.ForeColor = Color.White;
            SaveNotButton.Location = new Point(363, 6);
            SaveNotButton.Name = "SaveNotButton";
            SaveNotButton.Size = new Size(113, 26);
            SaveNotButton.TabIndex = 88;
            SaveNotButton.Text = "提交签章";
            SaveNotButton.UseVisualStyleBackColor = false;
            SaveNotButton.Click += new EventHandler(SaveNotButton_Click);
            // 
            // btnCancel
            // 
            btnCancel.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            btnCancel.FlatStyle = FlatStyle.Popup;
            btnCancel.ForeColor = Color.Black;
            btnCancel.Location = new Point(261, 6);
            btnCancel.Name = "btnCancel";
            btnCancel.Size = new Size(96, 26);
            btnCancel.TabIndex = 88;
            btnCancel.Text = "取消";
            btnCancel.UseVisualStyleBackColor = false;
            btnCancel.Click += new EventHandler(btnCancel_Click);
            // 
            // groupBox1
            // 
            groupBox1.Controls.Add(SignatureGridView);
            groupBox1.Dock = DockStyle.Fill;
            groupBox1.Location = new Point(0, 0);
            groupBox1.Name = "groupBox1";
            groupBox1.Size = new Size(484, 421);
            groupBox1.TabIndex = 15;
            groupBox1.TabStop = false;
            groupBox1.Text = "提交表格";
            // 
            // SignatureGridView_TableName
            // 
            SignatureGridView_TableName.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            SignatureGridView_TableName.DataPropertyName = "Title";
            tableNameStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            tableNameStyle.BackColor = Color.WhiteSmoke;
            SignatureGridView_TableName.DefaultCellStyle = tableNameStyle;
            SignatureGridView_TableName.FillWeight = 10.8349F;
            SignatureGridView_TableName.HeaderText = "表格名称";
            SignatureGridView_TableName.Name = "SignatureGridView_TableName";
            SignatureGridView_TableName.ReadOnly = true;
            SignatureGridView_TableName.Resizable = DataGridViewTriState.False;
            SignatureGridView_TableName.SortMode = DataGridViewColumnSortMode.NotSortable;
            // 
            // SignatureGridView_SubmitStatus
            // 
            SignatureGridView_SubmitStatus.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            SignatureGridView_SubmitStatus.DataPropertyName = "InfoState";
            submitStatusStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            submitStatusStyle.BackColor = Color.WhiteSmoke;
            SignatureGridView_SubmitStatus.DefaultCellStyle = submitStatusStyle;
            SignatureGridView_SubmitStatus.FillWeight = 216.6978F;
            SignatureGridView_SubmitStatus.HeaderText = "提交状态";
            SignatureGridView_SubmitStatus.Name = "SignatureGridView_SubmitStatus";
            SignatureGridView_SubmitStatus.ReadOnly = true;
            SignatureGridView_SubmitStatus.SortMode = DataGridViewColumnSortMode.NotSortable;
            // 
            // SignatureGridView_SettingStauts
            // 
            SignatureGridView_SettingStauts.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            SignatureGridView_SettingStauts.DataPropertyName = "SettingState";
            settingStatusStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            settingStatusStyle.BackColor = Color.WhiteSmoke;
            SignatureGridView_SettingStauts.DefaultCellStyle = settingStatusStyle;
            SignatureGridView_SettingStauts.FillWeight = 199.362F;
            SignatureGridView_SettingStauts.HeaderText = "签章设置";
            SignatureGridView_SettingStauts.Name = "SignatureGridView_SettingStauts";
            SignatureGridView_SettingStauts.ReadOnly = true;
            SignatureGridView_SettingStauts.SortMode = DataGridViewColumnSortMode.NotSortable;
            SignatureGridView_SettingStauts.Visible = false;
            // 
            // SignatureGridView_Setting
            // 
            SignatureGridView_Setting.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            settingStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            settingStyle.NullValue = "签章设置";
            SignatureGridView_Setting.DefaultCellStyle = settingStyle;
            SignatureGridView_Setting.HeaderText = "";
            SignatureGridView_Setting.Name = "SignatureGridView_Setting";
            SignatureGridView_Setting.ReadOnly = true;
            SignatureGridView_Setting.Visible = false;
            // 
            // SubmitNotSignatureForm
            // 
            AutoScaleDimensions = new SizeF(6F, 12F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(484, 461);
            Controls.Add(groupBox1);
            Controls.Add(TopPanel);
            MinimizeBox = false;
            Name = "SubmitNotSignatureForm";
            ShowIcon = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "提交签章归档";
            Shown += new EventHandler(SubmitNotSignatureForm_Shown);
            ((ISupportInitialize)SignatureGridView).EndInit();
            ((ISupportInitialize)bsSubmitTable).EndInit();
            TopPanel.ResumeLayout(false);
            groupBox1.ResumeLayout(false);
            ResumeLayout(false);
        }
        #endregion
    }
}

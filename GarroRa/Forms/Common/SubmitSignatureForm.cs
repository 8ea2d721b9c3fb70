/*
 * Lists each InfoModel passed in, with its title, submit state and whether its signature settings
 * make it submittable, and then submits every row for archiving with or without the signature
 * flow. When the form is shown, it defines the columns of _submitDt and fills one row per info
 * inside a progress task, then binds the table to the grid through bsSubmitTable. Submittable
 * status comes from the command sender and is cached per MbNodeId in _mbSubmittables. The setting
 * button refreshes that cache, and both save buttons run Save and then close with OK. The table
 * has no columns until Shown runs.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using GarroRa.Models;
using SyroRex.Bus;
using SyroRex.Extensions;
using SyroRex.Logging;
using SyroRex.WinForm.Dialogs;
using SyroRex.WinForm.Forms;
using SyroRex.Delegates;
using SyroRex.Utils;
using GarroRa.Forms.Common;
using System.Text;
using GarroRa.Commands.Apis.Signature;
using GarroRa.Commands2.Mbs;
using BraroRia.Utils;
using NortaNia;
using AxCELL50LibU;

namespace GarroRa.Forms.Common
{
    public partial class SubmitSignatureForm : Form
    {

        /// <summary>
        /// When true, a row shows info.Title alone; when false, it shows the fetched node title
        /// with info.Title in brackets. The constructor always overwrites this default.
        /// </summary>
        bool _isMbViewMode = true;

        private ICommandSender _commandSender;
        private ILogFactory _logFactory;
        private List<InfoModel> _infos;
        private long _projectId;
        private long _unitProjectId;
        private DataTable _submitDt = new DataTable("submit");
        /// <summary>
        /// Called in Save with the info id and InfoCellFileType.Table; its result is loaded into a
        /// cell before XML is built. _getXmlTemplateFunc is called with the node's XmlTemplateId to
        /// get the template passed to TemplateUtils.Build.
        /// </summary>
        private XFunc<byte[], long, InfoCellFileType> _getCellContentFunc;
        private XFunc<string, long> _getXmlTemplateFunc;

        public SubmitSignatureForm(ICommandSender commandSender, ILogFactory logFactory, long projectId, long unitProjectId, List<InfoModel> infos, bool isMbViewMode, XFunc<byte[], long, InfoCellFileType> getCellContentFunc, XFunc<string, long> getXmlTemplateFunc)
        {
            this._commandSender = commandSender;
            this._logFactory = logFactory;
            this._projectId = projectId;
            this._unitProjectId = unitProjectId;
            this._infos = infos;

            this._isMbViewMode = isMbViewMode;
            _getCellContentFunc = getCellContentFunc;
            _getXmlTemplateFunc = getXmlTemplateFunc;

            InitializeComponent();

            // Repeats the designer setting so that only the four designer columns appear, bound by
            // DataPropertyName.
            this.SignatureGridView.AutoGenerateColumns = false;
        }

        /// <summary>
        /// Keyed by MbNodeId, not by info Id, so infos that share a node share one cached status.
        /// </summary>
        private Dictionary<long, bool> _mbSubmittables = new Dictionary<long, bool>();
        /// <summary>
        /// Returns the cached value unless isRefresh is set; otherwise it queries the server and
        /// adds or overwrites the entry. For example, with two infos on node 7, the first call
        /// queries and the second reads the cache.
        /// </summary>
        private bool GetSubmittable(InfoModel info, bool isRefresh = false)
        {
            if (!isRefresh && this._mbSubmittables.ContainsKey(info.MbNodeId))
            {
                return this._mbSubmittables[info.MbNodeId];
            }

            var mbSubmittable = this._commandSender.SendAndGetResult<bool, GetSubmittableStatusCommand>(new GetSubmittableStatusCommand
            {
                UnitProjectId = _unitProjectId,
                MbNodeId = info.MbNodeId,
            }, m => m.ReturnSubmittable);

            if (!this._mbSubmittables.ContainsKey(info.MbNodeId))
            {
                this._mbSubmittables.Add(info.MbNodeId, mbSubmittable);
            }
            else
            {
                this._mbSubmittables[info.MbNodeId] = mbSubmittable;
            }

            return mbSubmittable;
        }

        private void SignatureGridView_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex < 0)
            {
                return;
            }

            var dataGridView = (DataGridView)sender;
            var row = dataGridView.Rows[e.RowIndex];

            // Only the button column reacts; clicks on the header row were already dropped above.
            if (e.ColumnIndex == row.Cells[this.SignatureGridView_Setting.Name].ColumnIndex)
            {
                if (this.bsSubmitTable.Current == null)
                {
                    return;
                }

                // Reads the info Id from the binding source's current row, not from e.RowIndex.
                var view = this.bsSubmitTable.Current as DataRowView;
                var infoId = Convert.ToInt64(view.Row["Id"]);

                var dlg = new SignatureSettingForm(this._commandSender, this._logFactory, this._projectId, infoId);
                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    var info = this._infos.Find(m => m.Id == infoId);
                    if (info != null)
                    {
                        // Re-queries only the edited info's node. The loop below reads from the
                        // cache, so every other row on that node picks up the new value without a
                        // further query.
                        GetSubmittable(info, true);

                        foreach (DataRow row2 in this._submitDt.Rows)
                        {
                            infoId = Convert.ToInt64(row2["Id"]);
                            info = this._infos.Find(m => m.Id == infoId);
                            if (info != null)
                            {
                                var submittable = GetSubmittable(info, false);
                                row2["SettingState"] = submittable;
                            }
                        }
                    }
                    // Marks the edited SettingState values as unchanged, so the table carries no
                    // pending row changes.
                    this._submitDt.AcceptChanges();
                }
            }
        }

        private void SignatureGridView_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            if (e.RowIndex < 0)
            {
                return;
            }

            DataGridView gridView = (DataGridView)sender;
            DataGridViewRow row = gridView.Rows[e.RowIndex];

            if (e.ColumnIndex == row.Cells[this.SignatureGridView_SubmitStatus.Name].ColumnIndex)
            {
                // InfoState is stored as an int column; casting it back to the enum lets
                // GetDisplay supply the text.
                e.Value = ((InfoState)e.Value).GetDisplay();
            }
            else if (e.ColumnIndex == row.Cells[this.SignatureGridView_SettingStauts.Name].ColumnIndex)
            {
                if (e.Value != null)
                {
                    // True shows one label in normal text colour; false shows the other in red, to
                    // flag rows not yet set up.
                    var isSetting = Convert.ToBoolean(e.Value);
                    e.CellStyle.ForeColor = isSetting ? SystemColors.WindowText : Color.Red;
                    e.Value = isSetting ? "已设置" : "未设置";
                }
            }
        }

        private void SubmitSignatureForm_Shown(object sender, EventArgs e)
        {
            // These names must match the designer columns' DataPropertyName values (Title,
            // InfoState, SettingState) and the lookups in Save and CellClick.
            _submitDt.Columns.Add("Id", typeof(long));
            _submitDt.Columns.Add("Title", typeof(string));
            _submitDt.Columns.Add("InfoState", typeof(int));
            _submitDt.Columns.Add("SettingState", typeof(bool));
            _submitDt.AcceptChanges();

            ProgressTaskForm.Start("正在加载数据", false, (progressReport, checkCancel, form) =>
            {
                progressReport(-1, "请稍后...");

                // Each info costs one status query per new MbNodeId, plus one node query per info
                // when not in node view mode.
                foreach (var info in this._infos)
                {
                    var submittable = GetSubmittable(info);
                    var row = this._submitDt.NewRow();
                    row["Id"] = info.Id;
                    if (_isMbViewMode)
                    {
                        row["Title"] = info.Title;
                    }
                    else
                    {
                        var infoM = _commandSender.SendAndGetResult<UniteMbNodeModel, GetUniteMbNodeCommand>(new GetUniteMbNodeCommand { MbNodeId = info.MbNodeId, OfficialMb = info.OfficialMb },
                            m => m.ReturnInfo);
                        // If no node is returned, the null-conditional yields null and the
                        // concatenation treats it as empty. For example, node "A" and info "B"
                        // give "A(B)", while no node gives "(B)".
                        row["Title"] = infoM?.Title + "(" + info.Title + ")";
                    }
                    row["InfoState"] = info.State;
                    row["SettingState"] = submittable;

                    this._submitDt.Rows.Add(row);
                }
                this._submitDt.AcceptChanges();

                progressReport(100, "加载完成");

                // The binding happens through Invoke, so the grid is touched on the form's thread
                // only after all rows exist.
                this.Invoke(() =>
                {
                    this.bsSubmitTable.DataSource = this._submitDt;
                    // Mono binds the grid's columns to the table only when the grid's own
                    // DataSource is set, not when the binding source gets its data.
                    this.SignatureGridView.DataSource = null;
                    this.SignatureGridView.DataSource = this.bsSubmitTable;
                });

            }, null, null);
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        /// <summary>
        /// For each row this fetches the node and builds XML only when the node has an
        /// XmlTemplateId; otherwise it sends an empty string. Each SubmitSignCommand result is
        /// counted as a success or a failure, and one summary message is shown at the end.
        /// </summary>
        private void Save(bool isSubmitFlow = false)
        {
            var sucess = 0;
            var fail = 0;
            var sbErrorMessage = new StringBuilder();

            foreach (DataRow row in this._submitDt.Rows)
            {
                var infoId = Convert.ToInt64(row["Id"]);
                var info = this._infos.Find(m => m.Id == infoId);
                var infoM = _commandSender.SendAndGetResult<UniteMbNodeModel, GetUniteMbNodeCommand>(new GetUniteMbNodeCommand { MbNodeId = info.MbNodeId, OfficialMb = info.OfficialMb },
                    m => m.ReturnInfo);

                string xml = "";
                if (infoM != null && infoM.XmlTemplateId.HasValue)
                {
                    // The three template values are set globally before Build runs for this cell.
                    // ZLSXH pads the serial number to three digits, so 5 becomes "005".
                    TemplateUtils.SetValue("BGID", info.Id.ToString().ToGuid());
                    TemplateUtils.SetValue("BGMC", info.Title);
                    TemplateUtils.SetValue("ZLSXH", info.SerialNumber.ToString("000"));
                    var cell = CellUtils.GetCell();
                    CellUtils.SetContent(cell, _getCellContentFunc(info.Id, InfoCellFileType.Table));
                    xml = TemplateUtils.Build(cell, _getXmlTemplateFunc(infoM.XmlTemplateId.Value));
                    // The cell is released only after Build has used it.
                    CellUtils.Release(cell);
                }

                // The XML is sent as Base64 of its UTF-8 bytes; empty XML becomes an empty string.
                var status = this._commandSender.SendAndGetResult<SubmitSignCommand.StatusModel, SubmitSignCommand>(new SubmitSignCommand
                {
                    InfoId = infoId,
                    IsSubmitFlow = isSubmitFlow,
                    TbXml = Convert.ToBase64String(Encoding.UTF8.GetBytes(xml))
                }, m => m.ReturnStatus);

                if (status.Code == SubmitSignCommand.StatusModel.SUCCESSED)
                {
                    sucess++;
                }
                else
                {
                    fail++;
                    // Every failure appends a line break even when its message is empty, so the
                    // error block below appears whenever fail is above zero.
                    sbErrorMessage.AppendFormat("{0}\r\n", status.Message);
                }
            }
            if (sbErrorMessage.Length > 0)
            {
                // The header is inserted at the front, so the failure messages follow it in row
                // order.
                sbErrorMessage.Insert(0, "\r\n错误信息：");
            }

            // Save runs inside a progress task, so the summary dialog is raised through Invoke.
            this.Invoke(() =>
            {
                MessageBoxDialog.Show($"成功：{sucess}份，失败：{fail}份！{sbErrorMessage.ToString()}", "提交完成", MessageBoxButtons.OK,
                MessageBoxIcon.None);
            });
        }

        /// <summary>
        /// Submits without the signature flow (isSubmitFlow false). The completion callback closes
        /// the form with OK after the summary has been shown.
        /// </summary>
        private void SaveNotButton_Click(object sender, EventArgs e)
        {
            ProgressTaskForm.Start("正在保存数据", false, (progressReport, checkCancel, form) =>
            {
                progressReport(-1, "请稍后...");

                Save(false);

                progressReport(100, "保存完成");

            }, (form) =>
            {
                this.Invoke(() =>
                {
                    DialogResult = DialogResult.OK;
                    Close();
                });
            }, null);
        }

        /// <summary>
        /// Same as SaveNotButton_Click, but passes true so the command runs the signature flow.
        /// </summary>
        private void SaveButton_Click(object sender, EventArgs e)
        {
            ProgressTaskForm.Start("正在保存数据", false, (progressReport, checkCancel, form) =>
            {
                progressReport(-1, "请稍后...");

                Save(true);

                progressReport(100, "保存完成");

            }, (form) =>
            {
                this.Invoke(() =>
                {
                    DialogResult = DialogResult.OK;
                    Close();
                });
            }, null);
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Escape closes the form without setting DialogResult, and the key still goes on to
            // the base handler.
            if (keyData == Keys.Escape)
            {
                Close();
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }
    }
}

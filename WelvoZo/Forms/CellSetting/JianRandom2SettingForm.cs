using AxCELL50LibU;
using NortaNia;
using NortaNia.Models;
using SyroRex.Delegates;
using SyroRex.Exceptions;
using SyroRex.Utils;
using BraroRia.Jians.JianUnity;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace WelvoZo.Forms.CellSetting
{
    /// <summary>
    /// 多合格率计算设置：每个量值格一行，带取值范围和超差倍数。
    /// Works on copies of the caller's settings, the same way JianRandomSettingForm works on copies
    /// of its areas. Save hands the list to the save action; every close runs the closing action.
    /// </summary>
    public class JianRandom2SettingForm : Form
    {
        private AxCell _cell;
        private List<Random2Setting> _settings = new List<Random2Setting>();
        private Action<List<Random2Setting>> _saveAction;
        private XAction _closingAction;

        private System.ComponentModel.IContainer components = null;
        private Panel TopPanel;
        private Button AddButton;
        private Button SaveButton;
        private Panel BottomPanel;
        private LinkLabel SelectAllLinkLabel;
        private LinkLabel ClearLinkLabel;
        private DataGridView GridView1;
        private DataGridViewTextBoxColumn GridView_LinkPosition;
        private DataGridViewCheckBoxColumn GridView_LimitedMinValue;
        private DataGridViewTextBoxColumn GridView_AllowMinValue;
        private DataGridViewTextBoxColumn GridView_AllowMaxValue;
        private DataGridViewCheckBoxColumn GridView_LimitedMaxValue;
        private DataGridViewTextBoxColumn GridView_OverweightMultiples;

        public JianRandom2SettingForm(AxCell cell, List<Random2Setting> settings, Action<List<Random2Setting>> saveAction, XAction closingAction)
        {
            InitializeComponent();
            _cell = cell;
            _saveAction = saveAction;
            _closingAction = closingAction;
            GridView1.AutoGenerateColumns = false;
            if (settings != null)
            {
                foreach (var setting in settings)
                {
                    _settings.Add(new Random2Setting()
                    {
                        LinkPosition = new CellPosition()
                        {
                            Sheet = setting.LinkPosition.Sheet,
                            Col = setting.LinkPosition.Col,
                            Row = setting.LinkPosition.Row,
                        },
                        LimitedMinValue = setting.LimitedMinValue,
                        AllowMinValue = setting.AllowMinValue,
                        AllowMaxValue = setting.AllowMaxValue,
                        LimitedMaxValue = setting.LimitedMaxValue,
                        OverweightMultiples = setting.OverweightMultiples,
                    });
                }
            }
            SortAndBind();
        }

        /// <summary>
        /// 按页、行、列排序后重新绑定；空列表不绑定。
        /// </summary>
        private void SortAndBind()
        {
            _settings.Sort((x, y) =>
            {
                if (x.LinkPosition.Sheet != y.LinkPosition.Sheet)
                {
                    return x.LinkPosition.Sheet - y.LinkPosition.Sheet;
                }
                if (x.LinkPosition.Row != y.LinkPosition.Row)
                {
                    return x.LinkPosition.Row - y.LinkPosition.Row;
                }
                return x.LinkPosition.Col - y.LinkPosition.Col;
            });
            GridView1.DataSource = null;
            if (_settings.Count > 0)
            {
                GridView1.DataSource = _settings;
            }
        }

        /// <summary>
        /// 选中格中每个未设置的格加一行；已设置过的格使整个选择被拒绝。
        /// </summary>
        private void AddButton_Click(object sender, System.EventArgs e)
        {
            List<CellPosition> positions = CellUtils.GetCellPositions(_cell, CellUtils.GetSelectedArea(_cell));
            if (positions.Count <= 0)
            {
                throw new BizException("请先选中表格位置");
            }
            foreach (var position in positions)
            {
                if (_settings.Exists(m => position.EqualPosition(m.LinkPosition)))
                {
                    throw new BizException("你选中的表格位置已被占用");
                }
            }
            foreach (var position in positions)
            {
                // 新行默认超差倍数 1，即不超出取值范围
                _settings.Add(new Random2Setting()
                {
                    LinkPosition = position,
                    OverweightMultiples = 1,
                });
            }
            SortAndBind();
        }

        /// <summary>
        /// 选中了量值格列的行被删除，只选中数值列的行保留。
        /// </summary>
        private void ClearSelected()
        {
            var removes = new List<Random2Setting>();
            foreach (DataGridViewCell cell in GridView1.SelectedCells)
            {
                if (cell.ColumnIndex == GridView_LinkPosition.Index)
                {
                    var setting = (Random2Setting)cell.OwningRow.DataBoundItem;
                    if (!removes.Contains(setting))
                    {
                        removes.Add(setting);
                    }
                }
            }
            if (removes.Count > 0)
            {
                GridView1.DataSource = null;
                foreach (var setting in removes)
                {
                    _settings.Remove(setting);
                }
                SortAndBind();
            }
            GridView1.Refresh();
        }

        private void SaveButton_Click(object sender, System.EventArgs e)
        {
            GridView1.EndEdit();
            foreach (var setting in _settings)
            {
                if (setting.AllowMinValue > setting.AllowMaxValue)
                {
                    throw new BizException("量值范围的最小值不能大于最大值");
                }
                if (setting.OverweightMultiples < 1)
                {
                    throw new BizException("超差倍数不能小于1");
                }
            }
            _saveAction?.Invoke(_settings);
        }

        private void GridView1_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            if (e.RowIndex < 0 || e.ColumnIndex != GridView_LinkPosition.Index)
            {
                return;
            }
            var setting = (Random2Setting)GridView1.Rows[e.RowIndex].DataBoundItem;
            if (setting?.LinkPosition == null)
            {
                e.Value = "-";
                return;
            }
            string text = string.Format("{0}{1}", CellUtils.GetExcelColumnName(setting.LinkPosition.Col), setting.LinkPosition.Row);
            if (setting.LinkPosition.Sheet > 0)
            {
                text = string.Format("[第{0}页]", setting.LinkPosition.Sheet + 1) + text;
            }
            e.Value = text;
        }

        private void GridView1_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex < 0 || e.ColumnIndex != GridView_LinkPosition.Index)
            {
                return;
            }
            var setting = (Random2Setting)GridView1.Rows[e.RowIndex].DataBoundItem;
            if (setting?.LinkPosition != null)
            {
                CellUtils.Goto(_cell, setting.LinkPosition);
                CellUtils.SelectRange(_cell, setting.LinkPosition);
                GridView1.Focus();
            }
        }

        private void GridView1_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete)
            {
                ClearSelected();
            }
        }

        private void SelectAllLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            GridView1.SelectAll();
            GridView1.Focus();
        }

        private void ClearLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            ClearSelected();
        }

        private void JianRandom2SettingForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            _closingAction?.Invoke();
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (keyData == Keys.Escape)
            {
                this.Close();
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.TopPanel = new Panel();
            this.AddButton = new Button();
            this.SaveButton = new Button();
            this.BottomPanel = new Panel();
            this.SelectAllLinkLabel = new LinkLabel();
            this.ClearLinkLabel = new LinkLabel();
            this.GridView1 = new DataGridView();
            this.GridView_LinkPosition = new DataGridViewTextBoxColumn();
            this.GridView_LimitedMinValue = new DataGridViewCheckBoxColumn();
            this.GridView_AllowMinValue = new DataGridViewTextBoxColumn();
            this.GridView_AllowMaxValue = new DataGridViewTextBoxColumn();
            this.GridView_LimitedMaxValue = new DataGridViewCheckBoxColumn();
            this.GridView_OverweightMultiples = new DataGridViewTextBoxColumn();
            this.TopPanel.SuspendLayout();
            this.BottomPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.GridView1)).BeginInit();
            this.SuspendLayout();
            // 
            // TopPanel
            // 
            this.TopPanel.Controls.Add(this.AddButton);
            this.TopPanel.Controls.Add(this.SaveButton);
            this.TopPanel.Dock = DockStyle.Top;
            this.TopPanel.Name = "TopPanel";
            this.TopPanel.Size = new Size(560, 30);
            // 
            // AddButton
            // 
            this.AddButton.Location = new Point(5, 3);
            this.AddButton.Name = "AddButton";
            this.AddButton.Size = new Size(104, 23);
            this.AddButton.Text = "添加量值格";
            this.AddButton.UseVisualStyleBackColor = true;
            this.AddButton.Click += new System.EventHandler(this.AddButton_Click);
            // 
            // SaveButton
            // 
            this.SaveButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.SaveButton.BackColor = Color.FromArgb(37, 146, 224);
            this.SaveButton.FlatStyle = FlatStyle.Popup;
            this.SaveButton.ForeColor = Color.White;
            this.SaveButton.Location = new Point(480, 3);
            this.SaveButton.Name = "SaveButton";
            this.SaveButton.Size = new Size(75, 23);
            this.SaveButton.Text = "保存设置";
            this.SaveButton.UseVisualStyleBackColor = false;
            this.SaveButton.Click += new System.EventHandler(this.SaveButton_Click);
            // 
            // BottomPanel
            // 
            this.BottomPanel.Controls.Add(this.SelectAllLinkLabel);
            this.BottomPanel.Controls.Add(this.ClearLinkLabel);
            this.BottomPanel.Dock = DockStyle.Bottom;
            this.BottomPanel.Name = "BottomPanel";
            this.BottomPanel.Size = new Size(560, 26);
            // 
            // SelectAllLinkLabel
            // 
            this.SelectAllLinkLabel.AutoSize = true;
            this.SelectAllLinkLabel.LinkColor = Color.DodgerBlue;
            this.SelectAllLinkLabel.Location = new Point(7, 7);
            this.SelectAllLinkLabel.Name = "SelectAllLinkLabel";
            this.SelectAllLinkLabel.Text = "全选";
            this.SelectAllLinkLabel.LinkClicked += new LinkLabelLinkClickedEventHandler(this.SelectAllLinkLabel_LinkClicked);
            // 
            // ClearLinkLabel
            // 
            this.ClearLinkLabel.AutoSize = true;
            this.ClearLinkLabel.LinkColor = Color.DodgerBlue;
            this.ClearLinkLabel.Location = new Point(42, 7);
            this.ClearLinkLabel.Name = "ClearLinkLabel";
            this.ClearLinkLabel.Text = "清除";
            this.ClearLinkLabel.LinkClicked += new LinkLabelLinkClickedEventHandler(this.ClearLinkLabel_LinkClicked);
            // 
            // GridView1
            // 
            this.GridView1.AllowUserToAddRows = false;
            this.GridView1.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            this.GridView1.BorderStyle = BorderStyle.None;
            this.GridView1.Columns.AddRange(new DataGridViewColumn[] {
                this.GridView_LinkPosition,
                this.GridView_LimitedMinValue,
                this.GridView_AllowMinValue,
                this.GridView_AllowMaxValue,
                this.GridView_LimitedMaxValue,
                this.GridView_OverweightMultiples});
            this.GridView1.Dock = DockStyle.Fill;
            this.GridView1.EditMode = DataGridViewEditMode.EditOnEnter;
            this.GridView1.Name = "GridView1";
            this.GridView1.RowHeadersVisible = false;
            this.GridView1.RowTemplate.Height = 24;
            this.GridView1.CellClick += new DataGridViewCellEventHandler(this.GridView1_CellClick);
            this.GridView1.CellFormatting += new DataGridViewCellFormattingEventHandler(this.GridView1_CellFormatting);
            this.GridView1.KeyDown += new KeyEventHandler(this.GridView1_KeyDown);
            // 
            // GridView_LinkPosition
            // 
            this.GridView_LinkPosition.DefaultCellStyle.BackColor = Color.FromArgb(224, 224, 224);
            this.GridView_LinkPosition.HeaderText = "量值格";
            this.GridView_LinkPosition.Name = "GridView_LinkPosition";
            this.GridView_LinkPosition.ReadOnly = true;
            // 
            // GridView_LimitedMinValue
            // 
            this.GridView_LimitedMinValue.DataPropertyName = "LimitedMinValue";
            this.GridView_LimitedMinValue.FillWeight = 50F;
            this.GridView_LimitedMinValue.HeaderText = "限下限";
            this.GridView_LimitedMinValue.Name = "GridView_LimitedMinValue";
            // 
            // GridView_AllowMinValue
            // 
            this.GridView_AllowMinValue.DataPropertyName = "AllowMinValue";
            this.GridView_AllowMinValue.HeaderText = "最小值";
            this.GridView_AllowMinValue.Name = "GridView_AllowMinValue";
            // 
            // GridView_AllowMaxValue
            // 
            this.GridView_AllowMaxValue.DataPropertyName = "AllowMaxValue";
            this.GridView_AllowMaxValue.HeaderText = "最大值";
            this.GridView_AllowMaxValue.Name = "GridView_AllowMaxValue";
            // 
            // GridView_LimitedMaxValue
            // 
            this.GridView_LimitedMaxValue.DataPropertyName = "LimitedMaxValue";
            this.GridView_LimitedMaxValue.FillWeight = 50F;
            this.GridView_LimitedMaxValue.HeaderText = "限上限";
            this.GridView_LimitedMaxValue.Name = "GridView_LimitedMaxValue";
            // 
            // GridView_OverweightMultiples
            // 
            this.GridView_OverweightMultiples.DataPropertyName = "OverweightMultiples";
            this.GridView_OverweightMultiples.HeaderText = "超差倍数";
            this.GridView_OverweightMultiples.Name = "GridView_OverweightMultiples";
            // 
            // JianRandom2SettingForm
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(560, 300);
            this.Controls.Add(this.GridView1);
            this.Controls.Add(this.BottomPanel);
            this.Controls.Add(this.TopPanel);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "JianRandom2SettingForm";
            this.ShowIcon = false;
            this.Text = "多合格率计算设置";
            this.FormClosing += new FormClosingEventHandler(this.JianRandom2SettingForm_FormClosing);
            this.TopPanel.ResumeLayout(false);
            this.BottomPanel.ResumeLayout(false);
            this.BottomPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.GridView1)).EndInit();
            this.ResumeLayout(false);
        }
    }
}

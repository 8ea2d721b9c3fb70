namespace GarroRa.FormWbs1.Common
{
    using System;
    using System.Windows.Forms;
    using SyroRex.WinForm.Dialogs;
    
    public class EditPartForm : DialogBase
    {
        /// <summary>
        /// 选择回调
        /// </summary>
        private Action<SelectInfoModel> _selectCallback;

        /// <summary>
        /// 回车键处理
        /// </summary>
        protected override bool HandleEnterKey
        {
            get { return false; }
        }

        /// <summary> 
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 初始化form
        /// </summary>
        /// <param name="serial"></param>
        /// <param name="pile"></param>
        /// <param name="pilePart"></param>
        /// <param name="constructDate"></param>
        /// <param name="constructEndDate"></param>
        /// <param name="checkDate"></param>
        /// <param name="selectCallback"></param>
        public EditPartForm(
            int serial,
            string pile,
            string pilePart,
            DateTime? constructDate,
            DateTime? constructEndDate,
            DateTime? checkDate,
            Action<SelectInfoModel> selectCallback)
        {
            this._selectCallback = selectCallback;

            InitializeComponent();

            this.SerialNumber.Value = serial;
            this.SerialNumber.Enabled = false;
            this.PileTextBox.Text = pile;
            this.PilePartTextBox.Text = pilePart;

            this.ConstructDateTimePicker.ShowCheckBox = true;
            this.ConstructDateTimePicker.Format = DateTimePickerFormat.Custom;
            this.ConstructEndDateTimePicker.ShowCheckBox = true;
            this.ConstructEndDateTimePicker.Format = DateTimePickerFormat.Custom;
            this.CheckDateTimePicker.ShowCheckBox = true;
            this.CheckDateTimePicker.Format = DateTimePickerFormat.Custom;
            
            if (constructDate.HasValue)
            {
                this.ConstructDateTimePicker.Value = constructDate.Value;
                this.ConstructDateTimePicker.CustomFormat = DateTimeFormat;
            }
            else
            {
                this.ConstructDateTimePicker.Checked = false;
                this.ConstructDateTimePicker.CustomFormat = " ";
            }
            if (constructEndDate.HasValue)
            {
                this.ConstructEndDateTimePicker.Value = constructEndDate.Value;
                this.ConstructEndDateTimePicker.CustomFormat = DateTimeFormat;
            }
            else
            {
                this.ConstructEndDateTimePicker.Checked = false;
                this.ConstructEndDateTimePicker.CustomFormat = " ";
            }
            if (checkDate.HasValue)
            {
                this.CheckDateTimePicker.Value = checkDate.Value;
                this.CheckDateTimePicker.CustomFormat = DateTimeFormat;
            }
            else
            {
                this.CheckDateTimePicker.Checked = false;
                this.CheckDateTimePicker.CustomFormat = " ";
            }
        }

        /// <summary>
        /// 日期时间格式
        /// </summary>
        private const string DateTimeFormat = "yyyy.MM.dd";

        private void DateTimePicker_ValueChanged(object sender, EventArgs e)
        {
            DateTimePicker dateTimePicker = sender as DateTimePicker;
            if (dateTimePicker.Checked)
            {
                dateTimePicker.CustomFormat = DateTimeFormat;
            }
            else
            {
                dateTimePicker.CustomFormat = " ";
            }
        }

        private void OkButton_Click(object sender, EventArgs e)
        {
            string pile = this.PileTextBox.Text.Trim();
            bool pileEnable = this.PileEnable.Checked;
            string pilePart = this.PilePartTextBox.Text.Trim();
            bool pilePartEnable = this.PilePartEnable.Checked;
            DateTime? constructDate = this.ConstructDateTimePicker.Checked
                ? (DateTime?)this.ConstructDateTimePicker.Value.Date
                : null;
            DateTime? constructEndDate = this.ConstructEndDateTimePicker.Checked
                ? (DateTime?)this.ConstructEndDateTimePicker.Value.Date
                : null;
            DateTime? checkDate = this.CheckDateTimePicker.Checked
                ? (DateTime?)this.CheckDateTimePicker.Value.Date
                : null;

            // 如果选择了施工结束日期，那么施工开始日期也必须填写
            // 如果选择了施工结束日期，那么施工开始日期不能大于施工结束日期
            if (constructEndDate.HasValue && !constructDate.HasValue)
            {
                MessageBox.Show("请填写施工开始日期");
            }
            else if (constructDate.HasValue && constructEndDate.HasValue && constructEndDate.Value < constructDate.Value)
            {
                MessageBox.Show("施工结束日期不能小于施工开始日期");
            }
            else
            {
                SelectInfoModel info = new SelectInfoModel
                {
                    Pile = pile,
                    PilePart = pilePart,
                    ConstructDate = constructDate,
                    ConstructEndDate = constructEndDate,
                    CheckDate = checkDate,
                    PileEnable = pileEnable,
                    PilePartEnable = pilePartEnable
                };
                _selectCallback(info);
            }
        }

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// 必需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EditPartForm));
            this.TreeViewNodeImageList = new System.Windows.Forms.ImageList(this.components);
            this.panel1 = new System.Windows.Forms.Panel();
            this.PilePartEnable = new System.Windows.Forms.CheckBox();
            this.PileEnable = new System.Windows.Forms.CheckBox();
            this.ConstructEndDateTimePicker = new System.Windows.Forms.DateTimePicker();
            this.CheckDateTimePicker = new System.Windows.Forms.DateTimePicker();
            this.ConstructDateTimePicker = new System.Windows.Forms.DateTimePicker();
            this.label6 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.PilePartTextBox = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.PileTextBox = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.OkButton = new System.Windows.Forms.Button();
            this.SerialNumber = new System.Windows.Forms.NumericUpDown();
            this.label1 = new System.Windows.Forms.Label();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.SerialNumber)).BeginInit();
            this.SuspendLayout();
            // 
            // TreeViewNodeImageList
            // 
            this.TreeViewNodeImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("TreeViewNodeImageList.ImageStream")));
            this.TreeViewNodeImageList.TransparentColor = System.Drawing.Color.Transparent;
            this.TreeViewNodeImageList.Images.SetKeyName(0, "Bu");
            this.TreeViewNodeImageList.Images.SetKeyName(1, "Zhi");
            this.TreeViewNodeImageList.Images.SetKeyName(2, "Xiang");
            this.TreeViewNodeImageList.Images.SetKeyName(3, "Jian");
            this.TreeViewNodeImageList.Images.SetKeyName(4, "Shi");
            this.TreeViewNodeImageList.Images.SetKeyName(5, "Folder");
            this.TreeViewNodeImageList.Images.SetKeyName(6, "Process");
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.PilePartEnable);
            this.panel1.Controls.Add(this.PileEnable);
            this.panel1.Controls.Add(this.ConstructEndDateTimePicker);
            this.panel1.Controls.Add(this.CheckDateTimePicker);
            this.panel1.Controls.Add(this.ConstructDateTimePicker);
            this.panel1.Controls.Add(this.label6);
            this.panel1.Controls.Add(this.label5);
            this.panel1.Controls.Add(this.PilePartTextBox);
            this.panel1.Controls.Add(this.label4);
            this.panel1.Controls.Add(this.PileTextBox);
            this.panel1.Controls.Add(this.label3);
            this.panel1.Controls.Add(this.OkButton);
            this.panel1.Controls.Add(this.SerialNumber);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(584, 261);
            this.panel1.TabIndex = 2;
            // 
            // PilePartEnable
            // 
            this.PilePartEnable.AutoSize = true;
            this.PilePartEnable.Checked = true;
            this.PilePartEnable.CheckState = System.Windows.Forms.CheckState.Checked;
            this.PilePartEnable.Location = new System.Drawing.Point(500, 92);
            this.PilePartEnable.Name = "PilePartEnable";
            this.PilePartEnable.Size = new System.Drawing.Size(15, 14);
            this.PilePartEnable.TabIndex = 18;
            this.PilePartEnable.UseVisualStyleBackColor = true;
            // 
            // PileEnable
            // 
            this.PileEnable.AutoSize = true;
            this.PileEnable.Checked = true;
            this.PileEnable.CheckState = System.Windows.Forms.CheckState.Checked;
            this.PileEnable.Location = new System.Drawing.Point(500, 59);
            this.PileEnable.Name = "PileEnable";
            this.PileEnable.Size = new System.Drawing.Size(15, 14);
            this.PileEnable.TabIndex = 17;
            this.PileEnable.UseVisualStyleBackColor = true;
            // 
            // ConstructEndDateTimePicker
            // 
            this.ConstructEndDateTimePicker.Location = new System.Drawing.Point(369, 122);
            this.ConstructEndDateTimePicker.Name = "ConstructEndDateTimePicker";
            this.ConstructEndDateTimePicker.ShowCheckBox = true;
            this.ConstructEndDateTimePicker.Size = new System.Drawing.Size(122, 21);
            this.ConstructEndDateTimePicker.TabIndex = 16;
            this.ConstructEndDateTimePicker.ValueChanged += DateTimePicker_ValueChanged;
            // 
            // CheckDateTimePicker
            // 
            this.CheckDateTimePicker.Location = new System.Drawing.Point(231, 154);
            this.CheckDateTimePicker.Name = "CheckDateTimePicker";
            this.CheckDateTimePicker.ShowCheckBox = true;
            this.CheckDateTimePicker.Size = new System.Drawing.Size(122, 21);
            this.CheckDateTimePicker.TabIndex = 15;
            this.CheckDateTimePicker.ValueChanged += DateTimePicker_ValueChanged;
            // 
            // ConstructDateTimePicker
            // 
            this.ConstructDateTimePicker.Location = new System.Drawing.Point(231, 122);
            this.ConstructDateTimePicker.Name = "ConstructDateTimePicker";
            this.ConstructDateTimePicker.ShowCheckBox = true;
            this.ConstructDateTimePicker.Size = new System.Drawing.Size(122, 21);
            this.ConstructDateTimePicker.TabIndex = 14;
            this.ConstructDateTimePicker.ValueChanged += DateTimePicker_ValueChanged;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(160, 159);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(65, 12);
            this.label6.TabIndex = 13;
            this.label6.Text = "检验日期：";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(160, 128);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(65, 12);
            this.label5.TabIndex = 12;
            this.label5.Text = "施工日期：";
            // 
            // PilePartTextBox
            // 
            this.PilePartTextBox.Location = new System.Drawing.Point(231, 87);
            this.PilePartTextBox.Name = "PilePartTextBox";
            this.PilePartTextBox.Size = new System.Drawing.Size(260, 21);
            this.PilePartTextBox.TabIndex = 11;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(28, 92);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(197, 12);
            this.label4.TabIndex = 10;
            this.label4.Text = "部位(桩号、桩孔号、构建编号等)：";
            // 
            // PileTextBox
            // 
            this.PileTextBox.Location = new System.Drawing.Point(231, 56);
            this.PileTextBox.Name = "PileTextBox";
            this.PileTextBox.Size = new System.Drawing.Size(260, 21);
            this.PileTextBox.TabIndex = 9;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(148, 61);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(77, 12);
            this.label3.TabIndex = 8;
            this.label3.Text = "桩号及部位：";
            // 
            // OkButton
            // 
            this.OkButton.AutoSize = true;
            this.OkButton.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(37)))), ((int)(((byte)(146)))), ((int)(((byte)(224)))));
            this.OkButton.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.OkButton.ForeColor = System.Drawing.SystemColors.ButtonHighlight;
            this.OkButton.Location = new System.Drawing.Point(231, 194);
            this.OkButton.Name = "OkButton";
            this.OkButton.Size = new System.Drawing.Size(87, 28);
            this.OkButton.TabIndex = 5;
            this.OkButton.Text = "确定";
            this.OkButton.UseVisualStyleBackColor = false;
            this.OkButton.Click += OkButton_Click;
            // 
            // SerialNumber
            // 
            this.SerialNumber.Location = new System.Drawing.Point(231, 24);
            this.SerialNumber.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.SerialNumber.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.SerialNumber.Name = "SerialNumber";
            this.SerialNumber.Size = new System.Drawing.Size(52, 21);
            this.SerialNumber.TabIndex = 2;
            this.SerialNumber.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(184, 29);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(41, 12);
            this.label1.TabIndex = 3;
            this.label1.Text = "批次：";
            // 
            // EditPartForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(584, 261);
            this.Controls.Add(this.panel1);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(500, 200);
            this.Name = "EditPartForm";
            this.ShowIcon = false;
            this.Text = "批次属性";
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.SerialNumber)).EndInit();
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.ImageList TreeViewNodeImageList;
        private Panel panel1;
        private Button OkButton;
        private NumericUpDown SerialNumber;
        private Label label1;
        private TextBox PileTextBox;
        private Label label3;
        private TextBox PilePartTextBox;
        private Label label4;
        private Label label5;
        private Label label6;
        private DateTimePicker ConstructEndDateTimePicker;
        private DateTimePicker CheckDateTimePicker;
        private DateTimePicker ConstructDateTimePicker;
        private CheckBox PilePartEnable;
        private CheckBox PileEnable;


        /// <summary>
        /// 选择信息类
        /// </summary>
        public class SelectInfoModel
        {
            /// <summary>
            /// 桩号
            /// </summary>
            public string Pile { get; set; }

            /// <summary>
            /// 桩号是否输出
            /// </summary>
            public bool PileEnable { get; set; }

            /// <summary>
            /// 桩号部位
            /// </summary>
            public string PilePart { get; set; }

            /// <summary>
            /// 桩号部位是否输出
            /// </summary>
            public bool PilePartEnable { get; set; }

            /// <summary>
            /// 施工日期
            /// </summary>
            public DateTime? ConstructDate { get; set; }

            /// <summary>
            /// 施工结束日期
            /// </summary>
            public DateTime? ConstructEndDate { get; set; }

            /// <summary>
            /// 抽检日期
            /// </summary>
            public DateTime? CheckDate { get; set; }
        }
    }
}

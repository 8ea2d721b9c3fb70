using SyroRex.Bus;
using SyroRex.Delegates;
using SyroRex.Logging;
using System;
using System.Windows.Forms;

namespace GarroRa.Forms2.Common
{
    /// <summary>
    /// 中间区域显示 Excel 表格的窗体。在表格上双击或按键（想要编辑）时执行 readonlyAction，
    /// 由调用方提示新建后再编辑。
    /// </summary>
    public class ExcelForm : Form
    {
        private readonly Control _excelFormControl;
        private readonly XAction _readonlyAction;
        private readonly ILog _log;

        public ExcelForm(string title, Control excelFormControl, ICommandSender commandSender, IEventPublisher eventPublisher, ILog log, XAction readonlyAction)
        {
            _excelFormControl = excelFormControl;
            _readonlyAction = readonlyAction;
            _log = log;
            InitializeComponent();
            this.Text = title;

            _excelFormControl.Dock = DockStyle.Fill;
            _excelFormControl.DoubleClick += ExcelFormControl_EditAttempt;
            _excelFormControl.KeyDown += ExcelFormControl_EditAttempt;
            this.Controls.Add(_excelFormControl);
        }

        /// <summary>
        /// 出错时只记日志，表格保持打开
        /// </summary>
        private void ExcelFormControl_EditAttempt(object sender, EventArgs e)
        {
            try
            {
                _readonlyAction?.Invoke();
            }
            catch (Exception ex)
            {
                _log?.Error(ex);
            }
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(800, 600);
            this.Name = "ExcelForm";
            this.ResumeLayout(false);
        }
    }
}

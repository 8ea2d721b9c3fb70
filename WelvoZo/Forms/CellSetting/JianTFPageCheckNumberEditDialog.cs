/*
 * Lets the user choose one of three sampling options for a page and reports the choice as two
 * flags. The constructor selects the reserve option when isReserve is set, otherwise full or
 * not-full by isFull; Submit, from the confirm button or EnterHandler, copies the radio states
 * into the fields and sets DialogResult to OK.
 */
using System;
using System.Windows.Forms;

namespace WelvoZo.Forms.CellSetting
{
    public partial class JianTFPageCheckNumberEditDialog : SyroRex.WinForm.Dialogs.DialogBase
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public JianTFPageCheckNumberEditDialog(bool isFull, bool isReserve)
        {
            InitializeComponent();
            // isReserve takes precedence over isFull; passing both true selects
            // IsReserveRadioButton.
            if (isReserve)
            {
                IsReserveRadioButton.Checked = true;
            }
            else
            {
                if (isFull)
                {
                    IsFullRadioButton.Checked = true;
                }
                else
                {
                    NotFullRadioButton.Checked = true;
                    
                }
            }
        }
        bool _isFull;
        bool _isReserve;

        void Submit()
        {
            // Choosing NotFullRadioButton leaves both flags false.
            _isFull = IsFullRadioButton.Checked;
            _isReserve = IsReserveRadioButton.Checked;
            this.DialogResult = DialogResult.OK;
        }

        
        private void JianTFPageCheckNumberEditDialog_Shown(object sender, EventArgs e)
        {
            
        }

        private void button1_Click(object sender, EventArgs e)
        {
            Submit();
        }
        protected override void EnterHandler()
        {
            Submit();
        }
        /// <summary>
        /// 是否全数检查
        /// </summary>
        public bool IsCheckFull { get { return _isFull; } }

        public bool IsReserve { get { return _isReserve; } }
    }
}

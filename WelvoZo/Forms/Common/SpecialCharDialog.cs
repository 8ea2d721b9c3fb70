/*
 * Dialog that shows characters in tabs and passes a character to a caller-supplied callback when a
 * mouse button is released over it. Tabs come from the SpecialChars resource split on "//". In
 * each section the first line is the tab title and the rest are rows of characters. When the split
 * yields no sections, a built-in single tab is used instead. Character labels are created the
 * first time a tab is shown or selected. An optional button copies and registers a font file and
 * runs an installer program.
 */
using System;
using System.IO;
using System.Windows.Forms;
using SyroRex.Utils;
using System.Runtime.InteropServices;
using SyroRex.Exceptions;
using WelvoZo.Properties;

namespace WelvoZo.Forms.Common
{
    public partial class SpecialCharDialog : Form
    {
        /// <summary>
        /// Last character the mouse entered. It is what Label_MouseUp sends to the callback.
        /// </summary>
        string _specialChar;
        private string _specialCharInstallExeFilePath;
        private Action<string> _selectCharAction;

        private string _specialCharSystemFilePath;

        private string _specialCharSourceFilePath;

        public SpecialCharDialog(Action<string> selectCharAction, string specialCharInstallExeFilePath = null,string specialCharSystemFilePath =null, string specialCharSourceFilePath = null)
        {
            this._selectCharAction = selectCharAction;
            this._specialCharInstallExeFilePath = specialCharInstallExeFilePath;
            this._specialCharSystemFilePath = specialCharSystemFilePath;

            this._specialCharSourceFilePath = specialCharSourceFilePath;

            InitializeComponent();            

            // The install button appears only when an installer path was given. The font paths
            // alone do not make it visible.
            this.InstallCharButton.Visible = !string.IsNullOrEmpty(this._specialCharInstallExeFilePath);
            LoadTab();
        }

        private void LoadTab()
        {
            string resourceStr = Resources.SpecialChars;
            // Each "//" section becomes one tab. RemoveEmptyEntries drops the empty piece before a
            // leading "//".
            string[] tabArr = resourceStr.Split(new string[] { "//" }, StringSplitOptions.RemoveEmptyEntries);
            if (CollectionUtils.HasLength(tabArr))
            {
                for (int i = 0; i < tabArr.Length; i++)
                {
                    // The first "\r\n" separates the title from the characters. For
                    // "Math\r\n+-\r\nxy", the title is "Math" and the Tag is "\r\n+-\r\nxy", whose
                    // leading line break is trimmed later in LoadTabChars.
                    int line1Index = tabArr[i].IndexOf("\r\n");
                    string tabTile = tabArr[i].Substring(0, line1Index);
                    string tabCharsStr = tabArr[i].Substring(line1Index, tabArr[i].Length - line1Index);
                    var tabPage = new TabPage(tabTile);
                    tabPage.Tag = tabCharsStr;
                    this.tabControl1.TabPages.Add(tabPage);
                }
            }
               
            else {
                string specialChars = "Φ§∪∩№☉♀♂☆★○●◎◇◆□■△▲◢◣◤◥※↑↓←→↖↗↘↙√＋－×÷±＜＞≤≥≈≠∽≌≮≯⊙μ∴∥⊥≡∷∑∝∞∫∮⊕Ω\uE28A\uE28B";
                var tabPage = new TabPage("特殊符号");
                tabPage.Tag = specialChars;
                this.tabControl1.TabPages.Add(tabPage);

            }

        }

        //在面板中显示字符
        private void AddCharsToPanel(string aChars, Panel panel)
        {
            // Cells are 30 pixels wide with a 1-pixel gap, so the pitch is 31. The third character
            // of a row sits at left 1+2*31=63, and the second row starts at top 32.
            int aTop = 1;
            int aLeft = 1;
            panel.Controls.Clear();
            char[] allChars = aChars.ToCharArray();
            int labSize = 30;
            for (int i = 0; i < allChars.Length; i++)
            {
                char aChar = allChars[i];
                // Carriage returns are skipped, so "\r\n" and "\n" both end a row.
                if (aChar == '\r') { continue; }
                if (aChar != '\n')
                {
                    //添加特殊符
                    Label label = new Label();
                    label.BackColor = System.Drawing.Color.White;
                    label.Left = aLeft;
                    label.Top = aTop;
                    label.TabIndex = 8;
                    label.Size = new System.Drawing.Size(labSize, labSize);
                    label.Font = new System.Drawing.Font(label.Font.FontFamily, 15);

                    //特殊字符
                    label.Padding = new System.Windows.Forms.Padding(0, 3, 0, 3);
                    label.Text = aChar.ToString();
                    // A space still takes a cell but gets no hover or click handlers. It can
                    // therefore pad a row without ever being selected.
                    if (aChar != ' ')
                    {
                        label.MouseUp += Label_MouseUp;
                        label.MouseEnter += lbl_MouseEnter;
                        label.MouseLeave += btn_MouseLeave;
                    }
                    panel.Controls.Add(label);
                }

                //换行，加载下一行
                if (aChar == '\n')
                {
                    aTop = aTop + labSize + 1;
                    aLeft = 1;
                }
                else
                {
                    //偏移
                    aLeft = aLeft + labSize + 1;
                }

            }
        }

        private void LoadTabChars(TabPage tabPage)
        {
            // Builds the panel only once per tab. Later visits reuse the labels already created.
            if (tabPage.Controls.Count == 0)
            {
                //tabPage上加入Label展示
                string tabChars = (string)tabPage.Tag;
                var panel = new System.Windows.Forms.Panel();
                panel.Dock = System.Windows.Forms.DockStyle.Fill;
                panel.AutoScroll = true;
                // Trim removes the line break left after the title, which would otherwise produce
                // an empty first row.
                AddCharsToPanel(tabChars.Trim(), panel);
                tabPage.Controls.Add(panel);
            }
        }

        private void lbl_MouseEnter(object sender, EventArgs e)
        {
            Label label = sender as Label;
            //鼠标移入颜色为黄绿色
            label.BackColor = System.Drawing.Color.GreenYellow;

            //展示目前所选
            lblShow.Text = label.Text;
            // Hovering both previews the character and makes it the one that the next mouse-up
            // sends.
            _specialChar = label.Text;
        }
        private void btn_MouseLeave(object sender, EventArgs e)
        {
            Label label = sender as Label;
            //鼠标移开颜色为白色
            label.BackColor = System.Drawing.Color.White;
        }

        private void Label_MouseUp(object sender, MouseEventArgs e)
        {
            // Nothing is sent before any label has been hovered.
            if (!string.IsNullOrEmpty(_specialChar))
            {
                //输出
                _selectCharAction(_specialChar);
            }          
        }


        private void SpecialCharDialog_Shown(object sender, EventArgs e)
        {
            //加载当前Tab的字符
            LoadTabChars(tabControl1.SelectedTab);
        }

        private void tabControl1_SelectedIndexChanged(object sender, EventArgs e)
        {
            //加载当前Tab的字符
            LoadTabChars(tabControl1.SelectedTab);
        }

        [System.Runtime.InteropServices.DllImport("kernel32.dll", SetLastError = true)]
        private static extern int WriteProfileString(string lpszSection,
                                              string lpszKeyName, string lpszString);
        [DllImport("gdi32")]
       public  static extern int AddFontResource(string lpFileName);

        /// <summary>
        /// Three optional steps. First, copy the font from the source path if it is not yet at the
        /// system path. Next, register the file with AddFontResource and write its base name as the
        /// "EUDC(TrueType)" entry of the "fonts" profile section. Last, run the installer and block
        /// until it exits. File.Exists returns false for null paths, so each missing path skips its
        /// step. Any failure is rethrown as BizException with the original message.
        /// </summary>
        private void InstallCharButton_Click(object sender, EventArgs e)
        {
            try
            {
                if (this._specialCharSourceFilePath != null && this._specialCharSystemFilePath != null
                    && File.Exists(this._specialCharSourceFilePath) && !File.Exists(this._specialCharSystemFilePath))
                {
                    File.Copy(this._specialCharSourceFilePath, this._specialCharSystemFilePath);
                }

                if (File.Exists(this._specialCharSystemFilePath))
                {
                    var fontString = Path.GetFileNameWithoutExtension(this._specialCharSystemFilePath);
                    //首先将该字体Add到资源中
                    var result = AddFontResource(this._specialCharSystemFilePath);
                    //fonts为注册表的ttf字体文件路径
                    //EUDC(TrueType)为字体名称
                    result = WriteProfileString("fonts", "EUDC(TrueType)", fontString);
                }

                if (File.Exists(this._specialCharInstallExeFilePath))
                {                    
                    using (System.Diagnostics.Process p = System.Diagnostics.Process.Start(this._specialCharInstallExeFilePath))
                    {
                        p.WaitForExit();
                    }
                }
                
            }
            catch (Exception ex)
            {
                throw new BizException("字符安装异常:" + ex.Message);
            }
          
        }

        private void CloseButton_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}

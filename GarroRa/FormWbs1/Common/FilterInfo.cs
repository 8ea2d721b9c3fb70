/*
 * Shows a dialog where the user picks templates from a checked list and sets two state filters,
 * then narrows a document list to the documents whose template is picked and whose state passes
 * those filters. The constructor fills the list from the templates and keeps the document list and
 * the callback. okbtn_Click turns the checked titles into template Ids, walks the documents
 * applying the state rules, and hands the result to the callback. The select-all and invert
 * buttons only change check marks, so they affect the result only on the next confirm click.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using GarroRa.Models;

namespace GarroRa.FormWbs1.Common
{
    /// <summary>
    /// Filters documents by template and by state before they are submitted for signing. The result
    /// goes to the callback, and the dialog does not close itself.
    /// </summary>
    public class FilterInfo : Form
    {
        /// <summary>
        /// 文档过滤后回调
        /// </summary>
        Action<List<InfoModel>> _selectCallback;
        private Button okbtn;
        private CheckedListBox checkedListBox1;
        private Label label1;
        private CheckBox checkBox1;
        private CheckBox checkBox2;
        private Button allchecked;
        private Button backchecked;
        /// <summary>
        /// These start as empty lists but are replaced by the constructor with the caller's own
        /// list references. Changes the caller makes to those lists before a click are therefore
        /// seen by okbtn_Click.
        /// </summary>
        List<MbNodeModel> _mbList = new List<MbNodeModel>();
        List<InfoModel> _infoList = new List<InfoModel>();
        private IContainer components = null;

        /// <summary>
        /// Every template is listed by its title and starts checked, so with no changes all
        /// templates take part.
        /// </summary>
        public FilterInfo(List<MbNodeModel> mbList, List<InfoModel> infoList, Action<List<InfoModel>> selectCallback)
        {
            InitializeComponent();
            foreach (MbNodeModel mb in mbList)
            {
                // Items are stored as plain title strings, not as template objects, which is why
                // okbtn_Click has to look each template up again by its title.
                checkedListBox1.Items.Add(mb.Title, true);
            }
            _mbList = mbList;
            _infoList = infoList;
            _selectCallback = selectCallback;
        }

        private void okbtn_Click(object sender, EventArgs e)
        {
            List<InfoModel> infoModels = new List<InfoModel>();
            // Collects the Ids of the checked templates, each Id at most once.
            List<long> mbids = new List<long>();
            foreach (object item in this.checkedListBox1.CheckedItems)
            {
                // A checked item is matched back to its template by title. When two templates
                // share a title, Find returns the first, so only that template's Id is used.
                long mbid = _mbList.Find(x => x.Title == item.ToString()).Id;
                // Duplicate titles resolve to the same first template, so without this check its
                // Id would be added once per matching item. For example, two checked items titled
                // "A" give one Id, not two.
                if (!mbids.Contains(mbid))
                {
                    mbids.Add(mbid);
                }
            }
            // State rules: both boxes checked drops Submitting, Submitted and SigntrueCompleted.
            // Only checkBox1 drops Submitting and Submitted. Only checkBox2 drops SigntrueCompleted.
            // Neither box drops nothing.
            foreach (InfoModel info in _infoList)
            {
                // A document whose template is not checked is skipped whatever its state. With no
                // template checked, nothing matches, so the empty-result message appears.
                if (mbids.Contains(info.MbNodeId))
                {
                    if (checkBox1.Checked && checkBox2.Checked)
                    {
                        if (info.State != InfoState.Submitting && info.State != InfoState.Submitted && info.State != InfoState.SigntrueCompleted)
                        {
                            infoModels.Add(info);
                        }
                    }
                    else if (checkBox1.Checked)
                    {
                        if (info.State != InfoState.Submitting && info.State != InfoState.Submitted)
                        {
                            infoModels.Add(info);
                        }
                    }
                    else if (checkBox2.Checked)
                    {
                        if (info.State != InfoState.SigntrueCompleted)
                        {
                            infoModels.Add(info);
                        }
                    }
                    else
                    {
                        infoModels.Add(info);
                    }
                }
            }
            // The callback runs only for a non-empty result. An empty result shows a message and
            // leaves the dialog open.
            if (infoModels.Count > 0)
            {
                // Each click rebuilds the result from the full document list, so clicking again
                // after changing the checks gives a fresh list rather than narrowing the previous
                // one.
                _selectCallback.Invoke(infoModels);
            }
            else
            {
                MessageBox.Show("帅选结果为空，请重新帅选");
            }
        }
        /// <summary>
        /// 全选
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void allchecked_Click(object sender, EventArgs e)
        {
            // With an empty list this does nothing.
            if (this.checkedListBox1.Items.Count > 0)
            {
                for (int i = 0; i < this.checkedListBox1.Items.Count; i++)
                {
                    if (!this.checkedListBox1.GetItemChecked(i))
                        this.checkedListBox1.SetItemChecked(i, true);//选中状态
                }
            }
        }
        /// <summary>
        /// 反选
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void backchecked_Click(object sender, EventArgs e)
        {
            if (this.checkedListBox1.Items.Count > 0)
            {
                for (int i = 0; i < this.checkedListBox1.Items.Count; i++)
                {
                    // Each item's check state is flipped.
                    if (this.checkedListBox1.GetItemChecked(i))
                        this.checkedListBox1.SetItemChecked(i, false);
                    else
                        this.checkedListBox1.SetItemChecked(i, true);
                }
            }
        }

        /// <summary>
        /// The components container is disposed only when disposing is true. The base call then
        /// releases the form and its controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds and places the controls. Both state boxes start checked, so by default the result
        /// drops Submitting, Submitted and SigntrueCompleted documents.
        /// </summary>
        private void InitializeComponent()
        {
            this.okbtn = new System.Windows.Forms.Button();
            this.checkedListBox1 = new System.Windows.Forms.CheckedListBox();
            this.label1 = new System.Windows.Forms.Label();
            this.checkBox1 = new System.Windows.Forms.CheckBox();
            this.checkBox2 = new System.Windows.Forms.CheckBox();
            this.allchecked = new System.Windows.Forms.Button();
            this.backchecked = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // okbtn
            // 
            this.okbtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.okbtn.AutoSize = true;
            this.okbtn.BackColor = System.Drawing.Color.FromArgb(37, 146, 224);
            this.okbtn.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.okbtn.ForeColor = System.Drawing.SystemColors.ButtonHighlight;
            this.okbtn.Location = new System.Drawing.Point(487, 251);
            this.okbtn.Name = "okbtn";
            this.okbtn.Size = new System.Drawing.Size(88, 28);
            this.okbtn.TabIndex = 0;
            this.okbtn.Text = "确认筛选";
            this.okbtn.UseVisualStyleBackColor = false;
            this.okbtn.Click += new System.EventHandler(this.okbtn_Click);
            // 
            // checkedListBox1
            // 
            this.checkedListBox1.FormattingEnabled = true;
            this.checkedListBox1.Location = new System.Drawing.Point(13, 50);
            this.checkedListBox1.Name = "checkedListBox1";
            this.checkedListBox1.Size = new System.Drawing.Size(562, 196);
            this.checkedListBox1.TabIndex = 1;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(13, 27);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(113, 12);
            this.label1.TabIndex = 2;
            this.label1.Text = "选择提交签章的模版";
            // 
            // checkBox1
            // 
            this.checkBox1.AutoSize = true;
            this.checkBox1.Checked = true;
            this.checkBox1.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBox1.Location = new System.Drawing.Point(13, 257);
            this.checkBox1.Name = "checkBox1";
            this.checkBox1.Size = new System.Drawing.Size(84, 16);
            this.checkBox1.TabIndex = 3;
            this.checkBox1.Text = "过滤已提交";
            this.checkBox1.UseVisualStyleBackColor = true;
            // 
            // checkBox2
            // 
            this.checkBox2.AutoSize = true;
            this.checkBox2.Checked = true;
            this.checkBox2.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBox2.Location = new System.Drawing.Point(116, 257);
            this.checkBox2.Name = "checkBox2";
            this.checkBox2.Size = new System.Drawing.Size(84, 16);
            this.checkBox2.TabIndex = 3;
            this.checkBox2.Text = "过滤已完成";
            this.checkBox2.UseVisualStyleBackColor = true;
            // 
            // allchecked
            // 
            this.allchecked.BackColor = System.Drawing.Color.FromArgb(37, 146, 224);
            this.allchecked.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.allchecked.ForeColor = System.Drawing.Color.White;
            this.allchecked.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.allchecked.Location = new System.Drawing.Point(448, 22);
            this.allchecked.Name = "allchecked";
            this.allchecked.Size = new System.Drawing.Size(60, 23);
            this.allchecked.TabIndex = 4;
            this.allchecked.Text = "全选";
            this.allchecked.UseVisualStyleBackColor = false;
            this.allchecked.Click += new System.EventHandler(this.allchecked_Click);
            // 
            // backchecked
            // 
            this.backchecked.BackColor = System.Drawing.Color.FromArgb(37, 146, 224);
            this.backchecked.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.backchecked.ForeColor = System.Drawing.Color.White;
            this.backchecked.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.backchecked.Location = new System.Drawing.Point(514, 22);
            this.backchecked.Name = "backchecked";
            this.backchecked.Size = new System.Drawing.Size(60, 23);
            this.backchecked.TabIndex = 5;
            this.backchecked.Text = "反选";
            this.backchecked.UseVisualStyleBackColor = false;
            this.backchecked.Click += new System.EventHandler(this.backchecked_Click);
            // 
            // FilterInfo
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(586, 291);
            this.Controls.Add(this.backchecked);
            this.Controls.Add(this.allchecked);
            this.Controls.Add(this.checkBox2);
            this.Controls.Add(this.checkBox1);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.checkedListBox1);
            this.Controls.Add(this.okbtn);
            this.Name = "FilterInfo";
            this.ShowIcon = false;
            this.Text = "提交签章筛选";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}

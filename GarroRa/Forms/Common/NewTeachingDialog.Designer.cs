using SyroRex.WinForm.Dialogs;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace GarroRa.Forms.Common
{
    public class NewTeachingDialog : DialogBase
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private const string TeacherPath = "\\teacher";//新手教学路径

        public NewTeachingDialog()
        {
            InitializeComponent();
            ReadPlayList();
        }

        private void AddSongsToList(System.IO.FileInfo fileInfo)
        {
            SongsInfo songInfo = new SongsInfo(fileInfo);
            lstNewTeacherPlayList.Items.Add(songInfo);
            WMPLib.IWMPMedia media = awmNewTeacher.newMedia(songInfo.FilePath);
            awmNewTeacher.currentPlaylist.appendItem(media);
        }

        private void ReadPlayList()
        {
            string filePath = System.Windows.Forms.Application.StartupPath + TeacherPath;
            try
            {
                System.IO.DirectoryInfo direction = new System.IO.DirectoryInfo(filePath);
                System.IO.FileInfo[] files = direction.GetFiles();
                if (files == null || files.Length == 0)
                    return;
                lstNewTeacherPlayList.BeginUpdate();
                System.IO.DirectoryInfo root = new System.IO.DirectoryInfo(filePath);

                foreach (System.IO.FileInfo file in root.GetFiles())
                {
                    AddSongsToList(file);
                }
                lstNewTeacherPlayList.EndUpdate();
                PlayTeacherIndex(0);
            }
            catch (Exception)
            {
            }
        }

        private void LstNewTeacherPlayList_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            int index = lstNewTeacherPlayList.IndexFromPoint(e.Location);
            PlayTeacherIndex(index);
        }

        private void PlayTeacherIndex(int index)
        {
            if (index == -1)
                return;
            awmNewTeacher.URL = ((SongsInfo)lstNewTeacherPlayList.Items[index]).FilePath;
            awmNewTeacher.Ctlcontrols.play();
            lstNewTeacherPlayList.SelectedIndex = index;
        }

        public class SongsInfo
        {
            public string FileName { get; set; }
            public string FilePath { get; set; }

            public SongsInfo(System.IO.FileInfo fileInfo)
            {
                FileName = fileInfo.Name;
                FilePath = fileInfo.FullName;
            }

            public override string ToString()
            {
                return FileName;
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NewTeachingDialog));
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.awmNewTeacher = new AxWMPLib.AxWindowsMediaPlayer();
            this.lstNewTeacherPlayList = new System.Windows.Forms.ListBox();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.awmNewTeacher)).BeginInit();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.awmNewTeacher);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.lstNewTeacherPlayList);
            this.splitContainer1.Size = new System.Drawing.Size(1072, 654);
            this.splitContainer1.SplitterDistance = 871;
            this.splitContainer1.TabIndex = 0;
            // 
            // awmNewTeacher
            // 
            this.awmNewTeacher.Dock = System.Windows.Forms.DockStyle.Fill;
            this.awmNewTeacher.Enabled = true;
            this.awmNewTeacher.Location = new System.Drawing.Point(0, 0);
            this.awmNewTeacher.Name = "awmNewTeacher";
            this.awmNewTeacher.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("awmNewTeacher.OcxState")));
            this.awmNewTeacher.Size = new System.Drawing.Size(871, 654);
            this.awmNewTeacher.TabIndex = 0;
            // 
            // lstNewTeacherPlayList
            // 
            this.lstNewTeacherPlayList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lstNewTeacherPlayList.FormattingEnabled = true;
            this.lstNewTeacherPlayList.ItemHeight = 12;
            this.lstNewTeacherPlayList.Location = new System.Drawing.Point(0, 0);
            this.lstNewTeacherPlayList.Name = "lstNewTeacherPlayList";
            this.lstNewTeacherPlayList.Size = new System.Drawing.Size(197, 654);
            this.lstNewTeacherPlayList.TabIndex = 0;
            this.lstNewTeacherPlayList.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.LstNewTeacherPlayList_MouseDoubleClick);
            // 
            // NewTeachingDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1072, 654);
            this.Controls.Add(this.splitContainer1);
            this.Name = "NewTeachingDialog";
            this.Text = "新手教学";
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.awmNewTeacher)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private SplitContainer splitContainer1;
        private AxWMPLib.AxWindowsMediaPlayer awmNewTeacher;
        private ListBox lstNewTeacherPlayList;
    }
}

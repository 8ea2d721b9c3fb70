/*
 * Hosts two selector forms, one per tab, inside a single window and opens it on the tab chosen by
 * firstPackageMode. Both embedded forms get the same nodeSelectAction, so a submit from either tab
 * reports its checked nodes to the same caller. The preset checked ids and the node to scroll into
 * view go only to the form on the opening tab, and the other form receives null for both. Each
 * embedded form fetches its own nodes through its own delegate.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using SyroRex.Delegates;
using SyroRex.WinForm;
using GarroRa.Models.UnitProjects;

namespace GarroRa.Forms.Common.UnitProjects
{
    public partial class InfoSelectorForm : Form
    {
        public InfoSelectorForm(bool singleMode, string formTitle, bool firstPackageMode, List<long> checkedInfoIds, long? ensureVisibleInfoId, XFunc<List<InfoSelectorNodeModel>> getMbModeNodesFunc, XFunc<List<InfoSelectorNodeModel>> getPackageModeNodesFunc, Action<List<InfoSelectorNodeModel>> nodeSelectAction)
        {
            InitializeComponent();
            // A null or empty title keeps the designer caption.
            if(!string.IsNullOrEmpty(formTitle)){
                Text = formTitle;
            }
            TabControl.Dock = DockStyle.Fill;

            //选中
            if(firstPackageMode){
                TabControl.SelectedIndex = TabControl.TabPages.IndexOf(PackageTabPage);
            }else{
                TabControl.SelectedIndex = TabControl.TabPages.IndexOf(MbTabPage);
            }
            
            //构造form并加载数据
            var mbModeForm = new InfoSelectorMbModeForm(singleMode,
                                                    firstPackageMode == false ? checkedInfoIds : null, 
                                                    firstPackageMode ? null : ensureVisibleInfoId,
                                                    getMbModeNodesFunc,
                                                    nodeSelectAction);
            mbModeForm.Dock = DockStyle.Fill;
            // TopLevel must be false before the form is added to a tab page's Controls, because
            // WinForms rejects a top-level form as a child control.
            mbModeForm.TopLevel = false;
            mbModeForm.FormBorderStyle = FormBorderStyle.None;

            var packageForm = new InfoSelectorPackageModeForm(singleMode,
                                                    firstPackageMode ? checkedInfoIds : null,
                                                    firstPackageMode ? ensureVisibleInfoId : null,
                                                    getPackageModeNodesFunc,
                                                    nodeSelectAction);
            packageForm.Dock = DockStyle.Fill;
            packageForm.TopLevel = false;
            packageForm.FormBorderStyle = FormBorderStyle.None;

            MbTabPage.Controls.Add(mbModeForm);
            PackageTabPage.Controls.Add(packageForm);
            // Embedded forms stay hidden until shown. The template-mode form starts loading its
            // nodes on a worker thread from its Shown handler.
            mbModeForm.Show();
            packageForm.Show();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}

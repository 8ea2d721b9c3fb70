using SyroRex.Bus;
using SyroRex.WinForm.Dialogs;
using GarroRa.Commands2.Commons;
using GarroRa.Models;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace GarroRa.Utils
{
    /// <summary>
    /// 按服务器下发的工具栏设置生成工具栏按钮：点击按钮（或下拉项）执行它的客户端指令
    /// （ExecuteClientCommand）。按钮的 Name 为菜单的 Key，窗体可以按 Key 找到按钮。
    /// </summary>
    class ToolStripItemUtils
    {
        /// <summary>
        /// 用 menus 替换 toolStrip 上原有的按钮。menus 为空时保留原有按钮。
        /// 文字大小、宽度以菜单自己的为先，没有时用 defaultFontSize、按文字自动宽度。
        /// </summary>
        public static void LoadToolMenus(Form form, ICommandSender commandSender, ToolStrip toolStrip, List<ToolMenuModel> menus, int? defaultFontSize)
        {
            if (menus == null)
            {
                return;
            }
            toolStrip.Items.Clear();
            foreach (var menu in menus)
            {
                if (menu.IsSeparator)
                {
                    toolStrip.Items.Add(new ToolStripSeparator());
                    continue;
                }

                ToolStripItem item;
                if (menu.SubMenus?.Count > 0)
                {
                    var dropDownButton = new ToolStripDropDownButton();
                    foreach (var subMenu in menu.SubMenus)
                    {
                        if (subMenu.IsSeparator)
                        {
                            dropDownButton.DropDownItems.Add(new ToolStripSeparator());
                            continue;
                        }
                        var subItem = new ToolStripMenuItem(subMenu.Name, GetImage(subMenu.Image));
                        BindCommand(form, commandSender, subItem, subMenu.Command);
                        dropDownButton.DropDownItems.Add(subItem);
                    }
                    item = dropDownButton;
                }
                else
                {
                    item = new ToolStripButton();
                    BindCommand(form, commandSender, item, menu.Command);
                }

                item.Name = menu.Key;
                item.Text = menu.Name;
                item.Image = GetImage(menu.Image);
                item.TextImageRelation = TextImageRelation.ImageAboveText;
                var fontSize = menu.FontSize ?? defaultFontSize;
                if (fontSize.HasValue)
                {
                    item.Font = new Font(toolStrip.Font.FontFamily, fontSize.Value, GraphicsUnit.Pixel);
                }
                if (menu.Width.HasValue)
                {
                    item.AutoSize = false;
                    item.Width = menu.Width.Value;
                    item.Height = toolStrip.Height - toolStrip.Padding.Vertical;
                }
                toolStrip.Items.Add(item);
            }
        }

        /// <summary>
        /// 没有指令的项只显示；指令在界面线程上执行（指令可能打开窗口），出错时在 form 上提示
        /// </summary>
        private static void BindCommand(Form form, ICommandSender commandSender, ToolStripItem item, ClientCommand command)
        {
            if (command == null)
            {
                return;
            }
            item.Click += (sender, e) =>
            {
                try
                {
                    commandSender.Send(new ExecuteClientCommand()
                    {
                        ClientCommand = command
                    });
                }
                catch (Exception ex)
                {
                    MessageBoxDialog.Show(form, ex.Message, "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            };
        }

        /// <summary>
        /// 图片为程序目录下的路径或网址（下载后缓存）；取不到时没有图片
        /// </summary>
        private static Image GetImage(string pathOrUrl)
        {
            try
            {
                var path = ResUtils.GetOrDownloadResLocalPath(pathOrUrl);
                return path == null ? null : Image.FromFile(path);
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}

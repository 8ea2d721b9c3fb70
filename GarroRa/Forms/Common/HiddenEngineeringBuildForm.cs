/*
 * Shows a small modal dialog where the user picks a non-folder table from the supplied list and
 * turns that table's cell content into a result. The constructor picks the starting table: the one
 * matching the default id, or else the first non-folder entry. The link opens SelectTableForm to
 * switch tables, and the generate button reads the chosen table's content, fills ReturnResult and
 * closes the dialog with OK. Callers should read ReturnResult only after ShowDialog returns OK.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using SyroRex.Logging;
using WelvoZo.Forms.Common;
using WelvoZo.Models;

namespace GarroRa.Forms.Common
{
    /// <summary>
    /// 生成隐蔽工程对话框。
    /// </summary>
    public sealed class HiddenEngineeringBuildForm : Form
    {
        /// <summary>
        /// Stays null unless generation succeeds; it is set together with DialogResult.OK.
        /// </summary>
        public ResultModel ReturnResult { get; private set; }

        private readonly ILogFactory _logFactory;
        private readonly List<SelectTableModel> _tables;
        private readonly System.Action<SelectTableModel> _setDefaultTable;
        /// <summary>
        /// Passed to the selection dialog as its default, and replaced whenever that dialog reports
        /// a new default through the callback.
        /// </summary>
        private string _defaultTableId;
        /// <summary>
        /// Null when no non-folder table exists or a lookup finds no match; GenerateButton_Click
        /// refuses to continue while it is null.
        /// </summary>
        private SelectTableModel _selectedTable;
        private readonly Label _tableNameLabel;

        /// <summary>
        /// 初始化隐蔽工程生成对话框。
        /// </summary>
        public HiddenEngineeringBuildForm(ILogFactory logFactory, List<SelectTableModel> tables, string defaultTableId,
            System.Action<SelectTableModel> setDefaultTable)
        {
            _logFactory = logFactory;
            // A null list becomes empty, so every lookup finds nothing and the label shows
            // "未选择模版".
            _tables = tables ?? new List<SelectTableModel>();
            _setDefaultTable = setDefaultTable;
            _defaultTableId = defaultTableId;
            // For example, a default id with no matching non-folder entry falls back to the first
            // non-folder entry; if every entry is a folder, the selection stays null.
            _selectedTable = FindDefaultTable(defaultTableId) ?? FindFirstTable();

            Text = "生成隐蔽工程";
            StartPosition = FormStartPosition.CenterParent;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowIcon = false;
            ClientSize = new Size(620, 105);

            Controls.Add(new Label
            {
                AutoSize = false,
                Location = new Point(18, 18),
                Size = new Size(52, 24),
                TextAlign = ContentAlignment.MiddleLeft,
                Text = "表格："
            });

            _tableNameLabel = new Label
            {
                AutoSize = false,
                Location = new Point(70, 18),
                Size = new Size(390, 24),
                TextAlign = ContentAlignment.MiddleLeft,
                Text = _selectedTable == null ? "未选择模版" : _selectedTable.Title
            };
            Controls.Add(_tableNameLabel);

            var changeTableLink = new LinkLabel
            {
                AutoSize = false,
                Location = new Point(475, 18),
                Size = new Size(80, 24),
                TextAlign = ContentAlignment.MiddleLeft,
                Text = "切换表格"
            };
            changeTableLink.Click += ChangeTableLink_Click;
            Controls.Add(changeTableLink);

            var generateButton = new Button
            {
                Anchor = AnchorStyles.Bottom | AnchorStyles.Right,
                Location = new Point(455, 62),
                Size = new Size(145, 30),
                Text = "生成隐蔽工程",
                BackColor = Color.FromArgb(0, 120, 215),
                ForeColor = Color.White,
                FlatStyle = FlatStyle.Flat
            };
            generateButton.FlatAppearance.BorderColor = Color.FromArgb(0, 91, 161);
            generateButton.Click += GenerateButton_Click;
            Controls.Add(generateButton);
            // Pressing Enter runs the same generate handler as clicking the button.
            AcceptButton = generateButton;
        }

        private SelectTableModel FindDefaultTable(string tableId)
        {
            // A null or empty id means there is no default, so the constructor falls back to
            // FindFirstTable.
            if (string.IsNullOrEmpty(tableId)) return null;
            foreach (var table in _tables)
            {
                // Folders are skipped, and ids compare case-insensitively, so "abc" matches "ABC".
                if (!table.IsFolder && string.Equals(table.Id, tableId, System.StringComparison.OrdinalIgnoreCase)) return table;
            }
            return null;
        }

        private SelectTableModel FindFirstTable()
        {
            foreach (var table in _tables)
            {
                if (!table.IsFolder) return table;
            }
            return null;
        }

        private void ChangeTableLink_Click(object sender, System.EventArgs e)
        {
            // The dialog opens preselected on the current table. The lambda forwards a newly
            // chosen default to the owner's callback and remembers its id, so the next opening
            // passes that default.
            using (var selectTableForm = new SelectTableForm(_logFactory, _tables, _selectedTable?.Id, table =>
            {
                _setDefaultTable(table);
                _defaultTableId = table.Id;
            }, _defaultTableId))
            {
                selectTableForm.StartPosition = FormStartPosition.CenterParent;
                // On cancel or a missing result, the current selection and the label stay
                // unchanged.
                if (selectTableForm.ShowDialog(this) != DialogResult.OK || selectTableForm.ReturnResult == null) return;
                // This uses an exact ordinal comparison; if no non-folder entry has this id, the
                // selection becomes null and generation will ask for a template.
                _selectedTable = FindTable(selectTableForm.ReturnResult.TableKey);
                _tableNameLabel.Text = selectTableForm.ReturnResult.TableName;
            }
        }

        private SelectTableModel FindTable(string tableId)
        {
            foreach (var table in _tables)
            {
                if (!table.IsFolder && table.Id == tableId) return table;
            }
            return null;
        }

        /// <summary>
        /// 读取当前选中的模板内容并返回结果。
        /// </summary>
        private void GenerateButton_Click(object sender, System.EventArgs e)
        {
            // The content is produced by a delegate; without a table or a delegate, an information
            // message appears and the dialog stays open.
            if (_selectedTable == null || _selectedTable.GetCellFunc == null)
            {
                MessageBox.Show(this, "请选择隐蔽工程模版。", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            // The delegate runs on each click that passes the check above, so the content reflects
            // the moment of generation.
            var content = _selectedTable.GetCellFunc();
            // Null and zero-length content both count as empty, and the dialog stays open.
            if (content == null || content.Length == 0)
            {
                MessageBox.Show(this, "当前模版内容为空，无法生成隐蔽工程。", "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            ReturnResult = new ResultModel
            {
                TableKey = _selectedTable.Id,
                TableName = _selectedTable.Title,
                CellContent = content
            };
            // Setting DialogResult on a modal dialog closes it, and ShowDialog then returns OK.
            DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// 隐蔽工程对话框返回结果。
        /// </summary>
        public sealed class ResultModel
        {
            /// <summary>
            /// 模板唯一标识。
            /// </summary>
            public string TableKey { get; set; }

            /// <summary>
            /// 模板名称。
            /// </summary>
            public string TableName { get; set; }

            /// <summary>
            /// 模板单元格内容。
            /// </summary>
            public byte[] CellContent { get; set; }
        }
    }
}

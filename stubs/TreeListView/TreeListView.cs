// Stands in for the TreeListView control library: System.Windows.Forms.TreeListView, a list view in details view
// that shows a tree. Its rows are the tree's items in tree order, each indented by its level; every item starts
// unfolded, and double-clicking a row that has children folds or unfolds them. Only the members the program calls.
namespace System.Windows.Forms
{
    /// <summary>
    /// 以缩进的行显示树的 ListView
    /// </summary>
    public class TreeListView : ListView
    {
        private readonly TreeListViewItemCollection _items;

        public TreeListView()
        {
            this._items = new TreeListViewItemCollection(this, null);
            this.View = View.Details;
            this.FullRowSelect = true;
        }

        /// <summary>
        /// 顶层节点
        /// </summary>
        public new TreeListViewItemCollection Items
        {
            get { return this._items; }
        }

        public new SelectedTreeListViewItemCollection SelectedItems
        {
            get { return new SelectedTreeListViewItemCollection(this); }
        }

        /// <summary>
        /// 设计器设置的排序比较器；行按加入的顺序显示
        /// </summary>
        public TreeListViewItemCollection.TreeListViewItemCollectionComparer Comparer { get; set; }

        internal ListView.ListViewItemCollection Rows
        {
            get { return base.Items; }
        }

        /// <summary>
        /// 节点加入后显示其行（父节点已显示且展开时）
        /// </summary>
        internal void ShowAdded(TreeListViewItem item)
        {
            var parent = item.Parent;
            if (parent != null && (!parent.IsShown || !parent.Expanded))
                return;

            var siblings = parent == null ? this._items : parent.Items;
            var index = siblings.IndexOf(item);
            int row;
            if (index > 0)
                row = siblings[index - 1].LastShownRow() + 1;
            else
                row = parent == null ? 0 : parent.Index + 1;

            this.InsertRows(item, item.Level, ref row);
        }

        private void InsertRows(TreeListViewItem item, int level, ref int row)
        {
            item.IndentCount = level;
            this.Rows.Insert(row++, item);

            if (!item.Expanded)
                return;

            foreach (TreeListViewItem child in item.Items)
            {
                this.InsertRows(child, level + 1, ref row);
            }
        }

        private void RemoveChildRows(TreeListViewItem item)
        {
            foreach (TreeListViewItem child in item.Items)
            {
                if (!child.IsShown)
                    continue;

                this.RemoveChildRows(child);
                this.Rows.Remove(child);
            }
        }

        protected override void OnDoubleClick(EventArgs e)
        {
            base.OnDoubleClick(e);

            if (base.SelectedItems.Count == 0)
                return;

            var item = base.SelectedItems[0] as TreeListViewItem;
            if (item == null || item.Items.Count == 0)
                return;

            this.BeginUpdate();
            try
            {
                if (item.Expanded)
                {
                    this.RemoveChildRows(item);
                    item.Expanded = false;
                }
                else
                {
                    item.Expanded = true;
                    var row = item.Index + 1;
                    foreach (TreeListViewItem child in item.Items)
                    {
                        this.InsertRows(child, item.Level + 1, ref row);
                    }
                }
            }
            finally
            {
                this.EndUpdate();
            }
        }

        /// <summary>
        /// 选中的节点
        /// </summary>
        public class SelectedTreeListViewItemCollection
        {
            private readonly TreeListView _owner;

            internal SelectedTreeListViewItemCollection(TreeListView owner)
            {
                this._owner = owner;
            }

            public int Count
            {
                get { return ((ListView)this._owner).SelectedItems.Count; }
            }

            public TreeListViewItem this[int index]
            {
                get { return (TreeListViewItem)((ListView)this._owner).SelectedItems[index]; }
            }
        }
    }
}

// Stands in for the TreeListView control library: System.Windows.Forms.TreeListViewItem, a list view item that
// holds child items. Only the members the program calls.
namespace System.Windows.Forms
{
    /// <summary>
    /// 带子节点的行
    /// </summary>
    public class TreeListViewItem : ListViewItem
    {
        private readonly TreeListViewItemCollection _items;

        public TreeListViewItem()
        {
            this._items = new TreeListViewItemCollection(null, this);
            this.Expanded = true;
        }

        /// <summary>
        /// 子节点
        /// </summary>
        public TreeListViewItemCollection Items
        {
            get { return this._items; }
        }

        internal TreeListViewItem Parent { get; set; }

        internal TreeListView Owner { get; set; }

        internal bool Expanded { get; set; }

        internal int Level
        {
            get { return this.Parent == null ? 0 : this.Parent.Level + 1; }
        }

        internal bool IsShown
        {
            get { return this.ListView != null; }
        }

        /// <summary>
        /// 本节点及其显示的下级中最后一行的行号
        /// </summary>
        internal int LastShownRow()
        {
            if (this.Expanded)
            {
                for (var i = this._items.Count - 1; i >= 0; i--)
                {
                    if (this._items[i].IsShown)
                        return this._items[i].LastShownRow();
                }
            }

            return this.Index;
        }
    }
}

// Stands in for the TreeListView control library: System.Windows.Forms.TreeListViewItemCollection, the child items
// of a TreeListView or of a TreeListViewItem, with the comparer type the designer sets (kept, not applied: rows
// keep the order their items were added in). Only the members the program calls.
using System.Collections;
using System.Collections.Generic;

namespace System.Windows.Forms
{
    /// <summary>
    /// 节点的子节点集合
    /// </summary>
    public class TreeListViewItemCollection : IEnumerable
    {
        private readonly List<TreeListViewItem> _list = new List<TreeListViewItem>();
        private readonly TreeListView _listView;
        private readonly TreeListViewItem _parent;

        internal TreeListViewItemCollection(TreeListView listView, TreeListViewItem parent)
        {
            this._listView = listView;
            this._parent = parent;
        }

        public int Count
        {
            get { return this._list.Count; }
        }

        public TreeListViewItem this[int index]
        {
            get { return this._list[index]; }
        }

        private TreeListView Owner
        {
            get { return this._parent == null ? this._listView : this._parent.Owner; }
        }

        public int Add(TreeListViewItem item)
        {
            item.Parent = this._parent;
            this._list.Add(item);
            this.SetOwner(item, this.Owner);

            if (this.Owner != null)
                this.Owner.ShowAdded(item);

            return this._list.Count - 1;
        }

        internal int IndexOf(TreeListViewItem item)
        {
            return this._list.IndexOf(item);
        }

        private void SetOwner(TreeListViewItem item, TreeListView owner)
        {
            item.Owner = owner;
            foreach (var child in item.Items._list)
            {
                this.SetOwner(child, owner);
            }
        }

        public IEnumerator GetEnumerator()
        {
            return this._list.ToArray().GetEnumerator();
        }

        /// <summary>
        /// 设计器设置的排序方式（按哪一列、升降序）
        /// </summary>
        public class TreeListViewItemCollectionComparer
        {
            public int Column { get; set; }

            public SortOrder SortOrder { get; set; }
        }
    }
}

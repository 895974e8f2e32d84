// Stand-in for Telerik UI for WPF: its tree view and tree list view, handed on to WPF's TreeView.
using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using Telerik.Windows.Controls.GridView;
using Telerik.Windows.Controls.TreeListView;

namespace Telerik.Windows.Controls
{
    /// <summary>
    /// A WPF TreeView.
    /// </summary>
    public class RadTreeView : System.Windows.Controls.TreeView
    {
        /// <summary>
        /// Opens every item at every level, also the items whose containers are made later.
        /// </summary>
        public void ExpandAll()
        {
            ExpandAllItems(this);
        }

        // An item container hands its ItemContainerStyle on to the containers of its own items, so
        // this style reaches every level; setting it makes the tree build its containers anew.
        internal static void ExpandAllItems(ItemsControl tree)
        {
            var style = new Style(typeof(TreeViewItem), tree.ItemContainerStyle);
            style.Setters.Add(new Setter(TreeViewItem.IsExpandedProperty, true));
            tree.ItemContainerStyle = style;
        }
    }

    /// <summary>
    /// A tree of TreeListViewRow containers, each showing one cell per column; a row's children come
    /// from the first of the ChildTableDefinitions.
    /// </summary>
    public class RadTreeListView : System.Windows.Controls.TreeView
    {
        /// <summary>
        /// Where a drag over a row would drop, set on the row under the pointer.
        /// </summary>
        public static readonly DependencyProperty DropPositionProperty = DependencyProperty.RegisterAttached("DropPosition",
            typeof(TreeListViewDropPosition), typeof(RadTreeListView), new PropertyMetadata(TreeListViewDropPosition.Inside));

        static RadTreeListView()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(RadTreeListView), new FrameworkPropertyMetadata(typeof(RadTreeListView)));
        }

        public RadTreeListView()
        {
            this.ItemContainerGenerator.StatusChanged += this.OnItemContainerGeneratorStatusChanged;
        }

        /// <summary>
        /// Raised once the rows exist.
        /// </summary>
        public event EventHandler<EventArgs> DataLoaded;

        public event EventHandler<RadTreeListViewDragEndedEventArgs> PreviewDragEnded;

        /// <summary>
        /// Columns are never generated here: only the declared ones show.
        /// </summary>
        public bool AutoGenerateColumns { get; set; }

        public Collection<GridViewDataColumn> Columns { get; } = new Collection<GridViewDataColumn>();

        public Collection<TreeListViewTableDefinition> ChildTableDefinitions { get; } = new Collection<TreeListViewTableDefinition>();

        /// <summary>
        /// Opens every row at every level.
        /// </summary>
        public void ExpandAllHierarchyItems()
        {
            RadTreeView.ExpandAllItems(this);
        }

        protected override DependencyObject GetContainerForItemOverride()
        {
            return new TreeListViewRow();
        }

        protected override bool IsItemItsOwnContainerOverride(object item)
        {
            return item is TreeListViewRow;
        }

        protected override void PrepareContainerForItemOverride(DependencyObject element, object item)
        {
            base.PrepareContainerForItemOverride(element, item);
            ((TreeListViewRow)element).Prepare(this, 0);
        }

        // Runs before the drag-and-drop manager's DragOver asks the row under the pointer.
        protected override void OnPreviewDragOver(DragEventArgs e)
        {
            base.OnPreviewDragOver(e);
            var row = ((DependencyObject)e.OriginalSource).ParentOfType<TreeListViewRow>();
            if (row != null)
            {
                var cells = (FrameworkElement)row.Header;
                var y = e.GetPosition(cells).Y;
                var position = y < cells.ActualHeight / 4 ? TreeListViewDropPosition.Before
                    : y > cells.ActualHeight * 3 / 4 ? TreeListViewDropPosition.After : TreeListViewDropPosition.Inside;
                row.SetValue(DropPositionProperty, position);
            }
        }

        protected override void OnPreviewDrop(DragEventArgs e)
        {
            base.OnPreviewDrop(e);
            this.PreviewDragEnded?.Invoke(this, new RadTreeListViewDragEndedEventArgs());
        }

        private void OnItemContainerGeneratorStatusChanged(object sender, EventArgs e)
        {
            if (this.ItemContainerGenerator.Status == GeneratorStatus.ContainersGenerated)
            {
                // Raised after the layout that made the rows, so that its handlers may change them.
                this.Dispatcher.BeginInvoke(new Action(() => this.DataLoaded?.Invoke(this, EventArgs.Empty)));
            }
        }
    }

    public static class ParentOfTypeExtensions
    {
        /// <summary>
        /// The nearest visual ancestor of type T, or null.
        /// </summary>
        public static T ParentOfType<T>(this DependencyObject element) where T : DependencyObject
        {
            for (var parent = VisualTreeHelper.GetParent(element); parent != null; parent = VisualTreeHelper.GetParent(parent))
            {
                var found = parent as T;
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }
    }
}

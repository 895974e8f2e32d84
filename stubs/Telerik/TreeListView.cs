// Stand-in for Telerik UI for WPF: the rows of its tree list view and what goes with them.
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace Telerik.Windows.Controls.TreeListView
{
    /// <summary>
    /// A row of a RadTreeListView: a TreeViewItem whose header holds a cell per column.
    /// </summary>
    public class TreeListViewRow : TreeViewItem
    {
        // The column headers in Themes/Generic.xaml are as wide. Each level of rows sits one expander
        // further right, and its first cell is that much narrower, so the other columns line up.
        private const double CellWidth = 100;
        private const double ExpanderWidth = 19;

        private RadTreeListView treeListView;
        private int level;

        internal void Prepare(RadTreeListView owner, int level)
        {
            this.treeListView = owner;
            this.level = level;
            var cells = new StackPanel { Orientation = Orientation.Horizontal };
            foreach (var column in owner.Columns)
            {
                var width = cells.Children.Count == 0 ? Math.Max(0, CellWidth - (level * ExpanderWidth)) : CellWidth;
                var cell = new TextBlock { Width = width };
                cell.SetBinding(TextBlock.TextProperty, column.DataMemberBinding);
                cells.Children.Add(cell);
            }
            this.Header = cells;
            if (owner.ChildTableDefinitions.Count > 0)
            {
                this.SetBinding(ItemsSourceProperty, owner.ChildTableDefinitions[0].ItemsSource);
            }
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
            ((TreeListViewRow)element).Prepare(this.treeListView, this.level + 1);
        }
    }

    /// <summary>
    /// Where the rows' children come from: ItemsSource, applied to a row's item.
    /// </summary>
    public class TreeListViewTableDefinition
    {
        public Binding ItemsSource { get; set; }
    }

    public enum TreeListViewDropPosition
    {
        Before,
        Inside,
        After,
    }

    public class RadTreeListViewDragEndedEventArgs : EventArgs
    {
    }
}

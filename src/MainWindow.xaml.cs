/*
 * Fills three Telerik hierarchical controls with sample data and wires drag-and-drop between them.
 * rtvEntities holds flat NewEntity items, rtvValues holds a NewValue tree, and the tree list
 * tlvData holds a MyData tree. RadDragAndDropManager runs in two phases for each control: query
 * handlers set e.QueryResult to allow or refuse a drag or a drop, and info handlers react to the
 * resulting status. Most of the logic sits in the tlvData drop handlers, which combine each row's
 * CanDrop flag with the drop position to decide acceptance. They also update the TreeViewDragCue
 * and report completed drops in a message box.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.DragDrop;
using Telerik.Windows.Controls.GridView;
using Telerik.Windows.Controls.TreeListView;
using Telerik.Windows.Controls.TreeView;

namespace demo1
{
    /// <summary>
    /// Demo1 Sample 
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public MainWindow()
        {
            // InitializeComponent must run first so that rtvEntities, rtvValues and tlvData exist
            // before their ItemsSource is set.
            this.InitializeComponent();

            // NewEntity has no Children, so ExpandAll has no nested levels to open in this tree.
            this.rtvEntities.ItemsSource = new List<NewEntity>()
            {
                new NewEntity { Name = "entity_1" },
                new NewEntity { Name = "entity_2" },
                new NewEntity { Name = "entity_3" },
            };
            this.rtvEntities.ExpandAll();

            this.rtvValues.ItemsSource = this.CreateNewValueTree();
            this.rtvValues.ExpandAll();

            this.tlvData.ItemsSource = this.CreateDataTree();

            // after the grid was loaded -> expand the hierarchies
            this.tlvData.DataLoaded += this.tlvData_DataLoaded;
            
            // rtvEntities is enabled here only as a drag source, while rtvValues is enabled as
            // both a source and a target.
            RadDragAndDropManager.SetAllowDrag(this.rtvEntities, true);

            RadDragAndDropManager.SetAllowDrag(this.rtvValues, true);
            RadDragAndDropManager.SetAllowDrop(this.rtvValues, true);


            // Each control gets a handler for both query events, which are asked before a drag
            // starts or a drop is accepted, and for both info events, which report status changes.
            this.rtvEntities.AddHandler(RadDragAndDropManager.DropQueryEvent, new EventHandler<DragDropQueryEventArgs>(this.rtvEntitiesOnDropQuery));
            this.rtvEntities.AddHandler(RadDragAndDropManager.DragQueryEvent, new EventHandler<DragDropQueryEventArgs>(this.rtvEntitiesOnDragQuery));
            this.rtvEntities.AddHandler(RadDragAndDropManager.DropInfoEvent, new EventHandler<DragDropEventArgs>(this.rtvEntitiesOnDropInfo));
            this.rtvEntities.AddHandler(RadDragAndDropManager.DragInfoEvent, new EventHandler<DragDropEventArgs>(this.rtvEntitiesOnDragInfo));

            this.rtvValues.AddHandler(RadDragAndDropManager.DropQueryEvent, new EventHandler<DragDropQueryEventArgs>(this.rtvValuesOnDropQuery));
            this.rtvValues.AddHandler(RadDragAndDropManager.DragQueryEvent, new EventHandler<DragDropQueryEventArgs>(this.rtvValuesOnDragQuery));
            this.rtvValues.AddHandler(RadDragAndDropManager.DropInfoEvent, new EventHandler<DragDropEventArgs>(this.rtvValuesOnDropInfo));
            this.rtvValues.AddHandler(RadDragAndDropManager.DragInfoEvent, new EventHandler<DragDropEventArgs>(this.rtvValuesOnDragInfo));

            // The trailing true registers with handledEventsToo, so this handler still runs if
            // something earlier on the route already marked the DropQuery as handled.
            this.tlvData.AddHandler(RadDragAndDropManager.DropQueryEvent, new EventHandler<DragDropQueryEventArgs>(this.tlvDataOnDropQuery), true);
            this.tlvData.AddHandler(RadDragAndDropManager.DragQueryEvent, new EventHandler<DragDropQueryEventArgs>(this.tlvDataOnDragQuery));
            this.tlvData.AddHandler(RadDragAndDropManager.DropInfoEvent, new EventHandler<DragDropEventArgs>(this.tlvDataOnDropInfo));
            this.tlvData.AddHandler(RadDragAndDropManager.DragInfoEvent, new EventHandler<DragDropEventArgs>(this.tlvDataOnDragInfo));
        }
        //--------------------------------------------------------------------------------------------------
        // left tree: NewEntities
        private void rtvEntitiesOnDragQuery(object sender, DragDropQueryEventArgs e)
        {
            // left tree as a dragsource
        }

        private void rtvEntitiesOnDropQuery(object sender, DragDropQueryEventArgs e)
        {
            // left tree as a dropping destination
        }

        private void rtvEntitiesOnDropInfo(object sender, DragDropEventArgs e)
        {
        }

        private void rtvEntitiesOnDragInfo(object sender, DragDropEventArgs e)
        {
        }

        //--------------------------------------------------------------------------------------------------
        // right tree: NewValues
        private void rtvValuesOnDragQuery(object sender, DragDropQueryEventArgs e)
        {
            // Answering true lets any node in rtvValues be picked up; setting Handled marks the
            // query as answered for the rest of the route.
            e.QueryResult = true; // --> allow dragging
            e.Handled = true;
        }

        private void rtvValuesOnDropQuery(object sender, DragDropQueryEventArgs e)
        {
            // Starting from false means a null destination, or one bound to anything but MyData,
            // leaves the drop refused. For example, hovering a NewValue node gives false, while
            // hovering a row bound to MyData gives true.
            e.QueryResult = false; // no drop allowed as default
            var destElement = e.Options.Destination;
            if (destElement != null)
            {
                if (destElement.DataContext is MyData)
                {
                    e.QueryResult = true; // --> allow dropping
                }
            }
            e.Handled = true;
        }

        private void rtvValuesOnDropInfo(object sender, DragDropEventArgs e)
        {
        }

        private void rtvValuesOnDragInfo(object sender, DragDropEventArgs e)
        {
        }

        //--------------------------------------------------------------------------------------------------
        // tree list: MyData
        private void tlvDataOnDragQuery(object sender, DragDropQueryEventArgs e)
        {
        }

        /// <summary>
        /// Later checks override earlier ones: first allow by default, then take the target item's
        /// CanDrop, then refuse rtvValues sources unless the position is Inside.
        /// </summary>
        private void tlvDataOnDropQuery(object sender, DragDropQueryEventArgs e)
        {
            e.QueryResult = true; // --> allow dropping

            var cue = e.Options.DragCue as TreeViewDragCue;
            var destRow = e.Options.Destination as TreeListViewRow;
            var destItem = e.Options.Destination.DataContext as MyData;

            // After is the fallback when the destination is not a TreeListViewRow, so the Inside
            // check below refuses rtvValues sources in that case.
            var pos = TreeListViewDropPosition.After;
            if (destRow != null)
            {
                // Reads the drop position the tree list computed for this row, and marks the row
                // as dragged over through the attached IsDragOver flag.
                pos = (TreeListViewDropPosition)destRow.GetValue(RadTreeListView.DropPositionProperty);
                MouseOverAdornerBehavior.SetIsDragOver(destRow, true);
            }

            if (destItem != null)
            {
                // With the sample data, only data_3 and data_4 have CanDrop true, so data_0,
                // data_1, data_2 and data_5 refuse every drop.
                e.QueryResult = destItem.CanDrop;
            }

            // check if "drop into" only
            if (e.Options.Source != null && e.Options.Source.ParentOfType<RadTreeView>() == this.rtvValues && pos != TreeListViewDropPosition.Inside)
            {
                // Items dragged from rtvValues must land Inside a row. For example, a NewValue
                // over data_3 at position After is refused even though data_3 allows drops.
                e.QueryResult = false; // no drop
            }

            // QueryResult is a nullable bool, so the null test guards .Value. On refusal the cue
            // shows the refusal text and the row's IsDragOver flag is cleared again.
            if (e.QueryResult != null && !e.QueryResult.Value)
            {
                if (cue != null)
                {
                    cue.DragActionContent = "no way!";
                    cue.IsDropPossible = false;
                    if (destRow != null)
                    {
                        MouseOverAdornerBehavior.SetIsDragOver(e.Options.Destination, false);
                    }
                }
            }
            e.Handled = true;
        }

        /// <summary>
        /// Keeps the drag cue in step with the drop status over tlvData and, once the drop
        /// completes, reports what was dropped where.
        /// </summary>
        private void tlvDataOnDropInfo(object sender, DragDropEventArgs e)
        {
            var cue = e.Options.DragCue as TreeViewDragCue;
            if (cue != null)
            {
                if (e.Options.Status == DragStatus.DropPossible)
                {
                    cue.DragActionContent = "Drop 1 item to the treelistviewgrid-thing";
                    cue.IsDropPossible = true;
                }
                else if (e.Options.Status == DragStatus.DropImpossible)
                {
                    cue.DragActionContent = "no way!";
                    cue.IsDropPossible = false;
                    // Clears the hover flag that tlvDataOnDropQuery set, so the row stops showing
                    // as dragged over.
                    MouseOverAdornerBehavior.SetIsDragOver(e.Options.Destination, false);
                }
                else if (e.Options.Status == DragStatus.DropComplete)
                {
                    // Only the first payload item is inspected. A NewEntity and a NewValue each
                    // get their own message, and an item of any other type produces none.
                    var payload = e.Options.Payload as System.Collections.ObjectModel.Collection<object>;
                    if (payload != null)
                    {
                        var ent = payload[0] as NewEntity;
                        // Both messages also need the destination bound to a MyData; data.Value is
                        // not changed, the drop is only reported.
                        var data = e.Options.Destination.DataContext as MyData;
                        if (data != null && ent != null)
                        {
                            MessageBox.Show("entity " + ent.Name + " dropped onto " + data.Name);
                        }

                        var val = payload[0] as NewValue;
                        if (data != null && val != null)
                        {
                            MessageBox.Show("value " + val.Value + " set for dataItem " + data.Name);
                        }
                    }
                }
            }
        }

        private void tlvDataOnDragInfo(object sender, DragDropEventArgs e)
        {
        }

        // helpers
        // tree with NewValues for the right rtv
        private System.Collections.ObjectModel.ObservableCollection<NewValue> CreateNewValueTree()
        {
            // Builds a three-level tree: root holds lvl1_1, lvl1_2 and lvl1_3, and lvl1_3 holds
            // lvl2_1 and lvl2_2. The single root is wrapped in the collection the tree binds to.
            var root = new NewValue { Name = "root", Value = "root_value" };
            root.Children.Add(new NewValue { Name = "lvl1_1", Value = "lvl1_1_value" });
            root.Children.Add(new NewValue { Name = "lvl1_2", Value = "lvl1_2_value" });
            var lvl1_3 = new NewValue { Name = "lvl1_3", Value = "lvl1_3_value" };
            root.Children.Add(lvl1_3);
            lvl1_3.Children.Add(new NewValue { Name = "lvl2_1", Value = "lvl2_1_value" });
            lvl1_3.Children.Add(new NewValue { Name = "lvl2_2", Value = "lvl2_2_value" });
            return new System.Collections.ObjectModel.ObservableCollection<NewValue> { root, };
        }
        // tree with MyData for the tree list (there some items may not accept drops)
        private System.Collections.ObjectModel.ObservableCollection<MyData> CreateDataTree()
        {
            // One root with five children, each Value starting as "unset". CanDrop is true only
            // for data_3 and data_4, and that flag decides which rows accept drops.
            var root = new MyData { Name = "data_0", Value = "unset", CanDrop = false };
            root.Children.Add(new MyData { Name = "data_1", Value = "unset", CanDrop = false });
            root.Children.Add(new MyData { Name = "data_2", Value = "unset", CanDrop = false });
            root.Children.Add(new MyData { Name = "data_3", Value = "unset", CanDrop = true });
            root.Children.Add(new MyData { Name = "data_4", Value = "unset", CanDrop = true });
            root.Children.Add(new MyData { Name = "data_5", Value = "unset", CanDrop = false });
            return new System.Collections.ObjectModel.ObservableCollection<MyData> { root, };
        }
        private void tlvData_DataLoaded(object sender, EventArgs e)
        {
            // Unsubscribing first means the full expansion happens once, on the first DataLoaded
            // only, and later loads do not expand the tree again.
            this.tlvData.DataLoaded -= this.tlvData_DataLoaded;
            this.tlvData.ExpandAllHierarchyItems();
        }
        private void tlvData_PreviewDragEnded(object sender, RadTreeListViewDragEndedEventArgs e)
        {
        }
    }

}

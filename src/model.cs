using System.Collections.ObjectModel;

namespace demo1
{
    /// <summary>
    /// new entity for entityTree
    /// </summary>
    public class NewEntity
    {
        /// <summary>
        /// Name of Item
        /// </summary>
        public string Name { get; set; }
    }
    /// <summary>
    /// DataItem for TreeListView / Grid "other" TreeView
    /// </summary>
    public class MyData
    {
        public MyData()
        {
            // Children starts empty rather than null, so the grid's child table binding and the
            // builder code can add to it straight away.
            this.Children = new ObservableCollection<MyData>();
        }

        public string Name { get; set; }
        public string Value { get; set; }
        /// <summary>
        /// Read by the grid's drop query; false refuses every drop onto this row, whatever the
        /// source.
        /// </summary>
        public bool CanDrop { get; set; }
        public ObservableCollection<MyData> Children { get; set; }
    }
    /// <summary>
    /// for values !for values displayed in TreeView with hierarchyDragdrop! ;)
    /// </summary>
    public class NewValue
    {
        public NewValue()
        {
            // Starts empty so the hierarchical template has a collection to bind to, even on leaf
            // nodes.
            this.Children = new ObservableCollection<NewValue>();
        }
        public string Name { get; set; }
        public string Value { get; set; }
        public ObservableCollection<NewValue> Children { get; set; }
    }
}

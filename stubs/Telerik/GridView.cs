// Stand-in for Telerik UI for WPF: a column of its tree list view.
using System.Windows.Data;

namespace Telerik.Windows.Controls.GridView
{
    /// <summary>
    /// A column: each row shows its DataMemberBinding, applied to the row's item, in a cell under
    /// Header.
    /// </summary>
    public class GridViewDataColumn
    {
        public Binding DataMemberBinding { get; set; }

        public object Header { get; set; }
    }
}

// Stand-in for Telerik UI for WPF: the cue that a drag shows beside the pointer.
using System.Windows;
using System.Windows.Controls;

namespace Telerik.Windows.Controls.TreeView
{
    /// <summary>
    /// A small box that shows DragActionContent.
    /// </summary>
    public class TreeViewDragCue : Border
    {
        private readonly ContentPresenter content = new ContentPresenter();

        public TreeViewDragCue()
        {
            this.Child = this.content;
            this.Background = SystemColors.InfoBrush;
            this.BorderBrush = SystemColors.InfoTextBrush;
            this.BorderThickness = new Thickness(1);
            this.Padding = new Thickness(4, 2, 4, 2);
        }

        public object DragActionContent
        {
            get { return this.content.Content; }
            set { this.content.Content = value; }
        }

        public bool IsDropPossible { get; set; }
    }
}

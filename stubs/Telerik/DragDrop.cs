// Stand-in for Telerik UI for WPF: its drag-and-drop manager.
using System;
using System.Windows;

namespace Telerik.Windows.Controls.DragDrop
{
    /// <summary>
    /// Drags the items of elements with AllowDrag onto elements with AllowDrop, and asks and tells
    /// both ends through its routed events.
    /// </summary>
    public static class RadDragAndDropManager
    {
        public static readonly DependencyProperty AllowDragProperty = DependencyProperty.RegisterAttached("AllowDrag",
            typeof(bool), typeof(RadDragAndDropManager), new PropertyMetadata(false));

        public static readonly DependencyProperty AllowDropProperty = DependencyProperty.RegisterAttached("AllowDrop",
            typeof(bool), typeof(RadDragAndDropManager), new PropertyMetadata(false));

        public static readonly RoutedEvent DragQueryEvent = EventManager.RegisterRoutedEvent("DragQuery",
            RoutingStrategy.Bubble, typeof(EventHandler<DragDropQueryEventArgs>), typeof(RadDragAndDropManager));

        public static readonly RoutedEvent DropQueryEvent = EventManager.RegisterRoutedEvent("DropQuery",
            RoutingStrategy.Bubble, typeof(EventHandler<DragDropQueryEventArgs>), typeof(RadDragAndDropManager));

        public static readonly RoutedEvent DragInfoEvent = EventManager.RegisterRoutedEvent("DragInfo",
            RoutingStrategy.Bubble, typeof(EventHandler<DragDropEventArgs>), typeof(RadDragAndDropManager));

        public static readonly RoutedEvent DropInfoEvent = EventManager.RegisterRoutedEvent("DropInfo",
            RoutingStrategy.Bubble, typeof(EventHandler<DragDropEventArgs>), typeof(RadDragAndDropManager));

        public static void SetAllowDrag(DependencyObject element, bool value)
        {
            element.SetValue(AllowDragProperty, value);
        }

        public static void SetAllowDrop(DependencyObject element, bool value)
        {
            element.SetValue(AllowDropProperty, value);
        }
    }

    /// <summary>
    /// One drag: where it comes from and goes to, what it carries, its cue and how it stands.
    /// </summary>
    public class DragDropOptions
    {
        public FrameworkElement Source { get; internal set; }

        public FrameworkElement Destination { get; internal set; }

        public object Payload { get; internal set; }

        public object DragCue { get; internal set; }

        public DragStatus Status { get; internal set; }
    }

    public enum DragStatus
    {
        DropImpossible,
        DropPossible,
        DropComplete,
    }

    public class DragDropEventArgs : RoutedEventArgs
    {
        public DragDropOptions Options { get; internal set; }
    }

    public class DragDropQueryEventArgs : DragDropEventArgs
    {
        /// <summary>
        /// A handler's answer: null where none answered.
        /// </summary>
        public bool? QueryResult { get; set; }
    }
}

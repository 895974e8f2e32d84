// Stand-in for Telerik UI for WPF: its drag-and-drop manager, handed on to WPF's own drag and drop
// (DragDrop.DoDragDrop and the DragOver and Drop events).
using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using Telerik.Windows.Controls.TreeView;

namespace Telerik.Windows.Controls.DragDrop
{
    /// <summary>
    /// Drags the items of elements with AllowDrag onto elements with AllowDrop, and asks and tells
    /// both ends through its routed events.
    /// </summary>
    public static class RadDragAndDropManager
    {
        public static readonly DependencyProperty AllowDragProperty = DependencyProperty.RegisterAttached("AllowDrag",
            typeof(bool), typeof(RadDragAndDropManager), new PropertyMetadata(false, OnAllowDragChanged));

        public static readonly DependencyProperty AllowDropProperty = DependencyProperty.RegisterAttached("AllowDrop",
            typeof(bool), typeof(RadDragAndDropManager), new PropertyMetadata(false, OnAllowDropChanged));

        public static readonly RoutedEvent DragQueryEvent = EventManager.RegisterRoutedEvent("DragQuery",
            RoutingStrategy.Bubble, typeof(EventHandler<DragDropQueryEventArgs>), typeof(RadDragAndDropManager));

        public static readonly RoutedEvent DropQueryEvent = EventManager.RegisterRoutedEvent("DropQuery",
            RoutingStrategy.Bubble, typeof(EventHandler<DragDropQueryEventArgs>), typeof(RadDragAndDropManager));

        public static readonly RoutedEvent DragInfoEvent = EventManager.RegisterRoutedEvent("DragInfo",
            RoutingStrategy.Bubble, typeof(EventHandler<DragDropEventArgs>), typeof(RadDragAndDropManager));

        public static readonly RoutedEvent DropInfoEvent = EventManager.RegisterRoutedEvent("DropInfo",
            RoutingStrategy.Bubble, typeof(EventHandler<DragDropEventArgs>), typeof(RadDragAndDropManager));

        // Shows the drag's cue beside the pointer, off the spot under it, while it is over a drop target.
        private static readonly Popup Cue = new Popup { Placement = PlacementMode.Relative };
        private const double CueDistance = 16;

        private static TreeViewItem pressedItem;
        private static Point pressedAt;

        public static void SetAllowDrag(DependencyObject element, bool value)
        {
            element.SetValue(AllowDragProperty, value);
        }

        public static void SetAllowDrop(DependencyObject element, bool value)
        {
            element.SetValue(AllowDropProperty, value);
        }

        // XAML sets the attached properties directly, so the hook-ups are made here, not in the setters.
        private static void OnAllowDragChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var element = (UIElement)d;
            element.PreviewMouseLeftButtonDown -= OnSourceMouseDown;
            element.PreviewMouseMove -= OnSourceMouseMove;
            if ((bool)e.NewValue)
            {
                element.PreviewMouseLeftButtonDown += OnSourceMouseDown;
                element.PreviewMouseMove += OnSourceMouseMove;
            }
        }

        private static void OnAllowDropChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var element = (UIElement)d;
            element.AllowDrop = (bool)e.NewValue;
            element.DragOver -= OnDragOver;
            element.DragLeave -= OnDragLeave;
            element.Drop -= OnDrop;
            if ((bool)e.NewValue)
            {
                element.DragOver += OnDragOver;
                element.DragLeave += OnDragLeave;
                element.Drop += OnDrop;
            }
        }

        private static void OnSourceMouseDown(object sender, MouseButtonEventArgs e)
        {
            // In this stub only a press inside a TreeViewItem can start a drag, and that item
            // becomes the drag's Source even when AllowDrag is set on an element around it.
            // Telerik's manager instead drags whichever element has AllowDrag set.
            pressedItem = ((DependencyObject)e.OriginalSource).ParentOfType<TreeViewItem>();
            pressedAt = e.GetPosition((IInputElement)sender);
        }

        private static void OnSourceMouseMove(object sender, MouseEventArgs e)
        {
            if (e.LeftButton != MouseButtonState.Pressed)
            {
                pressedItem = null;
            }
            var moved = e.GetPosition((IInputElement)sender) - pressedAt;
            if (pressedItem == null || (Math.Abs(moved.X) < SystemParameters.MinimumHorizontalDragDistance
                && Math.Abs(moved.Y) < SystemParameters.MinimumVerticalDragDistance))
            {
                return;
            }
            var item = pressedItem;
            pressedItem = null;
            var options = new DragDropOptions
            {
                Source = item,
                Payload = new Collection<object> { item.DataContext },
                DragCue = new TreeViewDragCue(),
            };
            var query = new DragDropQueryEventArgs { RoutedEvent = DragQueryEvent, Options = options };
            item.RaiseEvent(query);
            // A source that answers nothing lets the drag go ahead.
            if (query.QueryResult == false)
            {
                return;
            }
            System.Windows.DragDrop.DoDragDrop(item, options, DragDropEffects.Move);
            Cue.IsOpen = false;
            Cue.Child = null;
        }

        private static void OnDragOver(object sender, DragEventArgs e)
        {
            var options = e.Data.GetData(typeof(DragDropOptions)) as DragDropOptions;
            if (options == null)
            {
                return;
            }
            var element = (FrameworkElement)sender;
            options.Destination = ((DependencyObject)e.OriginalSource).ParentOfType<TreeViewItem>() ?? element;
            var query = new DragDropQueryEventArgs { RoutedEvent = DropQueryEvent, Options = options };
            options.Destination.RaiseEvent(query);
            options.Status = query.QueryResult == true ? DragStatus.DropPossible : DragStatus.DropImpossible;
            RaiseInfo(options);
            e.Effects = options.Status == DragStatus.DropPossible ? DragDropEffects.Move : DragDropEffects.None;
            e.Handled = true;

            var position = e.GetPosition(element);
            Cue.Child = (UIElement)options.DragCue;
            Cue.Child.Visibility = Visibility.Visible;
            Cue.PlacementTarget = element;
            Cue.HorizontalOffset = position.X + CueDistance;
            Cue.VerticalOffset = position.Y + CueDistance;
            Cue.IsOpen = true;
        }

        // Also raised when the pointer moves between elements inside the target; the DragOver that
        // follows then asks again and shows the cue again.
        private static void OnDragLeave(object sender, DragEventArgs e)
        {
            var options = e.Data.GetData(typeof(DragDropOptions)) as DragDropOptions;
            if (options != null)
            {
                options.Status = DragStatus.DropImpossible;
                ((UIElement)options.DragCue).Visibility = Visibility.Collapsed;
            }
        }

        private static void OnDrop(object sender, DragEventArgs e)
        {
            var options = e.Data.GetData(typeof(DragDropOptions)) as DragDropOptions;
            if (options == null || options.Status != DragStatus.DropPossible)
            {
                return;
            }
            // Closed before the handlers hear of the drop, as they may show a message.
            Cue.IsOpen = false;
            options.Status = DragStatus.DropComplete;
            RaiseInfo(options);
            e.Handled = true;
        }

        private static void RaiseInfo(DragDropOptions options)
        {
            options.Destination.RaiseEvent(new DragDropEventArgs { RoutedEvent = DropInfoEvent, Options = options });
            options.Source.RaiseEvent(new DragDropEventArgs { RoutedEvent = DragInfoEvent, Options = options });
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

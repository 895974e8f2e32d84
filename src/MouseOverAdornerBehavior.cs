/*
 * Defines an attached bool flag, IsDragOver, which defaults to false and can be set on any
 * DependencyObject. MainWindow's drop handlers set it on the hovered tree-list row and clear it
 * when the drop is refused.
 */
using System.Windows;

namespace demo1
{
    /// <summary>
    /// for adorners when dragging dropping
    /// </summary>
    public class MouseOverAdornerBehavior : DependencyObject
    {
        public static readonly DependencyProperty IsDragOverProperty = DependencyProperty.RegisterAttached("IsDragOver", 
            typeof(bool), typeof(MouseOverAdornerBehavior), new
            UIPropertyMetadata(false));

        public static bool GetIsDragOver(DependencyObject obj)
        {
            return (bool)obj.GetValue(MouseOverAdornerBehavior.IsDragOverProperty);
        }

        public static void SetIsDragOver(DependencyObject obj, bool value)
        {
            obj.SetValue(MouseOverAdornerBehavior.IsDragOverProperty, value);
        }
    }}

// Stand-in for gong-wpf-dragdrop's GongSolutions.Wpf.DragDrop.DragDrop (the outside library is not
// served here): attached properties that let the items of an items control (list box, tab control)
// be dragged and dropped with the mouse, through WPF's own drag and drop.
using System.Collections;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace GongSolutions.Wpf.DragDrop
{
    public static class DragDrop
    {
        private static readonly string DataFormat = typeof(DraggedItem).FullName;

        private static readonly IDropTarget DefaultHandler = new DefaultDropHandler();

        private static Point _dragStart;

        private static DraggedItem _pressedItem;

        public static readonly DependencyProperty IsDragSourceProperty = DependencyProperty.RegisterAttached(
            "IsDragSource", typeof(bool), typeof(DragDrop), new PropertyMetadata(false, IsDragSourceChanged));

        public static readonly DependencyProperty IsDropTargetProperty = DependencyProperty.RegisterAttached(
            "IsDropTarget", typeof(bool), typeof(DragDrop), new PropertyMetadata(false, IsDropTargetChanged));

        public static readonly DependencyProperty DropHandlerProperty = DependencyProperty.RegisterAttached(
            "DropHandler", typeof(IDropTarget), typeof(DragDrop));

        public static void SetIsDragSource(UIElement target, bool value)
        {
            target.SetValue(IsDragSourceProperty, value);
        }

        public static void SetIsDropTarget(UIElement target, bool value)
        {
            target.SetValue(IsDropTargetProperty, value);
        }

        /// <summary>
        /// The handler of drops on the element; without one, the DefaultDropHandler moves the item.
        /// </summary>
        public static void SetDropHandler(UIElement target, IDropTarget value)
        {
            target.SetValue(DropHandlerProperty, value);
        }

        /// <summary>
        /// The items of an items control that a drop may change: its bound list, or its own items
        /// when nothing is bound; null when the bound items are not a list.
        /// </summary>
        internal static IList ItemsOf(ItemsControl itemsControl)
        {
            if (itemsControl == null)
                return null;
            return itemsControl.ItemsSource == null ? itemsControl.Items : itemsControl.ItemsSource as IList;
        }

        private static void IsDragSourceChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // This stub handles only items controls and ignores any other element, whereas
            // gong-wpf-dragdrop also lets a plain element act as a drag source or drop target
            // through its DataContext.
            if (!(d is ItemsControl itemsControl))
                return;
            itemsControl.PreviewMouseLeftButtonDown -= DragSourceMouseDown;
            itemsControl.PreviewMouseMove -= DragSourceMouseMove;
            if ((bool)e.NewValue)
            {
                itemsControl.PreviewMouseLeftButtonDown += DragSourceMouseDown;
                itemsControl.PreviewMouseMove += DragSourceMouseMove;
            }
        }

        private static void IsDropTargetChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (!(d is ItemsControl itemsControl))
                return;
            itemsControl.DragOver -= DropTargetDragOver;
            itemsControl.Drop -= DropTargetDrop;
            itemsControl.AllowDrop = (bool)e.NewValue;
            if ((bool)e.NewValue)
            {
                itemsControl.DragOver += DropTargetDragOver;
                itemsControl.Drop += DropTargetDrop;
            }
        }

        private static void DragSourceMouseDown(object sender, MouseButtonEventArgs e)
        {
            var itemsControl = (ItemsControl)sender;
            var container = ItemsControl.ContainerFromElement(itemsControl, e.OriginalSource as DependencyObject);
            object item = container == null ? null : itemsControl.ItemContainerGenerator.ItemFromContainer(container);
            _pressedItem = item == null || item == DependencyProperty.UnsetValue ? null : new DraggedItem(item, itemsControl);
            _dragStart = e.GetPosition(itemsControl);
        }

        /// <summary>
        /// Starts the drag once the mouse, with the button held on an item, has moved further than
        /// the system's drag distance.
        /// </summary>
        private static void DragSourceMouseMove(object sender, MouseEventArgs e)
        {
            var itemsControl = (ItemsControl)sender;
            if (_pressedItem == null || _pressedItem.Source != itemsControl || e.LeftButton != MouseButtonState.Pressed)
                return;
            Vector moved = e.GetPosition(itemsControl) - _dragStart;
            if (System.Math.Abs(moved.X) < SystemParameters.MinimumHorizontalDragDistance && System.Math.Abs(moved.Y) < SystemParameters.MinimumVerticalDragDistance)
                return;
            var dragged = _pressedItem;
            _pressedItem = null;
            System.Windows.DragDrop.DoDragDrop(itemsControl, new DataObject(DataFormat, dragged), DragDropEffects.Move);
        }

        /// <summary>
        /// This stub draws no adorner while dragging, whereas gong-wpf-dragdrop's default drop
        /// handler shows an insertion marker at the drop position.
        /// </summary>
        private static void DropTargetDragOver(object sender, DragEventArgs e)
        {
            var dropInfo = DropInfoOf(sender, e);
            if (dropInfo == null)
                e.Effects = DragDropEffects.None;
            else
            {
                HandlerOf(sender).DragOver(dropInfo);
                e.Effects = dropInfo.Effects;
            }
            e.Handled = true;
        }

        private static void DropTargetDrop(object sender, DragEventArgs e)
        {
            var dropInfo = DropInfoOf(sender, e);
            if (dropInfo == null)
                return;
            var handler = HandlerOf(sender);
            handler.DragOver(dropInfo);
            if (dropInfo.Effects != DragDropEffects.None)
                handler.Drop(dropInfo);
            e.Handled = true;
        }

        private static DropInfo DropInfoOf(object sender, DragEventArgs e)
        {
            var dragged = e.Data.GetData(DataFormat) as DraggedItem;
            return dragged == null ? null : new DropInfo(dragged, (ItemsControl)sender, e);
        }

        private static IDropTarget HandlerOf(object sender)
        {
            return ((DependencyObject)sender).GetValue(DropHandlerProperty) as IDropTarget ?? DefaultHandler;
        }
    }
}

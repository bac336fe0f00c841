// Stand-in for GongSolutions.Wpf.DragDrop (the gong-wpf-dragdrop package), written for this project:
// the drop handler interfaces and the attached properties IsDragSource, IsDropTarget and
// DropHandler, working through WPF's own System.Windows.DragDrop.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Markup;

[assembly: XmlnsDefinition("urn:gong-wpf-dragdrop", "GongSolutions.Wpf.DragDrop")]

namespace GongSolutions.Wpf.DragDrop;

/// <summary>
/// What a drop handler gets: the dragged data, the effect it allows, and where the drop lands.
/// </summary>
public interface IDropInfo {
  /// <summary>
  /// The drag's data object (a System.Windows.DataObject, e.g. with the file drop list).
  /// </summary>
  object Data { get; }
  /// <summary>
  /// None (the default) refuses the drop; the handler sets Copy or Move to take it.
  /// </summary>
  DragDropEffects Effects { get; set; }
  /// <summary>
  /// The index of the row under the pointer, or the item count below the last row.
  /// </summary>
  int InsertIndex { get; }
}

/// <summary>
/// A drop handler, set through DragDrop.DropHandler.
/// </summary>
public interface IDropTarget {
  void DragOver(IDropInfo dropInfo);
  void Drop(IDropInfo dropInfo);
  void DragEnter(IDropInfo dropInfo);
  void DragLeave(IDropInfo dropInfo);
}

internal class DropInfo : IDropInfo {
  public DropInfo(object data, int insertIndex) {
    Data = data;
    InsertIndex = insertIndex;
  }
  public object Data { get; }
  public DragDropEffects Effects { get; set; } = DragDropEffects.None;
  public int InsertIndex { get; }
}

/// <summary>
/// The attached properties. A drag source (an ItemsControl) starts a drag of the row's item when
/// the mouse moves with the left button down; a drop target passes the drag events to its handler.
/// </summary>
public static class DragDrop {
  public static readonly DependencyProperty IsDragSourceProperty =
    DependencyProperty.RegisterAttached("IsDragSource", typeof(bool), typeof(DragDrop),
      new PropertyMetadata(false, IsDragSourceChanged));
  public static bool GetIsDragSource(DependencyObject obj) => (bool)obj.GetValue(IsDragSourceProperty);
  public static void SetIsDragSource(DependencyObject obj, bool value) => obj.SetValue(IsDragSourceProperty, value);

  public static readonly DependencyProperty IsDropTargetProperty =
    DependencyProperty.RegisterAttached("IsDropTarget", typeof(bool), typeof(DragDrop),
      new PropertyMetadata(false, IsDropTargetChanged));
  public static bool GetIsDropTarget(DependencyObject obj) => (bool)obj.GetValue(IsDropTargetProperty);
  public static void SetIsDropTarget(DependencyObject obj, bool value) => obj.SetValue(IsDropTargetProperty, value);

  public static readonly DependencyProperty DropHandlerProperty =
    DependencyProperty.RegisterAttached("DropHandler", typeof(IDropTarget), typeof(DragDrop),
      new PropertyMetadata(null));
  public static IDropTarget GetDropHandler(DependencyObject obj) => (IDropTarget)obj.GetValue(DropHandlerProperty);
  public static void SetDropHandler(DependencyObject obj, IDropTarget value) => obj.SetValue(DropHandlerProperty, value);

  // ドラッグ開始の位置と項目
  private static Point startPoint;
  private static object dragItem;

  private static void IsDragSourceChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) {
    if(d is not ItemsControl element) return;
    element.PreviewMouseLeftButtonDown -= SourceMouseDown;
    element.PreviewMouseMove -= SourceMouseMove;
    if((bool)e.NewValue) {
      element.PreviewMouseLeftButtonDown += SourceMouseDown;
      element.PreviewMouseMove += SourceMouseMove;
    }
  }

  private static void IsDropTargetChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) {
    if(d is not UIElement element) return;
    element.PreviewDragEnter -= TargetDragEnter;
    element.PreviewDragOver -= TargetDragOver;
    element.PreviewDragLeave -= TargetDragLeave;
    element.PreviewDrop -= TargetDrop;
    if((bool)e.NewValue) {
      element.AllowDrop = true;
      element.PreviewDragEnter += TargetDragEnter;
      element.PreviewDragOver += TargetDragOver;
      element.PreviewDragLeave += TargetDragLeave;
      element.PreviewDrop += TargetDrop;
    }
  }

  /// <summary>
  /// The item container (row) of the ItemsControl that holds the element, or null.
  /// </summary>
  private static DependencyObject ContainerOf(ItemsControl itemsControl, object element) {
    return element is DependencyObject d ? ItemsControl.ContainerFromElement(itemsControl, d) : null;
  }

  private static void SourceMouseDown(object sender, MouseButtonEventArgs e) {
    var itemsControl = (ItemsControl)sender;
    var container = ContainerOf(itemsControl, e.OriginalSource);
    dragItem = container == null ? null : itemsControl.ItemContainerGenerator.ItemFromContainer(container);
    startPoint = e.GetPosition(itemsControl);
  }

  private static void SourceMouseMove(object sender, MouseEventArgs e) {
    if(dragItem == null || dragItem == DependencyProperty.UnsetValue) return;
    if(e.LeftButton != MouseButtonState.Pressed) {
      dragItem = null;
      return;
    }
    var itemsControl = (ItemsControl)sender;
    Vector move = e.GetPosition(itemsControl) - startPoint;
    if(Math.Abs(move.X) < SystemParameters.MinimumHorizontalDragDistance &&
      Math.Abs(move.Y) < SystemParameters.MinimumVerticalDragDistance) return;
    var item = dragItem;
    dragItem = null;
    System.Windows.DragDrop.DoDragDrop(itemsControl, new DataObject(item), DragDropEffects.Copy | DragDropEffects.Move);
  }

  /// <summary>
  /// The drop info for a drag event on a drop target, or null when it has no handler.
  /// </summary>
  private static DropInfo MakeInfo(object sender, DragEventArgs e, out IDropTarget handler) {
    handler = GetDropHandler((DependencyObject)sender);
    if(handler == null) return null;
    int index = 0;
    if(sender is ItemsControl itemsControl) {
      var container = ContainerOf(itemsControl, e.OriginalSource);
      index = container == null ? itemsControl.Items.Count : itemsControl.ItemContainerGenerator.IndexFromContainer(container);
    }
    return new DropInfo(e.Data, index);
  }

  /// <summary>
  /// Passes the handler's effect on; the event is handled only when the handler takes the drop,
  /// so that e.g. a TextBox inside still gets its own text drags.
  /// </summary>
  private static void Apply(DragEventArgs e, DropInfo info) {
    e.Effects = info.Effects;
    if(info.Effects != DragDropEffects.None) e.Handled = true;
  }

  private static void TargetDragEnter(object sender, DragEventArgs e) {
    var info = MakeInfo(sender, e, out var handler);
    if(info == null) return;
    handler.DragEnter(info);
    handler.DragOver(info);
    Apply(e, info);
  }

  private static void TargetDragOver(object sender, DragEventArgs e) {
    var info = MakeInfo(sender, e, out var handler);
    if(info == null) return;
    handler.DragOver(info);
    Apply(e, info);
  }

  private static void TargetDragLeave(object sender, DragEventArgs e) {
    var info = MakeInfo(sender, e, out var handler);
    if(info == null) return;
    handler.DragLeave(info);
  }

  private static void TargetDrop(object sender, DragEventArgs e) {
    var info = MakeInfo(sender, e, out var handler);
    if(info == null) return;
    // 受け付けるドロップだけハンドラーに渡す
    handler.DragOver(info);
    if(info.Effects != DragDropEffects.None) handler.Drop(info);
    Apply(e, info);
  }
}

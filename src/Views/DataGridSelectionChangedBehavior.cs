/*
 * Keeps a bound collection of NoteData in step with the grid's selection by replaying each
 * SelectionChanged delta into it.
 */
using Microsoft.Xaml.Behaviors;
using MyNote.Data;
using Reactive.Bindings;
using System.Windows;
using System.Windows.Controls;

namespace MyNote.Views {
  // 指定したデータグリッドを対話処理したときのビヘイビアー
  internal class DataGridSelectionChangedBehavior: Behavior<DataGrid> {
    #region プロパティ:SelectedItems:選択されたノートデータ
    /// <summary>
    /// Must be bound to a non-null collection before the first selection change, because the
    /// handler adds to it directly.
    /// </summary>
    public static readonly DependencyProperty SelectedItemsProperty =
      DependencyProperty.Register("SelectedItems", typeof(ReactiveCollection<NoteData>), typeof(DataGridSelectionChangedBehavior),
        new UIPropertyMetadata((PropertyChangedCallback)null));

    public ReactiveCollection<NoteData> SelectedItems {
      get { return (ReactiveCollection<NoteData>)GetValue(SelectedItemsProperty); }
      set { SetValue(SelectedItemsProperty, value); }
    }
    #endregion
    protected override void OnAttached() {
      base.OnAttached();
      AssociatedObject.SelectionChanged += SelectionChanged;
    }
    /// <summary>
    /// データグリッドの選択状態をSelectedItemsに反映する
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void SelectionChanged(object sender, SelectionChangedEventArgs e) {
      // 選択追加が行われたらSelectedItemsに追加登録する
      foreach(var item in e.AddedItems) {
        // Additions are applied before removals, and every selected item must be a NoteData or the
        // cast throws. Add does not check for entries already present, so the collection matches
        // the grid only if it matched when the grid was first attached.
        SelectedItems.Add((NoteData)item);
      }
      // 選択取り消しが行われたらSelectedItemsから取り消し登録する
      foreach(var item in e.RemovedItems) {
        SelectedItems.Remove((NoteData)item);
      }
    }

    protected override void OnDetaching() {
      base.OnDetaching();
      AssociatedObject.SelectionChanged -= SelectionChanged;
    }
  }
}

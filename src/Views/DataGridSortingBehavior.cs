/*
 * When a column header is clicked to sort, this asks the NoteListWindowViewModel in the grid's
 * DataContext to re-sort its display list.
 */
using Microsoft.Xaml.Behaviors;
using MyNote.ViewModels;
using System.Windows.Controls;

namespace MyNote.Views {
  // 指定したデータグリッドを対話処理したときのビヘイビアー
  internal class DataGridSortingBehavior: Behavior<DataGrid> {
    protected override void OnAttached() {
      base.OnAttached();
      AssociatedObject.Sorting += Sorting;
    }
    private void Sorting(object sender, DataGridSortingEventArgs e) {
      // 表示用一覧をソートして更新する
      NoteListWindowViewModel viewModel = AssociatedObject.DataContext as NoteListWindowViewModel;
      // Does nothing when the DataContext is another type. The call is not awaited and e.Handled
      // stays false, so the grid's own sort runs as well.
      viewModel?.SortingAsync();
    }
    protected override void OnDetaching() {
      base.OnDetaching();
      AssociatedObject.Sorting -= Sorting;
    }
  }
}

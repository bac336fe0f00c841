/*
 * Runs SelectNoteCommand and then SelectedNoteChangedCommand on each grid selection change. While
 * the main window is visible, a close request becomes a queued hide through the view model's
 * IsVisible; otherwise the window closes.
 */
using MyNote.ViewModels;
using System.Windows;

namespace MyNote.Views {
  /// <summary>
  /// ノート一覧ウインドウ（メインのビューモデルが一度だけ非表示で作る）
  /// </summary>
  public partial class NoteListWindow: Window {
    public NoteListWindow() {
      InitializeComponent();
      var viewModel = (NoteListWindowViewModel)DataContext;
      // 一覧の選択変更
      grid.SelectionChanged += (s, e) => {
        viewModel.SelectNoteCommand.Execute();
        viewModel.SelectedNoteChangedCommand.Execute();
      };
      // 閉じずに隠す（アプリの終了中、メインウインドウが閉じた後はそのまま閉じる）
      Closing += (s, e) => {
        if(Application.Current.MainWindow?.IsVisible != true) return;
        e.Cancel = true;
        Dispatcher.InvokeAsync(() => { if(IsVisible) viewModel.IsVisible.Value = false; });
      };
    }
  }
}

/*
 * Passes the calendar's and note list's events to the view model that XAML set as DataContext. It
 * also releases the mouse capture a calendar day keeps after a click. While the main window is
 * visible, a close request hides this window instead of closing it.
 */
using MyNote.ViewModels;
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Input;

namespace MyNote.Views {
  /// <summary>
  /// カレンダーウインドウ（メインのビューモデルが一度だけ非表示で作る）
  /// </summary>
  public partial class CalendarWindow: Window {
    public CalendarWindow() {
      InitializeComponent();
      var viewModel = (CalendarWindowViewModel)DataContext;
      // カレンダーのイベント
      calendar.SelectedDatesChanged += (s, e) => viewModel.SelectDatesCommand.Execute(calendar.SelectedDates);
      calendar.DisplayDateChanged += (s, e) => viewModel.DisplayDateChangedCommand.Execute();
      calendar.Loaded += (s, e) => viewModel.CalendarLoadedCommand.Execute();
      // 日付を選んだ後のマウスキャプチャーを外す（次のクリックが一覧に届くように）
      calendar.PreviewMouseUp += (s, e) => { if(Mouse.Captured is CalendarItem) Mouse.Capture(null); };
      // 予定の選択
      noteList.SelectionChanged += (s, e) => viewModel.SelectNoteCommand.Execute();
      // 閉じずに隠す（アプリの終了中、メインウインドウが閉じた後はそのまま閉じる）
      Closing += (s, e) => {
        // If there is no main window, or it is not visible, the handler returns and the close goes
        // ahead.
        if(Application.Current.MainWindow?.IsVisible != true) return;
        e.Cancel = true;
        // Hiding is queued on the dispatcher through the view model's IsVisible; the check skips
        // it if the window is already hidden.
        Dispatcher.InvokeAsync(() => { if(IsVisible) viewModel.IsVisible.Value = false; });
      };
    }
  }
}

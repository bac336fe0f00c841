/*
 * Passes the main window's load, close, mouse-down and group-selection events to the XAML-created
 * view model as commands.
 */
using MyNote.ViewModels;
using System.Windows;

namespace MyNote.Views {
  /// <summary>
  /// メインウインドウ（DataContextはXAMLのMainWindowViewModel）
  /// </summary>
  public partial class MainWindow: Window {
    public MainWindow() {
      InitializeComponent();
      var viewModel = (MainWindowViewModel)DataContext;
      // ウインドウのイベント
      Loaded += (s, e) => viewModel.LoadedWindowCommand.Execute();
      Closed += (s, e) => viewModel.ClosedWindowCommand.Execute();
      PreviewMouseDown += (s, e) => viewModel.ClickWindowCommand.Execute();
      // 分類の選択変更
      groupList.SelectionChanged += (s, e) => viewModel.GroupSelectionChangedCommand.Execute();
      // 内容の選択範囲（ネット検索の文字列）
      contentBox.SelectionChanged += (s, e) => {
        viewModel.ContentSelectedText = contentBox.SelectedText;
        viewModel.ContentSelectionStart = contentBox.SelectionStart;
      };
    }
  }
}

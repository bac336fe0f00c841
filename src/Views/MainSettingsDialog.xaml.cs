/*
 * Shows the search settings dialog and hands the window to its view model.
 */
using MyNote.ViewModels;
using System.Windows;

namespace MyNote.Views {
  /// <summary>
  /// ネット検索の設定のダイアログ
  /// </summary>
  public partial class MainSettingsDialog: Window {
    public MainSettingsDialog() {
      InitializeComponent();
      DataContext = new MainSettingsDialogViewModel(this);
    }
  }
}

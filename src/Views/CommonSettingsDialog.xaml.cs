/*
 * Shows the common settings dialog and hands the window to its view model.
 */
using MyNote.ViewModels;
using System.Windows;

namespace MyNote.Views {
  /// <summary>
  /// 共通の設定のダイアログ
  /// </summary>
  public partial class CommonSettingsDialog: Window {
    public CommonSettingsDialog() {
      InitializeComponent();
      DataContext = new CommonSettingsDialogViewModel(this);
    }
  }
}

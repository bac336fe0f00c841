/*
 * Shows the version dialog and hands the window to its view model.
 */
using MyNote.ViewModels;
using System.Windows;

namespace MyNote.Views {
  /// <summary>
  /// バージョン情報のダイアログ
  /// </summary>
  public partial class VersionDialog: Window {
    public VersionDialog() {
      InitializeComponent();
      DataContext = new VersionDialogViewModel(this);
    }
  }
}

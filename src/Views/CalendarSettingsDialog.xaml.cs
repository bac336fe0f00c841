/*
 * Shows the calendar settings dialog and gives it a view model that holds the window itself.
 */
using MyNote.ViewModels;
using System.Windows;

namespace MyNote.Views {
  /// <summary>
  /// カレンダーの設定のダイアログ
  /// </summary>
  public partial class CalendarSettingsDialog: Window {
    public CalendarSettingsDialog() {
      InitializeComponent();
      DataContext = new CalendarSettingsDialogViewModel(this);
    }
  }
}

/*
 * Opens one of four modal dialogs when the attached menu item is clicked. The DialogType string
 * picks the dialog class, and the dialog is placed centered over OwnerWindow.
 */
using Microsoft.Xaml.Behaviors;
using System.Windows;
using System.Windows.Controls;

namespace MyNote.Views {
  /// <summary>
  /// メニュー項目のマウスクリックでダイアログを表示する
  /// </summary>
  public class MenuItemShowDialogBehavior: Behavior<MenuItem> {
    #region プロパティ:OwnerWindow:表示親のウインドウ
    public static readonly DependencyProperty OwnerWindowProperty =
      DependencyProperty.Register("OwnerWindow", typeof(Window), typeof(MenuItemShowDialogBehavior),
        new UIPropertyMetadata((PropertyChangedCallback)null));

    public Window OwnerWindow {
      get { return (Window)GetValue(OwnerWindowProperty); }
      set { SetValue(OwnerWindowProperty, value); }
    }
    #endregion

    #region プロパティ:DialogType:表示ダイアログの種類
    /// <summary>
    /// Defaults to empty. Only "Version", "CommonSettings", "MainSettings" and "CalendarSettings"
    /// open a dialog, matched case-sensitively; any other value makes a click do nothing.
    /// </summary>
    public static readonly DependencyProperty DialogTypeProperty =
      DependencyProperty.Register("DialogType", typeof(string), typeof(MenuItemShowDialogBehavior),
        new UIPropertyMetadata(string.Empty));

    public string DialogType {
      get { return (string)GetValue(DialogTypeProperty); }
      set { SetValue(DialogTypeProperty, value); }
    }
    #endregion

    protected override void OnAttached() {
      base.OnAttached();
      AssociatedObject.Click += ClickShowDialog;
    }

    /// <summary>
    /// Each click creates a new dialog instance. ShowDialog blocks this handler until the dialog
    /// closes, and the owner cannot be used in the meantime.
    /// </summary>
    private void ClickShowDialog(object sender, RoutedEventArgs e) {
      if(DialogType == "Version") {
        // バージョン情報のダイアログを表示（同期モード）
        Window win = new VersionDialog();
        // OwnerWindow becomes the dialog's owner and the point that CenterOwner centers on.
        win.Owner = OwnerWindow;
        win.WindowStartupLocation = WindowStartupLocation.CenterOwner;
        win.ShowDialog();
      }
      else if(DialogType == "CommonSettings") {
        // 共通の設定のダイアログを表示（同期モード）
        Window win = new CommonSettingsDialog();
        win.Owner = OwnerWindow;
        win.WindowStartupLocation = WindowStartupLocation.CenterOwner;
        win.ShowDialog();
      }
      else if(DialogType == "MainSettings") {
        // メインウインドウの設定のダイアログを表示（同期モード）
        Window win = new MainSettingsDialog();
        win.Owner = OwnerWindow;
        win.WindowStartupLocation = WindowStartupLocation.CenterOwner;
        win.ShowDialog();
      }
      else if(DialogType == "CalendarSettings") {
        // カレンダーの設定のダイアログを表示（同期モード）
        Window win = new CalendarSettingsDialog();
        win.Owner = OwnerWindow;
        win.WindowStartupLocation = WindowStartupLocation.CenterOwner;
        win.ShowDialog();
      }
    }

    protected override void OnDetaching() {
      base.OnDetaching();
      AssociatedObject.Click -= ClickShowDialog;
    }
  }
}

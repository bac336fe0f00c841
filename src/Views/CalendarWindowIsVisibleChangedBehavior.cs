/*
 * Restores the calendar window's saved size, position and maximized state from user settings when
 * the window becomes visible, and writes the current values back and saves them when it is hidden.
 * The five dependency properties are where values are exchanged: the window must bind them two-way
 * to its geometry, so that restored values reach the window and the hide branch reads live values.
 */
using Microsoft.Xaml.Behaviors;
using MyNote.Properties;
using System.Windows;

namespace MyNote.Views {

  internal class CalendarWindowIsVisibleChangedBehavior: Behavior<Window> {

    #region プロパティ:WindowWidth:ウィンドウの幅
    /// <summary>
    /// Registered with no default value or callback, so a double property starts at 0 until a
    /// binding sets it.
    /// </summary>
    public static readonly DependencyProperty WindowWidthProperty =
      DependencyProperty.Register("WindowWidth", typeof(double), typeof(CalendarWindowIsVisibleChangedBehavior),
        new UIPropertyMetadata((PropertyChangedCallback)null));

    public double WindowWidth {
      get { return (double)GetValue(WindowWidthProperty); }
      set { SetValue(WindowWidthProperty, value); }
    }
    #endregion

    #region プロパティ:WindowHeight:ウィンドウの長さ
    public static readonly DependencyProperty WindowHeightProperty =
      DependencyProperty.Register("WindowHeight", typeof(double), typeof(CalendarWindowIsVisibleChangedBehavior),
        new UIPropertyMetadata((PropertyChangedCallback)null));

    public double WindowHeight {
      get { return (double)GetValue(WindowHeightProperty); }
      set { SetValue(WindowHeightProperty, value); }
    }
    #endregion

    #region プロパティ:WindowLeft:ウィンドウの左端の位置
    public static readonly DependencyProperty WindowLeftProperty =
      DependencyProperty.Register("WindowLeft", typeof(double), typeof(CalendarWindowIsVisibleChangedBehavior),
        new UIPropertyMetadata((PropertyChangedCallback)null));

    public double WindowLeft {
      get { return (double)GetValue(WindowLeftProperty); }
      set { SetValue(WindowLeftProperty, value); }
    }
    #endregion

    #region プロパティ:WindowTop:ウィンドウの上端の位置
    public static readonly DependencyProperty WindowTopProperty =
      DependencyProperty.Register("WindowTop", typeof(double), typeof(CalendarWindowIsVisibleChangedBehavior),
        new UIPropertyMetadata((PropertyChangedCallback)null));

    public double WindowTop {
      get { return (double)GetValue(WindowTopProperty); }
      set { SetValue(WindowTopProperty, value); }
    }
    #endregion

    #region プロパティ:WindowState:ウィンドウの状態
    public static readonly DependencyProperty WindowStateProperty =
      DependencyProperty.Register("WindowState", typeof(WindowState), typeof(CalendarWindowIsVisibleChangedBehavior),
        new UIPropertyMetadata((PropertyChangedCallback)null));

    public WindowState WindowState {
      get { return (WindowState)GetValue(WindowStateProperty); }
      set { SetValue(WindowStateProperty, value); }
    }
    #endregion

    protected override void OnAttached() {
      base.OnAttached();
      AssociatedObject.IsVisibleChanged += WindowIsVisibleChanged;
    }

    protected override void OnDetaching() {
      base.OnDetaching();
      AssociatedObject.IsVisibleChanged -= WindowIsVisibleChanged;
    }

    /// <summary>
    /// IsVisibleTrue->False（Visibility.VisibleHidden）になる前に寸法位置を確保
    /// （ウインドウの位置、サイズを単位を変更して記憶する）
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void WindowIsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e) {
      Window window = sender as Window;
      if(window != null) {

        var setting = Settings.Default;

        // Restore branch. Each saved value is applied only if it passes its check; otherwise the
        // bound value is left as it is. Width and height must be positive and fit the primary work
        // area, so a saved width of 2500 on a work area 1920 wide is skipped.
        if(window.IsVisible) {
          if(setting.CalendarWindowWidth > 0) {
            if(setting.CalendarWindowWidth <= SystemParameters.WorkArea.Width) WindowWidth = setting.CalendarWindowWidth;
          }
          if(setting.CalendarWindowHeight > 0) {
            if(setting.CalendarWindowHeight <= SystemParameters.WorkArea.Height) WindowHeight = setting.CalendarWindowHeight;
          }
          // The left edge is applied only when left plus the saved width stays inside the virtual
          // screen. For example, left 1500 plus width 800 gives 2300, which is past a screen 1920
          // wide, so the left edge is not restored. A stored NaN fails the >= 0 test and is
          // skipped too. The saved width is used here even when it was not applied above.
          if(setting.CalendarWindowLeft >= 0) {
            if(setting.CalendarWindowLeft + setting.CalendarWindowWidth < SystemParameters.VirtualScreenWidth) WindowLeft = setting.CalendarWindowLeft;
          }
          if(setting.CalendarWindowTop >= 0) {
            if(setting.CalendarWindowTop + setting.CalendarWindowHeight < SystemParameters.VirtualScreenHeight) WindowTop = setting.CalendarWindowTop;
          }
          // Only sets Maximized. A false setting leaves the current window state as it is.
          if(setting.CalendarWindowMaximized) WindowState = WindowState.Maximized;
        }
        else {
          // 非表示になる前なのでWindow.ActualWidth/ActualHeightの値は有効、WindowLeft/WindowTopはNaN
          setting.CalendarWindowWidth = WindowWidth;
          setting.CalendarWindowHeight = WindowHeight;
          setting.CalendarWindowLeft = WindowLeft;
          setting.CalendarWindowTop = WindowTop;
          setting.CalendarWindowMaximized = WindowState == WindowState.Maximized;
          // Saves on every hide, not only when the app exits.
          setting.Save();
        }
      }
    }
  }
}

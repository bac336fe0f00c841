/*
 * Restores the main window's saved size, position and maximized state from user settings through
 * five bound dependency properties whenever the window's visibility changes. It only reads the
 * settings; MainWindowClosingBehavior writes the same keys when the window closes.
 */
using Microsoft.Xaml.Behaviors;
using MyNote.Properties;
using System.Windows;

namespace MyNote.Views {

  public class MainWindowIsVisibleChangedBehavior: Behavior<Window> {

    #region プロパティ:WindowWidth:ウィンドウの幅
    public static readonly DependencyProperty WindowWidthProperty =
      DependencyProperty.Register("WindowWidth", typeof(double), typeof(MainWindowIsVisibleChangedBehavior),
        new UIPropertyMetadata((PropertyChangedCallback)null));

    public double WindowWidth {
      get { return (double)GetValue(WindowWidthProperty); }
      set { SetValue(WindowWidthProperty, value); }
    }
    #endregion

    #region プロパティ:WindowHeight:ウィンドウの長さ
    public static readonly DependencyProperty WindowHeightProperty =
      DependencyProperty.Register("WindowHeight", typeof(double), typeof(MainWindowIsVisibleChangedBehavior),
        new UIPropertyMetadata((PropertyChangedCallback)null));

    public double WindowHeight {
      get { return (double)GetValue(WindowHeightProperty); }
      set { SetValue(WindowHeightProperty, value); }
    }
    #endregion

    #region プロパティ:WindowLeft:ウィンドウの左端の位置
    public static readonly DependencyProperty WindowLeftProperty =
      DependencyProperty.Register("WindowLeft", typeof(double), typeof(MainWindowIsVisibleChangedBehavior),
        new UIPropertyMetadata((PropertyChangedCallback)null));

    public double WindowLeft {
      get { return (double)GetValue(WindowLeftProperty); }
      set { SetValue(WindowLeftProperty, value); }
    }
    #endregion

    #region プロパティ:WindowTop:ウィンドウの上端の位置
    public static readonly DependencyProperty WindowTopProperty =
      DependencyProperty.Register("WindowTop", typeof(double), typeof(MainWindowIsVisibleChangedBehavior),
        new UIPropertyMetadata((PropertyChangedCallback)null));

    public double WindowTop {
      get { return (double)GetValue(WindowTopProperty); }
      set { SetValue(WindowTopProperty, value); }
    }
    #endregion

    #region プロパティ:WindowState:ウィンドウの状態
    public static readonly DependencyProperty WindowStateProperty =
      DependencyProperty.Register("WindowState", typeof(WindowState), typeof(MainWindowIsVisibleChangedBehavior),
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
    /// 表示状態が変わったときに記憶したウインドウの位置、サイズ、状態を復元する
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void WindowIsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e) {
      // There is no IsVisible test here, so the restore runs when the window is hidden as well as
      // when it is shown.
      if(sender is Window) {

        var setting = Settings.Default;

        // Each size must be positive and no larger than the primary work area. For example, a
        // saved height of 1200 on a work area 1040 high is skipped, and the bound height keeps its
        // current value.
        if(setting.MainWindowWidth > 0) {
          if(setting.MainWindowWidth <= SystemParameters.WorkArea.Width) WindowWidth = setting.MainWindowWidth;
        }
        if(setting.MainWindowHeight > 0) {
          if(setting.MainWindowHeight <= SystemParameters.WorkArea.Height) WindowHeight = setting.MainWindowHeight;
        }
        // The edge must be non-negative, and the far edge, computed with the saved size, must lie
        // strictly inside the virtual screen. For example, top 300 plus height 900 gives 1200,
        // which is not below a screen 1080 high, so the top is not restored. NaN values fail the
        // >= 0 test.
        if(setting.MainWindowLeft >= 0) {
          if(setting.MainWindowLeft + setting.MainWindowWidth < SystemParameters.VirtualScreenWidth) WindowLeft = setting.MainWindowLeft;
        }
        if(setting.MainWindowTop >= 0) {
          if(setting.MainWindowTop + setting.MainWindowHeight < SystemParameters.VirtualScreenHeight) WindowTop = setting.MainWindowTop;
        }
        // Only moves the window to Maximized; a false setting never returns it to Normal.
        if(setting.MainWindowMaximized) WindowState = WindowState.Maximized;
      }
    }
  }
}

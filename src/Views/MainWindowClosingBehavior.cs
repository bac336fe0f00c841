/*
 * Handles the main window's Closing event. It stores the bound size, position and maximized flag
 * in user settings, runs the bound save command, then either cancels the close after a Yes/No
 * prompt or shuts the whole application down. IsSavedFile is read right after the command runs, so
 * the command must update that binding before it returns.
 */
using Microsoft.Xaml.Behaviors;
using MyNote.Models;
using MyNote.Properties;
using System.ComponentModel;
using System.Windows;

namespace MyNote.Views {
  /// <summary>
  /// メインウインドウが終了する前のアクション、ウインドウ情報の記憶
  /// </summary>
  public class MainWindowClosingBehavior: Behavior<Window> {

    #region プロパティ:WindowWidth:ウィンドウの幅
    public static readonly DependencyProperty WindowWidthProperty =
      DependencyProperty.Register("WindowWidth", typeof(double), typeof(MainWindowClosingBehavior),
        new UIPropertyMetadata((PropertyChangedCallback)null));

    public double WindowWidth {
      get { return (double)GetValue(WindowWidthProperty); }
      set { SetValue(WindowWidthProperty, value); }
    }
    #endregion

    #region プロパティ:WindowHeight:ウィンドウの長さ
    public static readonly DependencyProperty WindowHeightProperty =
      DependencyProperty.Register("WindowHeight", typeof(double), typeof(MainWindowClosingBehavior),
        new UIPropertyMetadata((PropertyChangedCallback)null));

    public double WindowHeight {
      get { return (double)GetValue(WindowHeightProperty); }
      set { SetValue(WindowHeightProperty, value); }
    }
    #endregion

    #region プロパティ:WindowLeft:ウィンドウの左端の位置
    public static readonly DependencyProperty WindowLeftProperty =
      DependencyProperty.Register("WindowLeft", typeof(double), typeof(MainWindowClosingBehavior),
        new UIPropertyMetadata((PropertyChangedCallback)null));

    public double WindowLeft {
      get { return (double)GetValue(WindowLeftProperty); }
      set { SetValue(WindowLeftProperty, value); }
    }
    #endregion

    #region プロパティ:WindowTop:ウィンドウの上端の位置
    public static readonly DependencyProperty WindowTopProperty =
      DependencyProperty.Register("WindowTop", typeof(double), typeof(MainWindowClosingBehavior),
        new UIPropertyMetadata((PropertyChangedCallback)null));

    public double WindowTop {
      get { return (double)GetValue(WindowTopProperty); }
      set { SetValue(WindowTopProperty, value); }
    }
    #endregion

    #region プロパティ:WindowState:ウィンドウの状態
    public static readonly DependencyProperty WindowStateProperty =
      DependencyProperty.Register("WindowState", typeof(WindowState), typeof(MainWindowClosingBehavior),
        new UIPropertyMetadata((PropertyChangedCallback)null));

    public WindowState WindowState {
      get { return (WindowState)GetValue(WindowStateProperty); }
      set { SetValue(WindowStateProperty, value); }
    }
    #endregion

    #region プロパティ:SaveFileCommand:ファイル保存コマンド
    /// <summary>
    /// Required: WindowClosing calls Execute on it without a null check and passes null as the
    /// parameter.
    /// </summary>
    public static readonly DependencyProperty SaveFileCommandProperty =
      DependencyProperty.Register("SaveFileCommand", typeof(System.Windows.Input.ICommand), typeof(MainWindowClosingBehavior),
        new UIPropertyMetadata((PropertyChangedCallback)null));

    public System.Windows.Input.ICommand SaveFileCommand {
      get { return (System.Windows.Input.ICommand)GetValue(SaveFileCommandProperty); }
      set { SetValue(SaveFileCommandProperty, value); }
    }
    #endregion

    #region プロパティ:IsSavedFile:処理後のファイル保存判定
    /// <summary>
    /// Read after SaveFileCommand has run; when true, the exit prompt is shown.
    /// </summary>
    public static readonly DependencyProperty IsSavedFileProperty =
      DependencyProperty.Register("IsSavedFile", typeof(bool), typeof(MainWindowClosingBehavior),
        new UIPropertyMetadata((PropertyChangedCallback)null));

    public bool IsSavedFile {
      get { return (bool)GetValue(IsSavedFileProperty); }
      set { SetValue(IsSavedFileProperty, value); }
    }
    #endregion

    protected override void OnAttached() {
      base.OnAttached();
      AssociatedObject.Closing += WindowClosing;
    }

    protected override void OnDetaching() {
      base.OnDetaching();
      AssociatedObject.Closing -= WindowClosing;
    }

    private void WindowClosing(object sender, CancelEventArgs e) {
      if(sender is Window) {

        var setting = Settings.Default;

        // 非表示になる前なのでWindow.ActualWidth/ActualHeightの値は有効、WindowLeft/WindowTopはNaN
        setting.MainWindowWidth = WindowWidth;
        setting.MainWindowHeight = WindowHeight;
        setting.MainWindowLeft = WindowLeft;
        setting.MainWindowTop = WindowTop;
        setting.MainWindowMaximized = WindowState == WindowState.Maximized;

        // Geometry is saved before the prompt, so it is stored even when the user then cancels the
        // close.
        setting.Save();
      }

      SaveFileCommand.Execute(null);
      // When false, the app ends at once. When true, the prompt is shown: No sets Cancel and
      // returns, which keeps the window open, and Yes falls through to shutdown.
      if(IsSavedFile) {
        // 変更が保存されていません｡終了しますか？
        if(MessageBox.Show(Properties.Resources.ExitApplication,
          Properties.Resources.Confirm,
          MessageBoxButton.YesNo, MessageBoxImage.Information) == MessageBoxResult.No) {
          // 終了処理を中断
          e.Cancel = true;
          return;
        }
      }

      // Ends the whole application, not just this window, so any other open windows close with it
      // and App.OnExit runs.
      Application.Current.Shutdown();
    }
  }
}

/*
 * Saves and restores the note list window's size, position, maximized state, insert-position flag
 * and selected row in user settings, driven by the window's visibility changes. When the window
 * becomes visible, the saved geometry is pushed into the bound properties after range checks. When
 * it is hidden, all seven values are read from the bindings and saved. DoEvents is a separate
 * helper that lets the dispatcher work through pending work inside a nested frame.
 */
using Microsoft.Xaml.Behaviors;
using MyNote.Properties;
using System.Windows;
using System.Windows.Threading;

namespace MyNote.Views {

  internal class NoteListWindowIsVisibleChangedBehavior: Behavior<Window> {

    #region プロパティ:WindowWidth:ウィンドウの幅
    public static readonly DependencyProperty WindowWidthProperty =
      DependencyProperty.Register("WindowWidth", typeof(double), typeof(NoteListWindowIsVisibleChangedBehavior),
        new UIPropertyMetadata((PropertyChangedCallback)null));

    public double WindowWidth {
      get { return (double)GetValue(WindowWidthProperty); }
      set { SetValue(WindowWidthProperty, value); }
    }
    #endregion

    #region プロパティ:WindowHeight:ウィンドウの長さ
    public static readonly DependencyProperty WindowHeightProperty =
      DependencyProperty.Register("WindowHeight", typeof(double), typeof(NoteListWindowIsVisibleChangedBehavior),
        new UIPropertyMetadata((PropertyChangedCallback)null));

    public double WindowHeight {
      get { return (double)GetValue(WindowHeightProperty); }
      set { SetValue(WindowHeightProperty, value); }
    }
    #endregion

    #region プロパティ:WindowLeft:ウィンドウの左端の位置
    public static readonly DependencyProperty WindowLeftProperty =
      DependencyProperty.Register("WindowLeft", typeof(double), typeof(NoteListWindowIsVisibleChangedBehavior),
        new UIPropertyMetadata((PropertyChangedCallback)null));

    public double WindowLeft {
      get { return (double)GetValue(WindowLeftProperty); }
      set { SetValue(WindowLeftProperty, value); }
    }
    #endregion

    #region プロパティ:WindowTop:ウィンドウの上端の位置
    public static readonly DependencyProperty WindowTopProperty =
      DependencyProperty.Register("WindowTop", typeof(double), typeof(NoteListWindowIsVisibleChangedBehavior),
        new UIPropertyMetadata((PropertyChangedCallback)null));

    public double WindowTop {
      get { return (double)GetValue(WindowTopProperty); }
      set { SetValue(WindowTopProperty, value); }
    }
    #endregion

    #region プロパティ:WindowState:ウィンドウの状態
    public static readonly DependencyProperty WindowStateProperty =
      DependencyProperty.Register("WindowState", typeof(WindowState), typeof(NoteListWindowIsVisibleChangedBehavior),
        new UIPropertyMetadata((PropertyChangedCallback)null));

    public WindowState WindowState {
      get { return (WindowState)GetValue(WindowStateProperty); }
      set { SetValue(WindowStateProperty, value); }
    }
    #endregion

    #region プロパティ:IsInsertAfter:リストの現在選択行の前後どちらに挿入追加するか
    /// <summary>
    /// Defaults to true. It is written to the settings on hide, but this behavior does not restore
    /// it.
    /// </summary>
    public static readonly DependencyProperty IsInsertAfterProperty =
      DependencyProperty.Register("IsInsertAfter", typeof(bool), typeof(NoteListWindowIsVisibleChangedBehavior),
        new UIPropertyMetadata(true));

    public bool IsInsertAfter {
      get { return (bool)GetValue(IsInsertAfterProperty); }
      set { SetValue(IsInsertAfterProperty, value); }
    }
    #endregion

    #region プロパティ:SelectedIndex:ノート一覧の選択行番号
    /// <summary>
    /// Defaults to 0. Like IsInsertAfter, it is only written to the settings on hide.
    /// </summary>
    public static readonly DependencyProperty SelectedIndexProperty =
      DependencyProperty.Register("SelectedIndex", typeof(int), typeof(NoteListWindowIsVisibleChangedBehavior),
        new UIPropertyMetadata(0));

    public int SelectedIndex {
      get { return (int)GetValue(SelectedIndexProperty); }
      set { SetValue(SelectedIndexProperty, value); }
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

        if(window.IsVisible) {
          // Width and height must be positive and fit the primary work area. For example, a saved
          // width of 700 on a work area 1920 wide is applied.
          if(setting.NoteListWindowWidth > 0) {
            if(setting.NoteListWindowWidth <= SystemParameters.WorkArea.Width) WindowWidth = setting.NoteListWindowWidth;
          }
          if(setting.NoteListWindowHeight > 0) {
            if(setting.NoteListWindowHeight <= SystemParameters.WorkArea.Height) WindowHeight = setting.NoteListWindowHeight;
          }
          // Position is checked against the virtual screen using the saved size, even if that size
          // was rejected above. For example, left 1300 plus width 700 gives 2000, which is not
          // below 1920, so the left edge keeps its bound value. A stored NaN also fails the >= 0
          // test.
          if(setting.NoteListWindowLeft >= 0) {
            if(setting.NoteListWindowLeft + setting.NoteListWindowWidth < SystemParameters.VirtualScreenWidth) WindowLeft = setting.NoteListWindowLeft;
          }
          if(setting.NoteListWindowTop >= 0) {
            if(setting.NoteListWindowTop + setting.NoteListWindowHeight < SystemParameters.VirtualScreenHeight) WindowTop = setting.NoteListWindowTop;
          }
          // Only moves the window to Maximized; false leaves the state as it is.
          if(setting.NoteListWindowMaximized) WindowState = WindowState.Maximized;
        }
        else {
          // 非表示になる前なのでWindow.ActualWidth/ActualHeightの値は有効、WindowLeft/WindowTopはNaN
          setting.NoteListWindowWidth = WindowWidth;
          setting.NoteListWindowHeight = WindowHeight;
          setting.NoteListWindowLeft = WindowLeft;
          setting.NoteListWindowTop = WindowTop;
          setting.NoteListWindowMaximized = WindowState == WindowState.Maximized;
          // The list settings are written only here, together with the geometry, so they are saved
          // each time the window is hidden.
          setting.IsInsertAfter = IsInsertAfter;
          setting.ListSelectedIndex = SelectedIndex;
          // One Save call persists all seven values.
          setting.Save();
        }
      }
    }

    /// <summary>
    /// Windows Formsのように画面の更新等を行い固まらないようにする
    /// </summary>
    private void DoEvents() {
      // PushFrame runs a nested message loop on this frame until its Continue turns false.
      var frame = new DispatcherFrame();
      // The callback is queued at Background priority, which is below input and render, so it runs
      // only after those pending items are processed. It then ends the nested loop, and PushFrame
      // returns.
      Dispatcher.CurrentDispatcher.BeginInvoke(DispatcherPriority.Background,
        new DispatcherOperationCallback(
          (f) => { ((DispatcherFrame)f).Continue = false; return null; }), frame);
      Dispatcher.PushFrame(frame);
    }
  }
}

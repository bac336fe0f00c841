/*
 * Starts one instance of the app by holding a named mutex, loads the saved theme into a merged
 * resource dictionary, and on exit releases the mutex and disposes the singleton models.
 * ChangeTheme has effect only after OnStartup has built the dictionary through MakeTheme.
 */
using System.Threading;
using System.Windows;

namespace MyNote {

  public partial class App : Application {
    /// <summary>
    /// Merged into the application resources once, and ChangeTheme only swaps its Source, so a
    /// theme change replaces the styles in place.
    /// </summary>
    private ResourceDictionary themeDictionary;

    // 二重起動防止
    private static Mutex mutex;

    // 終了時の処理
    protected override void OnExit(ExitEventArgs e) {
      // An instance that failed to get the mutex closed it and set it to null in OnStartup, so it
      // returns here without releasing the mutex or disposing the models.
      if (mutex == null) return;
      mutex.ReleaseMutex();
      mutex.Close();
      mutex = null;
      // モデルの解放処理
      Models.MainModel.GetInstance().Dispose();
      Models.NoteListModel.GetInstance().Dispose();
      Models.CalendarModel.GetInstance().Dispose();
      Models.Memento.GetInstance().Dispose();
    }

    protected override void OnStartup(StartupEventArgs e) {
      // Mutex で二重起動を防止
      mutex = new Mutex(false, "MyNote-{0a828305-793e-403c-bb55-1fdde62fea3e}");
      // 二重に起動されていないか？
      if (!mutex.WaitOne(0, false)) {
        // 二重起動されたらメッセージを表示して終了
        MessageBox.Show("すでにMyNoteは起動しています。");
        mutex.Close();
        mutex = null;
        Shutdown();
        return;
      }
      // Properties.Settings.Default.SelectedTheme の値を参照する
      string theme = MyNote.Properties.Settings.Default.SelectedTheme;
      // An empty setting falls back to this default, which MakeTheme turns into "Light.Violet".
      if(theme == string.Empty) theme = "Light Violet";
      // テーマディクショナリを生成
      MakeTheme(theme);
    }

    /// <summary>
    /// テーマディクショナリを生成する
    /// </summary>
    /// <param name="name">テーマ名</param>
    private void MakeTheme(string name) {
      // テーマディクショナリ
      themeDictionary =
        new ResourceDictionary();
      // テーマを追加
      Current.Resources.MergedDictionaries.Add(themeDictionary);
      // テーマファイルを参照
      ChangeTheme(name.Replace(" ", "."));
    }

    /// <summary>
    /// テーマファイルを参照する
    /// </summary>
    /// <param name="name">テーマ名</param>
    public void ChangeTheme(string name) {
      // Null until MakeTheme has run. The name must already use dots: "Light.Violet" gives the
      // path .../Styles/Themes/Light.Violet.xaml.
      if (themeDictionary == null) return;
      // テーマファイルのパスを作成
      string uri =
        string.Format("pack://application:,,,/MahApps.Metro;component/Styles/Themes/{0}.xaml", name);
      // テーマを参照変更
      themeDictionary.Source =
        new System.Uri(uri);
    }
  }
}

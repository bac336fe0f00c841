/*
 * Edits the app theme and font size. The constructor builds a fixed map from theme enum values to
 * display names, preselects the theme whose name equals the saved setting, and loads the saved
 * font size. On close, the chosen theme name is converted into a resource name and applied through
 * the App instance. Both values are then written to the saved settings before the window closes.
 */
using MyNote.Data;
using MyNote.Properties;
using Reactive.Bindings;
using Reactive.Bindings.Extensions;
using System.Windows;

namespace MyNote.ViewModels
{
    internal class CommonSettingsDialogViewModel : ViewModelBase
    {
        /// <summary>
        /// テーマのリスト
        /// </summary>
        public ReactiveProperty<Dictionary<NoteData.ThemeItem, string>> ThemeList { get; }

        /// <summary>
        /// 選択されたテーマのインデックス
        /// </summary>
        public ReactiveProperty<int> SelectedThemeIndex { get; }

        /// <summary>
        /// フォントのサイズ
        /// </summary>
        public ReactiveProperty<double> FontSize { get; }

        /// <summary>
        /// 設定ダイアログを閉じるコマンド
        /// </summary>
        public ReactiveCommand CloseDialogCommand { get; }

        private Window dialog;

        private ReactivePropertySlim<int> selectedThemeIndex = new(0);
        /// <summary>
        /// The default of 14 is always replaced in the constructor by the saved font size.
        /// </summary>
        private ReactivePropertySlim<double> fontSize = new(14);
        private ReactiveProperty<Dictionary<NoteData.ThemeItem, string>> themeList = new();

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="dialog">設定ダイアログ</param>
        public CommonSettingsDialogViewModel(Window dialog)
        {
            this.dialog = dialog;
            SelectedThemeIndex = selectedThemeIndex.ToReactivePropertyAsSynchronized(x => x.Value).AddTo(Disposables);
            ThemeList = themeList.ToReactivePropertyAsSynchronized(x => x.Value).AddTo(Disposables);
            FontSize = fontSize.ToReactivePropertyAsSynchronized(x => x.Value).AddTo(Disposables);
            CloseDialogCommand = new ReactiveCommand()
                .WithSubscribe(() => CloseDialog())
                .AddTo(Disposables);

            themeList.Value = new()
            {
                {NoteData.ThemeItem.LightViolet, "Light Violet" },
                {NoteData.ThemeItem.DarkViolet, "Dark Violet" },
                {NoteData.ThemeItem.LightRed, "Light Red" },
                {NoteData.ThemeItem.DarkRed, "Dark Red" },
                {NoteData.ThemeItem.LightGreen, "Light Green" },
                {NoteData.ThemeItem.DarkGreen, "Dark Green" },
                {NoteData.ThemeItem.LightBlue, "Light Blue" },
                {NoteData.ThemeItem.DarkBlue, "Dark Blue" },
                {NoteData.ThemeItem.LightYellow, "Light Yellow" },
                {NoteData.ThemeItem.DarkYellow, "Dark Yellow" },
                {NoteData.ThemeItem.LightOrange, "Light Orange" },
                {NoteData.ThemeItem.DarkOrange, "Dark Orange" },
                {NoteData.ThemeItem.LightBrown, "Light Brown" },
                {NoteData.ThemeItem.DarkBrown, "Dark Brown" },
            };

            // A saved name that matches no entry makes FirstOrDefault return a default pair, so
            // the theme whose enum value is zero is preselected.
            NoteData.ThemeItem item = themeList.Value.FirstOrDefault(x => x.Value == Settings.Default.SelectedTheme).Key;
            selectedThemeIndex.Value = (int)item;
            fontSize.Value = Settings.Default.FontSize;
        }

        /// <summary>
        /// デストラクタ
        /// </summary>
        ~CommonSettingsDialogViewModel()
        {
            Disposables.Clear();
        }

        /// <summary>
        /// 設定ダイアログの「OK」ボタンがクリックされたとき
        /// </summary>
        private void CloseDialog()
        {
            int selectedThemeIndex = SelectedThemeIndex.Value;
            // The index is cast back to the enum to find the display name; an index that is not a
            // key makes the indexer throw KeyNotFoundException.
            string themename = themeList.Value[(NoteData.ThemeItem)selectedThemeIndex];
            // Spaces become dots to form the name passed to ChangeTheme, so "Dark Blue" is sent as
            // "Dark.Blue".
            string themeResourceName = themename.Replace(" ", ".");
            var app = (App)Application.Current;
            app.ChangeTheme(themeResourceName);

            // The display name, not the resource name, is stored, because that is what the
            // constructor matches against.
            Settings.Default.SelectedTheme = themename;
            // The font size is only stored here; this method does not apply it to any window.
            Settings.Default.FontSize = fontSize.Value;

            dialog.Close();
        }
    }
}

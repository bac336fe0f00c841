/*
 * Chooses which site is used for web searches. The constructor builds a fixed map from site enum
 * values to display names and loads the saved selection index. Unlike the other settings dialogs,
 * the index is stored as a plain int and is never looked up in the map. The close command saves
 * the index and closes the window.
 */
using MyNote.Data;
using MyNote.Properties;
using Reactive.Bindings;
using Reactive.Bindings.Extensions;
using System.Windows;

namespace MyNote.ViewModels
{
    internal class MainSettingsDialogViewModel : ViewModelBase
    {
        /// <summary>
        /// ネット検索を使うサイトのリスト
        /// </summary>
        public ReactiveProperty<Dictionary<NoteData.SiteItem, string>> SiteList { get; }

        /// <summary>
        /// 選択されたサイトのインデックス
        /// </summary>
        public ReactiveProperty<int> SelectedSiteIndex { get; }

        /// <summary>
        /// 設定ダイアログを閉じるコマンド
        /// </summary>
        public ReactiveCommand CloseDialogCommand { get; }

        /// <summary>
        /// Window passed in at construction and closed by CloseDialog after the setting is saved.
        /// </summary>
        private Window dialog;

        private ReactivePropertySlim<int> selectedSiteIndex = new(0);
        private ReactiveProperty<Dictionary<NoteData.SiteItem, string>> siteList = new();

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="dialog">設定ダイアログ</param>
        public MainSettingsDialogViewModel(Window dialog)
        {
            this.dialog = dialog;
            SelectedSiteIndex = selectedSiteIndex.ToReactivePropertyAsSynchronized(x => x.Value).AddTo(Disposables);
            SiteList = siteList.ToReactivePropertyAsSynchronized(x => x.Value).AddTo(Disposables);
            CloseDialogCommand = new ReactiveCommand()
                .WithSubscribe(() => CloseDialog())
                .AddTo(Disposables);

            // The saved index is assigned before the list is built and is not checked against the
            // map's keys.
            selectedSiteIndex.Value = Settings.Default.SearchSiteIndex;

            siteList.Value = new()
            {
                { NoteData.SiteItem.Google, "Google" },
                { NoteData.SiteItem.Yahoo, "Yahoo! Japan" },
                { NoteData.SiteItem.Excite, "Excite" },
                { NoteData.SiteItem.Goo, "Goo" },
                { NoteData.SiteItem.Rakuten, "Rakuten" },
            };
        }

        /// <summary>
        /// デストラクタ
        /// </summary>
        ~MainSettingsDialogViewModel()
        {
            Disposables.Clear();
        }

        /// <summary>
        /// 設定ダイアログの「OK」ボタンがクリックされたとき
        /// </summary>
        private void CloseDialog()
        {
            // The raw index is saved as it stands, with no conversion through the enum or the map.
            Settings.Default.SearchSiteIndex = selectedSiteIndex.Value;

            dialog.Close();
        }
    }
}

/*
 * Backs a dialog that shows a fixed license text. Its only command closes the window, and nothing
 * is saved.
 */
using Reactive.Bindings;
using Reactive.Bindings.Extensions;
using System.Windows;

namespace MyNote.ViewModels
{
    internal class VersionDialogViewModel : ViewModelBase
    {
        /// <summary>
        /// ライセンスのテキスト
        /// </summary>
        public ReactiveProperty<string> LicenseText { get; }

        /// <summary>
        /// ダイアログを閉じるコマンド
        /// </summary>
        public ReactiveCommand CloseDialogCommand { get; }

        private Window dialog;

        /// <summary>
        /// Starts as null; the constructor replaces it with the fixed text, which reaches the view
        /// through LicenseText.
        /// </summary>
        private ReactivePropertySlim<string> licenseText = new(null);

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="dialog">ライセンスダイアログ</param>
        public VersionDialogViewModel(Window dialog)
        {
            this.dialog = dialog;
            LicenseText = licenseText.ToReactivePropertyAsSynchronized(x => x.Value).AddTo(Disposables);
            CloseDialogCommand = new ReactiveCommand()
                .WithSubscribe(() => CloseDialog())
                .AddTo(Disposables);

            // A fixed heading string is shown rather than text loaded from a file or resource.
            licenseText.Value = "プログラム使用許諾契約書";
        }

        /// <summary>
        /// ダイアログの「OK」ボタンがクリックされたとき
        /// </summary>
        private void CloseDialog()
        {
            // Closes the window passed to the constructor; no settings are read or written.
            dialog.Close();
        }
    }
}

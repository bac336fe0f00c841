/*
 * Drives the print dialog: the window and a PrintSetting come in through the constructor, and
 * commands record the user's choice and close the window. The choice is kept twice, in the
 * bindable DialogResult and in a plain field, and the close command hands the plain field to the
 * main model's print-dialog handler on a pool thread.
 */
using Microsoft.Win32;
using MyNote.Data;
using MyNote.Models;
using MyNote.Utils;
using Reactive.Bindings;
using Reactive.Bindings.Extensions;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;

namespace MyNote.ViewModels;

internal class PrintDialogViewModel : ViewModelBase {
    private Window dialog;
    private IMainModel mainModel;
    private INoteListModel listModel;

    private string fileName;
    private List<NoteData> noteList;
    private bool dialogResult;

    private string printText;
    private int printPosition;
    private FontFamily printFont;

    public ReactiveProperty<bool> DialogResult {get;}

    public PrintDialogViewModel(Window dialog, PrintSetting setting) {
        this.dialog = dialog;
        mainModel = MainModel.GetInstance();
        listModel = NoteListModel.GetInstance();
        // All four commands are registered in the base class's Disposables alongside DialogResult.
        this.DialogResult = new ReactiveProperty<bool>().AddTo(this.Disposables);
        this.PrintCommand = new ReactiveCommand().WithSubscribe(() => ExecutePrint()).AddTo(this.Disposables);
        this.PreviewCommand = new ReactiveCommand().WithSubscribe(() => ExecutePreview()).AddTo(this.Disposables);
        this.CancelCommand = new ReactiveCommand().WithSubscribe(() => CancelPrint()).AddTo(this.Disposables);
        this.CloseDialogCommand = new AsyncReactiveCommand().WithSubscribe(() => CloseDialogAsync()).AddTo(this.Disposables);

        fileName = setting.FileName;
        noteList = setting.NoteList;
    }
    public ReactiveCommand PrintCommand { get; }
    public ReactiveCommand PreviewCommand { get; }
    public ReactiveCommand CancelCommand { get; }
    public AsyncReactiveCommand CloseDialogCommand { get; }
    #region "update command"
    private void ExecutePrint() {
        // Both result values are set before Close so anything running as the window closes already
        // sees the choice.
        DialogResult.Value = true;
        dialogResult = true;
        dialog.Close();
    }
    private void ExecutePreview() {

    }
    private void CancelPrint() {
        DialogResult.Value = false;
        dialogResult = false;
        dialog.Close();
    }

    /// <summary>
    /// Runs on a pool thread; the task it returns ends when the apply does, so the command waits
    /// for it.
    /// </summary>
    private Task CloseDialogAsync() {
        return Task.Run(() => {
            // If the dialog closes without Print or Cancel, dialogResult still holds its default
            // false.
            return mainModel.ApplyPrintDialogAsync(dialogResult);
        });
    }
    #endregion
}

/*
 * Serves as the view model for the note list window. Through ToReactivePropertyAsSynchronized, it
 * mirrors properties of the list model, the main model and the undo/redo memento as two-way
 * synchronized reactive properties, so a change on either side is copied to the other. Its
 * commands forward to those shared singleton models, and its IDropTarget members turn a
 * drag-and-drop into a move at the drop index. Every binding and command is added to Disposables,
 * so disposing the view model unhooks it from the singletons. The list's selected note flows from
 * model.SelectNote through selectNote to the main model.
 */
using GongSolutions.Wpf.DragDrop;
using MyNote.Data;
using MyNote.Models;
using MyNote.Properties;
using Reactive.Bindings;
using Reactive.Bindings.Extensions;
using System;
using System.Collections.Generic;
using System.Reactive;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace MyNote.ViewModels
{
    internal class NoteListWindowViewModel : ViewModelBase, IDropTarget
    {
        #region プロパティ

        /// <summary>
        /// SelectedMode and NoteSelectedItems are not tied to any model here, so the view must fill
        /// NoteSelectedItems, which the remove and cut commands hand to the model.
        /// </summary>
        public ReactiveProperty<bool> SelectedMode { get; } = new();
        public ReactiveCollection<NoteData> NoteSelectedItems { get; } = new();
        public ReactiveProperty<bool> Topmost { get; }
        public ReactiveProperty<string> Title { get; }
        public ReactiveProperty<bool> IsVisible { get; }
        public ReactiveProperty<int> SearchColumnIndex { get; set; }
        public ReactiveProperty<string> SearchKeyword { get; set; }
        public ReactiveProperty<bool> IsEnabledCancel { get; }
        public ReactiveProperty<bool> IsEnabledCut { get; }
        public ReactiveProperty<bool> IsEnabledPaste { get; }
        public ReactiveProperty<bool> IsEnabledUndo { get; }
        public ReactiveProperty<bool> IsEnabledRedo { get; }
        public ReactiveProperty<int> NoteIndex { get; set; }
        /// <summary>
        /// Gives a read-only projection of model.NoteList using an identity selector, so the view
        /// sees the same NoteData objects the model holds.
        /// </summary>
        public ReadOnlyReactiveCollection<NoteData> NoteList { get; }
        public ReactiveProperty<bool> IsEnabledMove { get; }
        public ReactiveProperty<bool> IsInsertBefore { get; }
        public ReactiveProperty<bool> IsInsertAfter { get; }
        /// <summary>
        /// Maps each search enum value to its localized label for the search-column combo box.
        /// </summary>
        public Dictionary<NoteData.SearchItem, string> SearchItems { get; }
        public ReactiveProperty<double> ListGroupWidth { get; }
        public ReactiveProperty<double> ListTitleWidth { get; }
        public ReactiveProperty<double> FontSize { get; }
        #endregion

        #region コマンド
        /// <summary>
        /// With AsyncReactiveCommand, the command is disabled while the task from its handler runs,
        /// which keeps a second click from starting the same operation twice.
        /// </summary>
        public AsyncReactiveCommand SearchNoteCommand { get; }
        /// <summary>
        /// Takes the DataGrid as its parameter because cancelling also clears that grid's column
        /// sort.
        /// </summary>
        public AsyncReactiveCommand<DataGrid> CancelNoteCommand { get; }
        public AsyncReactiveCommand MoveNoteUpCommand { get; }
        public AsyncReactiveCommand MoveNoteDownCommand { get; }
        /// <summary>
        /// Goes through RemoveNoteAsync, which asks for confirmation before calling the model,
        /// unlike cut, which passes the selection straight through.
        /// </summary>
        public AsyncReactiveCommand RemoveNoteCommand { get; }
        public AsyncReactiveCommand CutNoteCommand { get; }
        public AsyncReactiveCommand PasteNoteCommand { get; }
        /// <summary>
        /// Undo and redo go to the main model, while their enable flags come from the memento.
        /// </summary>
        public AsyncReactiveCommand UndoNoteCommand { get; }
        public AsyncReactiveCommand RedoNoteCommand { get; }
        public AsyncReactiveCommand SelectNoteCommand { get; }
        public AsyncReactiveCommand SelectedNoteChangedCommand { get; }
        #endregion
        void IDropTarget.DragOver(IDropInfo dropInfo)
        {
            // Always reports Move, so every position in the list is accepted as a drop target.
            dropInfo.Effects = DragDropEffects.Move;
        }
        void IDropTarget.Drop(IDropInfo dropInfo)
        {
            // Only the insert index from the drop is passed, and the model's task is not awaited.
            var index = dropInfo.InsertIndex;
            model.MoveNoteAsync(index);
        }
        void IDropTarget.DragEnter(IDropInfo dropInfo)
        {
        }
        void IDropTarget.DragLeave(IDropInfo dropInfo)
        {
        }
        /// <summary>
        /// The task returned here completes once the model call returns, because the lambda does
        /// not await it.
        /// </summary>
        public Task SortingAsync()
        {
            return Task.Run(() =>
            {
                model.SortingAsync();
            });
        }

        private Task CancelFilterAsync(DataGrid dataGrid)
        {
            return Task.Run(() =>
            {
                // The collection view and the DataGrid belong to the UI thread, so the work is
                // marshalled back through the dispatcher from the pool thread.
                Application.Current.Dispatcher.Invoke(() =>
                {
                    var collectionView = CollectionViewSource.GetDefaultView(dataGrid.ItemsSource);
                    // Clears the user's column sort first, so the cancelled view shows the model's
                    // own order.
                    collectionView.SortDescriptions.Clear();
                    model.CancelNoteAsync();
                });
            });
        }

        private Task RemoveNoteAsync()
        {
            return Task.Run(() =>
            {
                // The box offers only Yes and No, so any answer other than No goes on to remove.
                if (MessageBox.Show(MyNote.Properties.Resources.MessageRemoveNote, MyNote.Properties.Resources.Confirm, MessageBoxButton.YesNo, MessageBoxImage.Information) == MessageBoxResult.No)
                {
                    return;
                }
                // Passes the live selection collection, not a copy, to the model.
                model.RemoveNoteAsync(NoteSelectedItems);
            });
        }

        /// <summary>
        /// Focuses the grid, sets the current cell to column 0 of the row and selects it; index
        /// must be within Items and the grid must have a column, or the indexers throw.
        /// </summary>
        private void SelectRow(DataGrid dataGrid, int index)
        {
            dataGrid.Focus();
            var row = new DataGridCellInfo(dataGrid.Items[index], dataGrid.Columns[0]);
            dataGrid.CurrentCell = row;
            dataGrid.SelectedIndex = index;
        }
        /// <summary>
        /// selectNote must be assigned before the subscription at the end, which depends on it.
        /// </summary>
        public NoteListWindowViewModel()
        {
            // The models are singletons, so this window shares their state with every other user
            // of them.
            model = NoteListModel.GetInstance();

            var mainModel = MainModel.GetInstance();

            // The memento supplies only the undo and redo enable flags here.
            var memento = Memento.GetInstance();

            // 一覧ウィンドウのタイトル
            Title = model.Title.ToReactivePropertyAsSynchronized(x => x.Value)
                .AddTo(Disposables);

            // 一覧ウィンドウの表示フラグ
            IsVisible = model.IsVisible
                .ToReactivePropertyAsSynchronized(x => x.Value)
                .AddTo(Disposables);

            // 一覧ウィンドウの最前面フラグ
            Topmost = mainModel.NoteListTopmost.ToReactivePropertyAsSynchronized(x => x.Value)
                .AddTo(Disposables);

            // 検索列のインデックス
            SearchColumnIndex = model.SearchColumnIndex.ToReactivePropertyAsSynchronized(x => x.Value)
                .AddTo(Disposables);

            // 検索キーワード
            SearchKeyword = model.SearchKeyword.ToReactivePropertyAsSynchronized(x => x.Value)
                .AddTo(Disposables);

            // フィルタキャンセルボタンの押下制御
            IsEnabledCancel = model.IsEnabledCancel.ToReactivePropertyAsSynchronized(x => x.Value)
                .AddTo(Disposables);

            // カットボタンの押下制御
            IsEnabledCut = model.IsEnabledCut.ToReactivePropertyAsSynchronized(x => x.Value)
                .AddTo(Disposables);

            // ペーストボタンの押下制御
            IsEnabledPaste = model.IsEnabledPaste.ToReactivePropertyAsSynchronized(x => x.Value)
                .AddTo(Disposables);

            // アンドゥボタンの押下制御
            IsEnabledUndo = memento.IsEnabledUndo.ToReactivePropertyAsSynchronized(x => x.Value)
                .AddTo(Disposables);

            // リドゥボタンの押下制御
            IsEnabledRedo = memento.IsEnabledRedo.ToReactivePropertyAsSynchronized(x => x.Value)
                .AddTo(Disposables);

            // ノートの選択インデックス
            NoteIndex = model.NoteIndex.ToReactivePropertyAsSynchronized(x => x.Value)
                .AddTo(Disposables);

            // メモリストはバインディング対象
            NoteList = model.NoteList.ToReadOnlyReactiveCollection(x => x)
                .AddTo(Disposables);

            // ノート移動ボタンの押下制御
            IsEnabledMove = model.IsEnabledMove.ToReactivePropertyAsSynchronized(x => x.Value)
                .AddTo(Disposables);

            // ノート移動前挿入フラグ
            IsInsertBefore = model.IsInsertBefore.ToReactivePropertyAsSynchronized(x => x.Value)
                .AddTo(Disposables);

            // ノート移動後挿入フラグ
            IsInsertAfter = model.IsInsertAfter.ToReactivePropertyAsSynchronized(x => x.Value)
                .AddTo(Disposables);

            // 一覧ウィンドウの表示フラグ
            IsVisible = mainModel.IsListVisible.ToReactivePropertyAsSynchronized(x => x.Value)
                .AddTo(Disposables);

            // Mirrors the model's selected note but is not exposed to the view; it exists to feed
            // the subscription below.
            selectNote = model.SelectNote.ToReactivePropertyAsSynchronized(x => x.Value)
                .AddTo(Disposables);

            // 全リスト部幅
            ListGroupWidth = model.ListGroupWidth.ToReactivePropertyAsSynchronized(x => x.Value)
                .AddTo(Disposables);

            // タイトル列幅
            ListTitleWidth = model.ListTitleWidth.ToReactivePropertyAsSynchronized(x => x.Value)
                .AddTo(Disposables);

            // フォントサイズ
            FontSize = model.FontSize.ToReactivePropertyAsSynchronized(x => x.Value)
                .AddTo(Disposables);

            // 検索アイテムコンボボックス用の辞書
            SearchItems = new Dictionary<NoteData.SearchItem, String>
            {
                [NoteData.SearchItem.All] = MyNote.Properties.Resources.NoteListAll,
                [NoteData.SearchItem.DateTime] = MyNote.Properties.Resources.NoteListDayTime,
                [NoteData.SearchItem.Priority] = MyNote.Properties.Resources.NoteListPriority,
                [NoteData.SearchItem.Group] = MyNote.Properties.Resources.MainGroup,
                [NoteData.SearchItem.Title] = MyNote.Properties.Resources.MainTitle,
                [NoteData.SearchItem.Content] = MyNote.Properties.Resources.MainContent,
            };

            // 検索コマンド
            SearchNoteCommand = new AsyncReactiveCommand().WithSubscribe(() => model.SearchNoteAsync()).AddTo(Disposables);

            // キャンセルコマンド
            CancelNoteCommand = new AsyncReactiveCommand<DataGrid>().WithSubscribe(x => CancelFilterAsync(x))
                .AddTo(Disposables);

            // ノート上移動コマンド
            MoveNoteUpCommand = new AsyncReactiveCommand().WithSubscribe(() => model.MoveNoteUpAsync()).AddTo(Disposables);

            // ノート下移動コマンド
            MoveNoteDownCommand = new AsyncReactiveCommand().WithSubscribe(() => model.MoveNoteDownAsync()).AddTo(Disposables);

            // ノート削除コマンド
            RemoveNoteCommand = new AsyncReactiveCommand().WithSubscribe(() => RemoveNoteAsync()).AddTo(Disposables);

            // ノートカットコマンド
            CutNoteCommand = new AsyncReactiveCommand().WithSubscribe(() => model.CutNoteAsync(NoteSelectedItems)).AddTo(Disposables);

            // ノートペーストコマンド
            PasteNoteCommand = new AsyncReactiveCommand().WithSubscribe(() => model.PasteNoteAsync()).AddTo(Disposables);

            // ノートアンドゥコマンド
            UndoNoteCommand = new AsyncReactiveCommand().WithSubscribe(() => mainModel.UndoNoteAsync()).AddTo(Disposables);

            // ノートリドゥコマンド
            RedoNoteCommand = new AsyncReactiveCommand().WithSubscribe(() => mainModel.RedoNoteAsync()).AddTo(Disposables);

            // ノート選択コマンド
            SelectNoteCommand = new AsyncReactiveCommand().WithSubscribe(() => model.SelectNoteAsync()).AddTo(Disposables);

            // ノート変更コマンド
            SelectedNoteChangedCommand = new AsyncReactiveCommand().WithSubscribe(() => model.SelectedNoteChangedAsync()).AddTo(Disposables);

            // 一覧のノート選択変更で本体を更新
            selectNote.Subscribe(x =>
            {
                // Sends the chosen note and the current list to the main model without awaiting
                // it; with the default mode, this also runs once at subscription with the current
                // value.
                mainModel.SelectNoteAsync(x, NoteList);
            }).AddTo(Disposables);
        }
        /// <summary>
        /// Held as the INoteListModel interface, though it is set from NoteListModel.GetInstance.
        /// </summary>
        private INoteListModel model;
        /// <summary>
        /// Synchronized copy of the list model's selected note, watched in the constructor.
        /// </summary>
        private ReactiveProperty<NoteData> selectNote;
    }
}

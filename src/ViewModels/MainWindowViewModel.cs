/*
 * Connects the main note window to shared main, note-list, calendar and undo/redo model instances.
 * Most bindable properties are two-way mirrors of model properties, and most commands forward
 * straight to a model method. The constructor also subscribes to model properties so that a change
 * raised by one model is passed on to the others: note updates, list reloads, selection changes
 * and the note date-time. File dialogs, confirmation prompts and input checks run in this class
 * before the model is called. Everything created in the constructor goes into Disposables, which
 * ClosedWindowAsync releases after the model saves its parameters.
 */
using GongSolutions.Wpf.DragDrop;
using Microsoft.Win32;
using MyNote.Data;
using MyNote.Models;
using MyNote.Properties;
using MyNote.Utils;
using MyNote.Views;
using Reactive.Bindings;
using Reactive.Bindings.Extensions;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Web;
using System.Windows.Controls;
using static MyNote.Data.NoteData;

namespace MyNote.ViewModels
{
  /// <summary>
  /// メインウィンドウのViewModelクラス
  /// </summary>
  internal class MainWindowViewModel : ViewModelBase, IDropTarget
  {
    //==========================================================
    // フィールドの定義
    //==========================================================
    // モデルのインスタンス
    private IMainModel model;
    // メメントモデルのインスタンス
    private IMemento memento;
    // 保存試行の有無
    private ReactivePropertySlim<bool> isSavedFile = new(false);
    // 処理停止通知
    private ReactiveProperty<NotifyData> notifyNote;
    // 処理停止通知（他クラス通知用）
    private ReactiveProperty<NotifyData> listNotifyNote;
    // 遷移処理通知（ノート一覧クラス通知用）
    private ReactiveProperty<int> noteIndex;
    // ノートファイルのフルパス名
    private ReactiveProperty<string> noteFilePath;
    // ノート一覧の更新通知と通知件数
    private ReactiveProperty<int> loadNoteListCount;
    // ノート一覧ボタンで選択したノート
    private ReactiveProperty<NoteData> selectNote;
    // カレンダーのリストボタンで選択したノート
    private ReactiveProperty<NoteData> calendarNote;
    // ノート一覧リストボックス
    private ReadOnlyReactiveCollection<NoteData> listNotes;
    // ノート日時（メインモデル側）
    private ReactiveProperty<string> noteDateTime;

    /// <summary>
    /// Text the view keeps updated with the current selection in the content box. SearchWebCommand
    /// reads it when the command runs, not when the command is created, so the latest selection is
    /// searched.
    /// </summary>
    public string ContentSelectedText { get; set; } = string.Empty;
    /// <summary>
    /// Runs in fixed phases: get the model instances, mirror their properties, create the commands,
    /// then wire the subscriptions. The subscriptions are made last because they read properties
    /// and use the list-model collection assigned in the earlier phases.
    /// </summary>
    public MainWindowViewModel()
    {
      //==========================================================
      // モデルのインスタンスを生成
      //==========================================================
      model = MainModel.GetInstance();
      // The list and calendar models are kept only as locals. Lambdas in the command and
      // subscription setup capture them, so they stay reachable for as long as those subscriptions
      // live.
      INoteListModel listModel = NoteListModel.GetInstance();
      // The calendar model is used only by the relay subscriptions and the three font-size
      // commands.
      ICalendarModel calendarModel = CalendarModel.GetInstance();
      // Kept in a field because the memento model is needed again after construction, by the
      // IsEnabledCancel subscription.
      memento = Memento.GetInstance();
      //==========================================================
      // MainModelプロパティ
      //==========================================================
      // ウィンドウタイトル
      MainTitle = model.MainTitle.ToReactivePropertyAsSynchronized(x => x.Value).AddTo(Disposables);
      // 最前面表示の有無
      Topmost = model.Topmost.ToReactivePropertyAsSynchronized(x => x.Value).AddTo(Disposables);
      // ノート分類リストボックス
      NoteGroupList = model.NoteGroupList.ToReadOnlyReactiveCollection().AddTo(Disposables);
      // ノート分類入力
      NoteGroupValue = model.NoteGroupValue.ToReactivePropertyAsSynchronized(x => x.Value).AddTo(Disposables);
      // ノート重要度コンボボックスのインデックス
      NotePriority = model.NotePriority.ToReactivePropertyAsSynchronized(x => x.Value).AddTo(Disposables);
      // ノート分類テキストボックス
      NoteGroupText = model.NoteGroupText.ToReactivePropertyAsSynchronized(x => x.Value).AddTo(Disposables);
      // ノートタイトルテキストボックス
      NoteTitle = model.NoteTitle.ToReactivePropertyAsSynchronized(x => x.Value).AddTo(Disposables);
      // ノート内容テキストボックス
      NoteContent = model.NoteContent.ToReactivePropertyAsSynchronized(x => x.Value).AddTo(Disposables);
      // ノート内容フォントサイズ
      FontSize = model.FontSize.ToReactivePropertyAsSynchronized(x => x.Value).AddTo(Disposables);
      // ノート括弧リストボックスのインデックス
      BracketsIndex = model.BracketsIndex.ToReactivePropertyAsSynchronized(x => x.Value).AddTo(Disposables);
      // ノート括弧リストボックス
      BracketsList = model.BracketsList.ToReadOnlyReactiveCollection().AddTo(Disposables);
      // 選択した括弧情報
      BracketsValue = model.BracketsValue.ToReactivePropertyAsSynchronized(x => x.Value).AddTo(Disposables);
      // 括弧挿入テキストボックス
      BracketsText = model.BracketsText.ToReactivePropertyAsSynchronized(x => x.Value).AddTo(Disposables);
      //==========================================================
      // NoteListModelプロパティ
      //==========================================================
      NoteDateTime = listModel.NoteDateTime.ToReactivePropertyAsSynchronized(x => x.Value).AddTo(Disposables);
      // The private field mirrors the main model's date-time, while the public NoteDateTime
      // mirrors the list model's. The subscription further down pushes each main-model value into
      // the list model.
      noteDateTime = model.NoteDateTime.ToReactivePropertyAsSynchronized(x => x.Value).AddTo(Disposables);
      // MainModel/NoteListModelのノート更新検知
      notifyNote = model.UpdateNote.ToReactivePropertyAsSynchronized(x => x.Value).AddTo(Disposables);
      // Update notices raised by the list model. They are relayed to the main and calendar models
      // below.
      listNotifyNote = listModel.UpdateNote.ToReactivePropertyAsSynchronized(x => x.Value).AddTo(Disposables);
      // ノート遷移（ノート一覧ウィンドウ側）
      noteIndex = model.NoteIndex.ToReactivePropertyAsSynchronized(x => x.Value).AddTo(Disposables);
      // ノートファイル名
      noteFilePath = model.NoteFilePath.ToReactivePropertyAsSynchronized(x => x.Value).AddTo(Disposables);
      // ファイル操作履歴リストボックス
      HistFileList = model.HistFileList.ToReadOnlyReactiveCollection().AddTo(Disposables);
      // ノート一覧更新通知と通知件数
      loadNoteListCount = model.LoadNoteListCount.ToReactivePropertyAsSynchronized(x => x.Value).AddTo(Disposables);
      // フィルタリングで選択行を変更したノートのUniqueKey
      selectNote = listModel.SelectNote.ToReactivePropertyAsSynchronized(x => x.Value).AddTo(Disposables);
      // カレンダーのリストボタンで選択を変更したノートのUniqueKey
      calendarNote = calendarModel.SelectNote.ToReactivePropertyAsSynchronized(x => x.Value).AddTo(Disposables);
      // ノート一覧リストボックス
      listNotes = listModel.NoteList.ToReadOnlyReactiveCollection().AddTo(Disposables);
      // ノート一覧検索ボタンの表示/非表示
      IsEnabledMove = listModel.IsEnabledCancel.ToReactivePropertyAsSynchronized(x => x.Value).AddTo(Disposables);
      // 操作履歴の復元/再実行ボタンの有効/無効
      IsEnabledUndo = memento.IsEnabledUndo.ToReactivePropertyAsSynchronized(x => x.Value).AddTo(Disposables);
      // SaveNoteFile reads these two flags to decide whether there is anything to write.
      IsEnabledRedo = memento.IsEnabledRedo.ToReactivePropertyAsSynchronized(x => x.Value).AddTo(Disposables);
      // 保存試行の有無
      IsSavedFile = isSavedFile.ToReactivePropertyAsSynchronized(x => x.Value).AddTo(Disposables);
      // ファイル操作履歴のGrid.ISVisible
      IsHistVisible = model.IsHistVisible.ToReactivePropertyAsSynchronized(x => x.Value).AddTo(Disposables);
      // Shows the empty-history placeholder. IsHistVisible, just above, controls the history grid.
      IsHistEmptyVisible = model.IsHistEmptyVisible.ToReactivePropertyAsSynchronized(x => x.Value).AddTo(Disposables);
      //==========================================================
      // コマンドを定義
      //==========================================================
      // ウインドウのロード処理
      LoadedWindowCommand = new AsyncReactiveCommand().WithSubscribe(() => model.LoadParameterAsync()).AddTo(Disposables);
      // ノート一覧ボタン押下時の処理
      ShowNoteListCommand = new AsyncReactiveCommand().WithSubscribe(() => model.ShowNoteListAsync()).AddTo(Disposables);
      // ノート分類ListBox選択変更時の処理
      GroupSelectionChangedCommand = new AsyncReactiveCommand().WithSubscribe(() =>
        model.GroupSelectionChangedAsync()).AddTo(Disposables);
      // ノート括弧追加タグ押下時の処理
      AddBracketsCommand = new AsyncReactiveCommand().WithSubscribe(() => model.AddBracketsAsync()).AddTo(Disposables);
      // ノート括弧削除タグ押下時の処理
      DelBracketsCommand = new AsyncReactiveCommand().WithSubscribe(() => model.DelBracketsAsync()).AddTo(Disposables);
      // 内容にノート括弧挿入ボタン押下時の処理
      InsertBracketsCommand = new AsyncReactiveCommand<TextBox>()
        .WithSubscribe(x => model.InsertBracketsAsync(x.SelectionStart, x.SelectionLength))
        .AddTo(Disposables);
      // ファイルメニュー操作
      NewFileCommand = new AsyncReactiveCommand().WithSubscribe(() => NewFileAsync()).AddTo(Disposables);
      // 保閉メニュー操作
      OpenFileCommand = new AsyncReactiveCommand().WithSubscribe(() => OpenFileAsync()).AddTo(Disposables);
      // 編集履歴メニュー操作
      OpenHistFileCommand = new AsyncReactiveCommand<int>().WithSubscribe(x => OpenHistFileAsync(x)).AddTo(Disposables);
      // Takes no index and clears the whole history after confirmation.
      ClearFileHistCommand = new AsyncReactiveCommand().WithSubscribe(() => ClearFileHistAsync()).AddTo(Disposables);
      // 別名で保存メニュー操作
      SaveFileAsNameCommand = new AsyncReactiveCommand().WithSubscribe(() => SaveFileAsNameAsync()).AddTo(Disposables);
      // 終了メニュー操作
      ExitAppCommand = new AsyncReactiveCommand().WithSubscribe(() => ExitAppAsync()).AddTo(Disposables);
      // 上方のノート移動ボタン押下時の処理
      MoveToPrevCommand = new AsyncReactiveCommand().WithSubscribe(() => model.MoveToPrevAsync(listNotes)).AddTo(Disposables);
      // 下方のノート移動ボタン押下時の処理
      MoveToNextCommand = new AsyncReactiveCommand().WithSubscribe(() => model.MoveToNextAsync(listNotes)).AddTo(Disposables);
      // ノートカレンダー表示ボタン押下時の処理
      ShowCalendarCommand = new AsyncReactiveCommand().WithSubscribe(() => model.ShowCalendarAsync()).AddTo(Disposables);
      // 追加ボタン押下時の処理
      AddNoteCommand = new AsyncReactiveCommand().WithSubscribe(() => AddNoteAsync()).AddTo(Disposables);
      // 変更ボタン押下時の処理
      WriteNoteCommand = new AsyncReactiveCommand().WithSubscribe(() => WriteNoteAsync()).AddTo(Disposables);
      // クリアボタン押下時の処理
      ClearInputCommand = new AsyncReactiveCommand().WithSubscribe(() => model.ClearInputAsync()).AddTo(Disposables);
      // 削除ボタン押下時の処理
      RemoveNoteCommand = new AsyncReactiveCommand().WithSubscribe(() => model.RemoveNoteAsync()).AddTo(Disposables);
      // 復元ボタン押下時の処理
      UndoNoteCommand = new AsyncReactiveCommand().WithSubscribe(() => model.UndoNoteAsync()).AddTo(Disposables);
      // 再実行ボタン押下時の処理
      RedoNoteCommand = new AsyncReactiveCommand().WithSubscribe(() => model.RedoNoteAsync()).AddTo(Disposables);
      // ノートの検索ボタンの処理
      SearchWebCommand = new AsyncReactiveCommand().WithSubscribe(() => model.SearchWebAsync(ContentSelectedText)).AddTo(Disposables);
      // フォントサイズ変更ボタンの処理
      DefaultFontSizeCommand = new AsyncReactiveCommand().WithSubscribe(() =>
        DefaultFontSizeAsync(model, listModel, calendarModel)).AddTo(Disposables);
      // Each font-size command passes all three models, so the main, list and calendar windows
      // change size together.
      IncreaseFontSizeCommand = new AsyncReactiveCommand().WithSubscribe(() =>
        IncreaseFontSizeAsync(model, listModel, calendarModel)).AddTo(Disposables);
      // Decreases the size in the same main, list, calendar order as the other font-size commands.
      DecreaseFontSizeCommand = new AsyncReactiveCommand().WithSubscribe(() =>
        DecreaseFontSizeAsync(model, listModel, calendarModel)).AddTo(Disposables);
      // ファイルを上書保存
      SaveFileCommand = new ReactiveCommand().WithSubscribe(() => SaveNoteFile()).AddTo(Disposables);
      // ウインドウを閉じた時の処理
      ClosedWindowCommand = new AsyncReactiveCommand().WithSubscribe(() => ClosedWindowAsync()).AddTo(Disposables);
      // ウインドウをクリックした時の処理
      ClickWindowCommand = new AsyncReactiveCommand().WithSubscribe(() => model.ClickWindowAsync()).AddTo(Disposables);
      //==========================================================
      // ストリームを購読
      //==========================================================
      // ノートが更新された時の処理（処理停止通知）
      notifyNote.Subscribe(x => listModel.NotifyNoteAsync(x)).AddTo(Disposables);
      // By default a ReactiveProperty emits its current value when subscribed, so each of these
      // handlers also runs once during construction. The main model's notices go to the list and
      // calendar models. The calendar model's own UpdateNote is not subscribed here, so it reaches
      // no other model through this class.
      notifyNote.Subscribe(x => calendarModel.NotifyNoteAsync(x)).AddTo(Disposables);
      // List-model notices go to the main and calendar models, never back to the list model.
      listNotifyNote.Subscribe(x => model.NotifyNoteAsync(x)).AddTo(Disposables);
      // With the lines above, the calendar model receives notices from both the main and the list
      // model.
      listNotifyNote.Subscribe(x => calendarModel.NotifyNoteAsync(x)).AddTo(Disposables);
      // 前後のノートに遷移する処理（編集履歴から遷移）
      noteIndex.Subscribe(x => listModel.SetNoteIndexAsync(x)).AddTo(Disposables);
      // ノート一覧を更新する処理（操作開始通知）
      loadNoteListCount.Subscribe(x => listModel.NotifyLoadNoteListAsync()).AddTo(Disposables);
      // The count's value is ignored; only a change matters. Because the default mode drops
      // repeated equal values, the main model must give a different number each time to trigger
      // another reload of both the list and the calendar.
      loadNoteListCount.Subscribe(x => calendarModel.NotifyLoadNoteListAsync()).AddTo(Disposables);
      // ノート一覧リストボックスの選択行を変更する処理
      selectNote.Subscribe(x => model.SelectNoteAsync(x, listNotes)).AddTo(Disposables);
      // A note chosen in the calendar is handled exactly like one chosen in the note list: the
      // same main-model method, with the same list contents.
      calendarNote.Subscribe(x => model.SelectNoteAsync(x, listNotes)).AddTo(Disposables);
      // ノート日時テキストボックスを評価する処理
      noteDateTime.Subscribe(x => listModel.UpdateNoteDateTimeAsync(x)).AddTo(Disposables);
      // ノート一覧検索ボタンの有効/無効切り替え検知
      listModel.IsEnabledCancel.Subscribe(x => memento.EnableUndoRedoAsync(x)).AddTo(Disposables);
      // 初期化処理
      PriorityItems = NoteData.PriorityDic;
      // Windows are built here only as locals inside the constructor; this class keeps no
      // reference to them.
      NoteListWindow noteListWindow = new();
      CalendarWindow calendarWindow = new();
    }
    //==========================================================
    // デストラクタ
    //==========================================================
    ~MainWindowViewModel()
    {

    }
    //==========================================================
    // 一般/選択プロパティ（取得のみ）
    //==========================================================
    // ウィンドウタイトルバー
    public ReactiveProperty<string> MainTitle { get; }
    // 最前面表示の有無
    public ReactiveProperty<bool> Topmost { get; }
    // ノート分類リストボックス
    public ReadOnlyReactiveCollection<string> NoteGroupList { get; }
    // ノート分類入力
    public ReactiveProperty<string> NoteGroupValue { get; }
    // ノート重要度コンボボックスのインデックス
    public ReactiveProperty<int> NotePriority { get; }
    // ノート分類テキストボックス
    public ReactiveProperty<string> NoteGroupText { get; }
    // ノートタイトルテキストボックス
    public ReactiveProperty<string> NoteTitle { get; }
    // ノート内容テキストボックス
    public ReactiveProperty<string> NoteContent { get; }
    // ノート内容フォントサイズ
    public ReactiveProperty<double> FontSize { get; }
    // ノート括弧リストボックスのインデックス
    public ReactiveProperty<int> BracketsIndex { get; }
    // ノート括弧リストボックス
    public ReadOnlyReactiveCollection<string> BracketsList { get; }
    // 選択した括弧情報
    public ReactiveProperty<string> BracketsValue { get; }
    // 括弧挿入テキストボックス
    public ReactiveProperty<string> BracketsText { get; }
    // テキストボックスの選択開始位置
    public int ContentSelectionStart { get; set; }
    // 日時テキストボックス
    public ReactiveProperty<string> NoteDateTime { get; }
    //==========================================================
    // ListView/ComboBoxのプロパティ
    //==========================================================
    // 重要度コンボボックス
    public Dictionary<PriorityItem,string> PriorityItems { get; }
    /// <summary>
    /// Mirrors the main model's file history. OpenHistFileAsync takes an index into this
    /// collection.
    /// </summary>
    public ReadOnlyReactiveCollection<HistData> HistFileList { get; }
    /// <summary>
    /// Mirrors the list model's IsEnabledCancel, the same property that switches undo/redo
    /// availability in the subscription above.
    /// </summary>
    public ReactiveProperty<bool> IsEnabledMove { get; }
    /// <summary>
    /// Mirrors the memento's state and is read by SaveNoteFile as one half of its "has changes"
    /// test.
    /// </summary>
    public ReactiveProperty<bool> IsEnabledUndo { get; }
    /// <summary>
    /// The second half of SaveNoteFile's test. Either flag being true allows a save.
    /// </summary>
    public ReactiveProperty<bool> IsEnabledRedo { get; }
    /// <summary>
    /// Two-way mirror of the private isSavedFile, so the view can observe that a save was
    /// attempted.
    /// </summary>
    public ReactiveProperty<bool> IsSavedFile { get; }
    /// <summary>
    /// Visibility of the file-history grid, mirrored from the main model.
    /// </summary>
    public ReactiveProperty<bool> IsHistVisible { get; }
    /// <summary>
    /// Visibility of the empty-history placeholder, mirrored from the main model.
    /// </summary>
    public ReactiveProperty<bool> IsHistEmptyVisible { get; }
    //==========================================================
    // コマンドのプロパティ
    //==========================================================
    // メインウィンドウが完全に読み込まれたときの操作
    public AsyncReactiveCommand LoadedWindowCommand { get; }
    // ノート一覧ボタンのコマンドのプロパティ
    public AsyncReactiveCommand ShowNoteListCommand { get; }
    // グループ変更のコマンドのプロパティ
    public AsyncReactiveCommand GroupSelectionChangedCommand { get; }
    // ノート括弧追加タグ押下時の処理
    public AsyncReactiveCommand AddBracketsCommand { get; }
    // ノート括弧削除タグ押下時の処理
    public AsyncReactiveCommand DelBracketsCommand { get; }
    // 指定した位置にテキストをコピーするボタンのコマンドのプロパティ
    public AsyncReactiveCommand<TextBox> InsertBracketsCommand { get; }
    // ファイルメニュー操作
    public AsyncReactiveCommand NewFileCommand { get; }
    // 保閉メニュー操作
    public AsyncReactiveCommand OpenFileCommand { get; }
    // ファイル操作履歴リストボックス押下
    public AsyncReactiveCommand<int> OpenHistFileCommand { get; }
    // 編集履歴メニュー操作
    public AsyncReactiveCommand ClearFileHistCommand { get; }
    // 別名で保存メニュー操作
    public AsyncReactiveCommand SaveFileAsNameCommand { get; }
    // 終了メニュー操作
    public AsyncReactiveCommand ExitAppCommand { get; }
    // 上方のノート移動ボタンのコマンドのプロパティ
    public AsyncReactiveCommand MoveToPrevCommand { get; }
    // 下方のノート移動ボタンのコマンドのプロパティ
    public AsyncReactiveCommand MoveToNextCommand { get; }
    // ノートカレンダー表示ボタンのコマンドのプロパティ
    public AsyncReactiveCommand ShowCalendarCommand { get; }
    // 追加ボタンのコマンドのプロパティ
    public AsyncReactiveCommand AddNoteCommand { get; }
    // 変更ボタンのコマンドのプロパティ
    public AsyncReactiveCommand WriteNoteCommand { get; }
    // クリアボタンのコマンドのプロパティ
    public AsyncReactiveCommand ClearInputCommand { get; }
    // 削除ボタンのコマンドのプロパティ
    public AsyncReactiveCommand RemoveNoteCommand { get; }
    // 復元ボタンのコマンドのプロパティ
    public AsyncReactiveCommand UndoNoteCommand { get; }
    // 再実行ボタンのコマンドのプロパティ
    public AsyncReactiveCommand RedoNoteCommand { get; }
    // ノートの検索ボタンのコマンドのプロパティ
    public AsyncReactiveCommand SearchWebCommand { get; }
    // ノート内容フォントサイズを拡大するボタンのコマンドのプロパティ
    public AsyncReactiveCommand IncreaseFontSizeCommand { get; }
    // ノート内容フォントを縮小するボタンのコマンドのプロパティ
    public AsyncReactiveCommand DecreaseFontSizeCommand { get; }
    // ノート内容フォントを標準に戻すボタンのコマンドのプロパティ
    public AsyncReactiveCommand DefaultFontSizeCommand { get; }
    // 上書保存のキーを押下した場合の処理のコマンドのプロパティ
    public ReactiveCommand SaveFileCommand { get; }
    // メインウィンドウが閉じたときの操作
    public AsyncReactiveCommand ClosedWindowCommand { get; }
    // メインウィンドウをクリックしたときの操作
    public AsyncReactiveCommand ClickWindowCommand { get; }
    //==========================================================
    // ドラッグドロップのインターフェイス
    //==========================================================

    // ドラッグオーバー
    void IDropTarget.DragOver(IDropInfo dropInfo)
    {
      // Casts the drag data to a WPF DataObject and keeps only paths ending in ".csv". EndsWith
      // with a string argument is case-sensitive, so a file named "A.CSV" is filtered out.
      List<string> fList = ((System.Windows.DataObject)dropInfo.Data).GetFileDropList().Cast<string>()
                .Where(fname => fname.EndsWith(".csv")).ToList();
      // With no matching file, the method returns without setting Effects, so the copy cursor is
      // not offered.
      if (fList.Count == 0)
      {
        // The return skips the Effects assignment below, leaving Effects as it was.
        return;
      }
      // Copy is set only when at least one CSV path is in the drop list.
      dropInfo.Effects = System.Windows.DragDropEffects.Copy;
    }
    // ファイルを開く
    void IDropTarget.Drop(IDropInfo dropInfo)
    {
      // Repeats the DragOver filter, because Drop receives the data on its own and must check it
      // again.
      List<string> fList = ((System.Windows.DataObject)dropInfo.Data).GetFileDropList().Cast<string>()
                .Where(fname => fname.EndsWith(".csv")).ToList();
      // A drop with no CSV file does nothing.
      if (fList.Count == 0)
      {
        // Returning here means the model is not called at all.
        return;
      }
      // Only the first CSV path is opened. If several files are dropped, the rest are ignored.
      model.OpenNoteFile(fList[0]);
    }
    // ドラックイン
    void IDropTarget.DragEnter(IDropInfo dropInfo)
    {

    }
    // ドラッグリープ
    void IDropTarget.DragLeave(IDropInfo dropInfo)
    {

    }
    //==========================================================
    // 一般メソッド
    //==========================================================
    // ノートファイルを読込
    public void OpenNoteFile(string filePath)
    {
      // Public entry point that lets code outside this view model open a note file through the
      // model.
      model.OpenNoteFile(filePath);
    }

    // 保閉メニュー操作
    private Task OpenFileAsync()
    {
      // The dialog is shown inside a Task.Run delegate. Nothing is opened unless it returns true.
      return Task.Run(() =>
      {
        // Shows only the files matched by the resource filter.
        OpenFileDialog dlg = new();
        dlg.Filter = Resources.MessageFileFilter;
        // ShowDialog returns bool?. A null result is treated like cancel by the "?? false".
        if (dlg.ShowDialog() ?? false)
        {
          // The file the user chose is passed unchanged to the model.
          model.OpenNoteFile(dlg.FileName);
        }
      });
    }
    // 上書き保存
    private void SaveNoteFile()
    {
      // A save happens only when undo or redo is available, which is taken to mean the notes have
      // changes. The brackets settings below are saved in either case.
      if ((IsEnabledUndo.Value || IsEnabledRedo.Value))
      {
        // The current file path is read from the main model's mirrored property.
        string filePath = noteFilePath.Value;
        // File.Exists returns false for a null, empty or missing path. A new, never-saved note set
        // therefore goes through the Save As dialog.
        if (!File.Exists(filePath))
        {
          // When the path does not exist, the user is asked for a name instead.
          SaveFileAsName();
        }
        else
        {
          // When the file exists, it is overwritten in place.
          model.SaveFile(filePath);
        }
        // Set after either branch, including when the Save As dialog was cancelled, because the
        // flag records that a save was attempted.
        isSavedFile.Value = true;
      }
      // Runs on every save keypress, whether or not notes were written.
      model.SaveSettingsBrackets();
    }
    // 別名で保存メニュー操作
    private Task SaveFileAsNameAsync()
    {
      // Same dialog logic as the keypress path, run inside Task.Run for the menu command.
      return Task.Run(() =>
      {
        SaveFileAsName();
      });
    }
    /// <summary>
    /// Shared by the menu command and by SaveNoteFile when the current file does not exist yet.
    /// </summary>
    private void SaveFileAsName()
    {
      // Creates the save dialog used for a new file name.
      SaveFileDialog dlg = new();
      // Uses the same filter as the open dialog.
      dlg.Filter = Resources.MessageFileFilter;
      // A cancelled or null dialog result writes nothing.
      if (dlg.ShowDialog() ?? false)
      {
        // The model saves to the path the user picked.
        model.SaveFile(dlg.FileName);
      }
    }
    // 編集履歴メニュー操作
    private Task OpenHistFileAsync(int index)
    {
      // The index must lie within HistFileList.
      return Task.Run(() =>
      {
        // Choosing the entry for the file already open returns early, without a prompt.
        if (HistFileList[index].FilePath == noteFilePath.Value)
        {
          return;
        }
        // The user is asked to confirm before the current notes are replaced.
        if (System.Windows.MessageBox.Show(Resources.MessageOpenHistFile,
          Resources.Confirm, System.Windows.MessageBoxButton.YesNo,
          System.Windows.MessageBoxImage.Information) == System.Windows.MessageBoxResult.No)
        {
          // Answering No leaves the current file open.
          return;
        }
        // The history entry is opened by index rather than by path.
        model.OpenHistFileAsync(index);
      });
    }
    /// <summary>
    /// Confirms, then clears the whole file history.
    /// </summary>
    private Task ClearFileHistAsync()
    {
      return Task.Run(() =>
      {
        // With an empty history there is nothing to clear, so no prompt is shown.
        if (HistFileList.Count == 0)
        {
          return;
        }
        // Asks for confirmation before clearing.
        if (System.Windows.MessageBox.Show(Resources.MessageClearFile,
          Resources.Confirm, System.Windows.MessageBoxButton.YesNo,
          System.Windows.MessageBoxImage.Information) == System.Windows.MessageBoxResult.No)
        {
          // Answering No keeps the history.
          return;
        }
        // Clearing is left to the main model.
        model.ClearFileHistAsync();
      });
    }
    // 新規作成ボタン押下時処理
    private Task NewFileAsync()
    {
      // Asks for confirmation before starting a new file.
      return Task.Run(() =>
      {
        // Confirmation is always asked, even when there are no edits.
        if (System.Windows.MessageBox.Show(Resources.MessageNewFile,
          Resources.Confirm, System.Windows.MessageBoxButton.YesNo,
          System.Windows.MessageBoxImage.Information) == System.Windows.MessageBoxResult.No)
        {
          // Answering No keeps the current notes.
          return;
        }
        // Starting the new note set is left to the main model.
        model.NewFileAsync();
      });
    }
    // 追加ボタン押下時処理
    private Task AddNoteAsync()
    {
      // Group and title are required. A note whose group and title both match an existing one
      // needs confirmation before it is added.
      return Task.Run(() =>
      {
        // Defaults to adding. Only a No answer to the duplicate prompt clears it.
        bool ret = true;
        string group = NoteGroupText.Value;
        string title = NoteTitle.Value;
        // CommonUtil.NoteList is the collection searched for duplicates.
        List<NoteData> dataList = CommonUtil.NoteList;
        // An empty group or title shows a warning and adds nothing.
        if (group.Equals(string.Empty) || title.Equals(string.Empty))
        {
          System.Windows.MessageBox.Show(Resources.MessageAddEmptyNote,
              Resources.Warning, System.Windows.MessageBoxButton.OK,
              System.Windows.MessageBoxImage.Warning);
          // Returning here means neither the duplicate check nor the add runs.
          return;
        }
        if (dataList.Where(x => x.Group == group && x.Title == title).ToList().Count > 0)
        {
          // Yes adds a second note with the same group and title.
          if (System.Windows.MessageBox.Show(Resources.MessageAddSameNote,
              Resources.Confirm, System.Windows.MessageBoxButton.YesNo,
              System.Windows.MessageBoxImage.Information) == System.Windows.MessageBoxResult.No)
          {
            // Answering No cancels the add.
            ret = false;
          }
        }
        // Reached when there is no duplicate or the user answered Yes.
        if (ret)
        {
          // The model adds the note from its own current input properties, not from values passed
          // in here.
          model.AddNoteAsync();
        }
      });
    }
    /// <summary>
    /// Changes the current note after the same empty group/title check as AddNoteAsync, but with no
    /// duplicate check.
    /// </summary>
    private Task WriteNoteAsync()
    {
      // Runs inside Task.Run like the other input-checked commands.
      return Task.Run(() =>
      {
        // Reads the group text bound to the view.
        string group = NoteGroupText.Value;
        // Reads the title text bound to the view.
        string title = NoteTitle.Value;
        // The same empty-input rule as adding.
        if (group.Equals(string.Empty) || title.Equals(string.Empty))
        {
          // Uses the same warning message as for adding.
          System.Windows.MessageBox.Show(Resources.MessageAddEmptyNote,
              Resources.Warning, System.Windows.MessageBoxButton.OK,
              System.Windows.MessageBoxImage.Warning);
          // Returning here means the note is not changed.
          return;
        }
        // The model changes the note from its own input properties.
        model.WriteNoteAsync();
      });
    }

    /// <summary>
    /// Closing the main window raises ClosedWindowCommand, which saves parameters and disposes.
    /// </summary>
    private Task ExitAppAsync()
    {
      // The close request is started from a Task.Run delegate.
      return Task.Run(() =>
      {
        // Window.Close must run on the UI thread, so the call is sent through the application
        // dispatcher.
        System.Windows.Application.Current.Dispatcher.Invoke(() =>
        {
          // Closes the application's main window.
          System.Windows.Application.Current.MainWindow.Close();
        });
      });
    }
    /// <summary>
    /// Saves first, because Dispose releases every subscription in Disposables, including the
    /// synchronized mirrors of the model properties.
    /// </summary>
    private Task ClosedWindowAsync()
    {
      // The save and the dispose run in that order inside the task.
      return Task.Run(() =>
      {
        // Asks the main model to save its parameters.
        model.SaveParameterAsync();
        // Releases everything added to Disposables in the constructor.
        Dispose();
      });
    }
    /// <summary>
    /// Resets the font size in the main, list and calendar models, in that order.
    /// </summary>
    private Task DefaultFontSizeAsync(IMainModel main, INoteListModel list, ICalendarModel calendar)
    {
      // The three calls run one after another inside a single task.
      return Task.Run(() =>
      {
        // Main model first.
        main.DefaultFontSizeAsync();
        // List model second.
        list.DefaultFontSizeAsync();
        // Calendar model last.
        calendar.DefaultFontSizeAsync();
      });
    }
    /// <summary>
    /// Increases the size in the same main, list, calendar order.
    /// </summary>
    private Task IncreaseFontSizeAsync(IMainModel main, INoteListModel list, ICalendarModel calendar)
    {
      // The three calls share one task.
      return Task.Run(() =>
      {
        // Main model first.
        main.IncreaseFontSizeAsync();
        // List model second.
        list.IncreaseFontSizeAsync();
        // Calendar model last.
        calendar.IncreaseFontSizeAsync();
      });
    }
    /// <summary>
    /// Decreases the size in the same main, list, calendar order.
    /// </summary>
    private Task DecreaseFontSizeAsync(IMainModel main, INoteListModel list, ICalendarModel calendar)
    {
      // The three calls share one task.
      return Task.Run(() =>
      {
        // Main model first.
        main.DecreaseFontSizeAsync();
        // List model second.
        list.DecreaseFontSizeAsync();
        // Calendar model last.
        calendar.DecreaseFontSizeAsync();
      });
    }
  }
}

/*
 * Keeps the state behind a note list view: the rows on show (noteList), the button enable flags,
 * the search settings, the column widths and the font size. Each private slim property is mirrored
 * two-way by a public ReactiveProperty. The shown rows hold the same NoteData objects as the
 * master list CommonUtil.NoteList, and most operations change both lists at the same index. Search
 * and sort switch to a mode where cancel is on and move, cut and paste are off, and
 * CancelNoteAsync switches back. Remove and cut publish a NotifyData through UpdateNote, and
 * changes made elsewhere come back in through NotifyNoteAsync.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Linq;
using System.Threading.Tasks;
using Reactive.Bindings;
using Reactive.Bindings.Extensions;
using MyNote.Data;
using static MyNote.Data.Common;
using MyNote.Properties;
using MyNote.Utils;

namespace MyNote.Models
{
	/// <summary>
	/// メモリストモデルクラス
	/// </summary>
	internal class NoteListModel : ModelBase, INoteListModel
	{
		# region 定数（private const）

		/// <summary>
		/// Same value that List.FindIndex and IndexOf return for "not found", so their results can
		/// be compared with it directly.
		/// </summary>
		private const int UnsetIndex = -1; // 未設定インデックス値
		private const int IntOne = 1; // 整数値の1
		private const int IntTwo = 2; // 整数値の2
		private const int IntThree = 3; // 整数値の3
		/// <summary>
		/// Starting column width only; the constructor replaces it with the saved
		/// NoteListGroupWidth setting.
		/// </summary>
		private const int GroupWidth = 200; // グループ幅デフォルト
		private const int TitleWidth = 200; // タイトル幅デフォルト

		#endregion

		# region フィールド（private）

		/// <summary>
		/// Undo history, taken from Memento.GetInstance at the end of the constructor; only
		/// RemoveNoteAsync pushes to it.
		/// </summary>
		private Memento memento;

		private ReactivePropertySlim<bool> topmost = new ReactivePropertySlim<bool>(false);
		private ReactivePropertySlim<bool> isVisible = new ReactivePropertySlim<bool>(false);
		private ReactivePropertySlim<string> title = new ReactivePropertySlim<string>(string.Empty);
		/// <summary>
		/// Rows on show: either a copy of CommonUtil.NoteList in the same order, or a search
		/// result. Items are shared references, so setting No here also changes the master list's
		/// objects.
		/// </summary>
		private ReactiveCollection<NoteData> noteList = new ReactiveCollection<NoteData>();
		private ReactivePropertySlim<bool> isEnabledMove = new ReactivePropertySlim<bool>(true);
		private ReactivePropertySlim<bool> isInsertBefore = new ReactivePropertySlim<bool>(true);
		private ReactivePropertySlim<bool> isInsertAfter = new ReactivePropertySlim<bool>(false);
		private ReactivePropertySlim<NotifyData?> notifyNote = new ReactivePropertySlim<NotifyData?>(null);
		private ReactiveProperty<Dictionary<NoteData.SearchItem, string>> searchItems = new ReactiveProperty<Dictionary<NoteData.SearchItem, string>>();
		private ReactivePropertySlim<int> searchColumnIndex = new ReactivePropertySlim<int>(0);
		private ReactivePropertySlim<string> searchKeyword = new ReactivePropertySlim<string>(string.Empty);
		private ReactivePropertySlim<bool> isEnabledCancel = new ReactivePropertySlim<bool>(false);
		private ReactivePropertySlim<bool> isEnabledCut = new ReactivePropertySlim<bool>(true);
		private ReactivePropertySlim<bool> isEnabledPaste = new ReactivePropertySlim<bool>(false);
		/// <summary>
		/// Position of the selected row within noteList, not within the master list; UnsetIndex
		/// means no selection.
		/// </summary>
		private ReactivePropertySlim<int> noteIndex = new ReactivePropertySlim<int>(UnsetIndex);
		private ReactivePropertySlim<NoteData?> selectNote = new ReactivePropertySlim<NoteData?>(null);
		private ReactivePropertySlim<string> noteDateTime = new ReactivePropertySlim<string>(string.Empty);
		private ReactivePropertySlim<double> fontSize = new ReactivePropertySlim<double>(MyNote.Properties.Settings.Default.FontSize);
		/// <summary>
		/// Selection waiting to be applied by SelectedNoteChangedAsync after a remove, cut or
		/// write; UnsetIndex means nothing is waiting.
		/// </summary>
		private int currentIndex = UnsetIndex;
		private ReactivePropertySlim<double> listGroupWidth = new ReactivePropertySlim<double>(GroupWidth);
		private ReactivePropertySlim<double> listTitleWidth = new ReactivePropertySlim<double>(TitleWidth);
		/// <summary>
		/// Notes taken out by CutNoteAsync, held until PasteNoteAsync inserts them or
		/// CancelNoteAsync clears them.
		/// </summary>
		private List<NoteData> clipItems = new List<NoteData>();

		/// <summary>
		/// メモリスト（内部用）取得
		/// </summary>
		private ReadOnlyReactiveCollection<NoteData> internalNoteList { get; }

		#endregion

		# region コンストラクタ

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public NoteListModel()
		{
			// プロパティ同期設定
			Topmost = topmost.ToReactivePropertyAsSynchronized(x => x.Value).AddTo(Disposables);
			IsVisible = isVisible.ToReactivePropertyAsSynchronized(x => x.Value).AddTo(Disposables);
			Title = title.ToReactivePropertyAsSynchronized(x => x.Value).AddTo(Disposables);
			// The public list is read-only, so outside code can only change the rows through this
			// model's methods.
			NoteList = noteList.ToReadOnlyReactiveCollection(x => x).AddTo(Disposables);
			internalNoteList = noteList.ToReadOnlyReactiveCollection(x => x).AddTo(Disposables);
			IsEnabledMove = isEnabledMove.ToReactivePropertyAsSynchronized(x => x.Value).AddTo(Disposables);
			IsInsertBefore = isInsertBefore.ToReactivePropertyAsSynchronized(x => x.Value).AddTo(Disposables);
			IsInsertAfter = isInsertAfter.ToReactivePropertyAsSynchronized(x => x.Value).AddTo(Disposables);
			UpdateNote = notifyNote.ToReactivePropertyAsSynchronized(x => x.Value).AddTo(Disposables);
			SearchItems = searchItems.ToReactivePropertyAsSynchronized(x => x.Value).AddTo(Disposables);
			SearchColumnIndex = searchColumnIndex.ToReactivePropertyAsSynchronized(x => x.Value).AddTo(Disposables);
			SearchKeyword = searchKeyword.ToReactivePropertyAsSynchronized(x => x.Value).AddTo(Disposables);
			IsEnabledCancel = isEnabledCancel.ToReactivePropertyAsSynchronized(x => x.Value).AddTo(Disposables);
			IsEnabledCut = isEnabledCut.ToReactivePropertyAsSynchronized(x => x.Value).AddTo(Disposables);
			IsEnabledPaste = isEnabledPaste.ToReactivePropertyAsSynchronized(x => x.Value).AddTo(Disposables);
			NoteIndex = noteIndex.ToReactivePropertyAsSynchronized(x => x.Value).AddTo(Disposables);
			SelectNote = selectNote.ToReactivePropertyAsSynchronized(x => x.Value).AddTo(Disposables);
			NoteDateTime = noteDateTime.ToReactivePropertyAsSynchronized(x => x.Value).AddTo(Disposables);
			ListGroupWidth = listGroupWidth.ToReactivePropertyAsSynchronized(x => x.Value).AddTo(Disposables);
			ListTitleWidth = listTitleWidth.ToReactivePropertyAsSynchronized(x => x.Value).AddTo(Disposables);
			FontSize = fontSize.ToReactivePropertyAsSynchronized(x => x.Value).AddTo(Disposables);

			// タイトル・検索設定
			title.Value = Resources.NoteListTitle;
			// The saved column choice is set before the settings subscription below is attached.
			searchColumnIndex.Value = MyNote.Properties.Settings.Default.SearchColumnIndex;
			searchItems.Value = new Dictionary<NoteData.SearchItem, string>()
			{
				[NoteData.SearchItem.All] = Resources.NoteListAll,
				[NoteData.SearchItem.DateTime] = Resources.NoteListDayTime,
				[NoteData.SearchItem.Priority] = Resources.NoteListPriority,
				[NoteData.SearchItem.Group] = Resources.MainGroup,
				[NoteData.SearchItem.Title] = Resources.MainTitle,
				[NoteData.SearchItem.Content] = Resources.MainContent,
			};

			// 変更通知購読
			noteIndex.Subscribe(x => UpdateNoteDateTimeAsync(x)).AddTo(Disposables);
			// Together with the noteIndex subscription above, which resolves to the int overload
			// of UpdateNoteDateTimeAsync so the shown date follows the selected row, a change of
			// search column is written back to Settings.Default.
			searchColumnIndex.Subscribe(x => UpdateSearchColumnIndexAsync(x)).AddTo(Disposables);

			// 列幅・貼り付け場所設定
			listGroupWidth.Value = MyNote.Properties.Settings.Default.NoteListGroupWidth;
			listTitleWidth.Value = MyNote.Properties.Settings.Default.NoteListTitleWidth;
			// Both flags come from the one IsInsertAfter setting, so only one paste position
			// starts active.
			isInsertBefore.Value = !MyNote.Properties.Settings.Default.IsInsertAfter;
			isInsertAfter.Value = MyNote.Properties.Settings.Default.IsInsertAfter;

			memento = Memento.GetInstance();
		}

		#endregion

		# region プロパティ（public）

		/// <summary>
		/// 最上面表示設定取得設定
		/// </summary>
		public ReactiveProperty<bool> Topmost { get; set; }

		/// <summary>
		/// メモリストウィンドウ表示状態設定取得設定
		/// </summary>
		public ReactiveProperty<bool> IsVisible { get; set; }

		/// <summary>
		/// タイトルテキスト取得設定
		/// </summary>
		public ReactiveProperty<string> Title { get; }

		/// <summary>
		/// メモリスト取得
		/// </summary>
		public ReadOnlyReactiveCollection<NoteData> NoteList { get; }

		/// <summary>
		/// メモデータ入れ替え表示ボタンの有効無効設定取得
		/// </summary>
		public ReactiveProperty<bool> IsEnabledMove { get; set; }

		/// <summary>
		/// メモ貼り付け場所前取得設定
		/// </summary>
		public ReactiveProperty<bool> IsInsertBefore { get; set; }

		/// <summary>
		/// メモ貼り付け場所後取得設定
		/// </summary>
		public ReactiveProperty<bool> IsInsertAfter { get; set; }

		/// <summary>
		/// 通知コマンド取得
		/// </summary>
		public ReactiveProperty<NotifyData?> UpdateNote { get; }

		/// <summary>
		/// 検索アイテム取得設定
		/// </summary>
		public ReactiveProperty<Dictionary<NoteData.SearchItem, string>> SearchItems { get; }

		/// <summary>
		/// 検索列インデックス取得設定
		/// </summary>
		public ReactiveProperty<int> SearchColumnIndex { get; set; }

		/// <summary>
		/// キーワード取得
		/// </summary>
		public ReactiveProperty<string> SearchKeyword { get; }

		/// <summary>
		/// 取消表示ボタンの有効無効設定取得
		/// </summary>
		public ReactiveProperty<bool> IsEnabledCancel { get; }

		/// <summary>
		/// 切取表示ボタンの有効無効設定取得
		/// </summary>
		public ReactiveProperty<bool> IsEnabledCut { get; }

		/// <summary>
		/// 貼付表示ボタンの有効無効設定取得
		/// </summary>
		public ReactiveProperty<bool> IsEnabledPaste { get; }

		/// <summary>
		/// メモリストアイテムインデックス取得設定
		/// </summary>
		public ReactiveProperty<int> NoteIndex { get; set; }

		/// <summary>
		/// メモデータ取得
		/// </summary>
		public ReactiveProperty<NoteData?> SelectNote { get; }

		/// <summary>
		/// 文字列取得設定
		/// </summary>
		public ReactiveProperty<string> NoteDateTime { get; }

		/// <summary>
		/// グループ列の幅取得設定
		/// </summary>
		public ReactiveProperty<double> ListGroupWidth { get; }

		/// <summary>
		/// タイトル列の幅取得設定
		/// </summary>
		public ReactiveProperty<double> ListTitleWidth { get; }

		/// <summary>
		/// フォントサイズ取得設定
		/// </summary>
		public ReactiveProperty<double> FontSize { get; }

		#endregion

		# region インスタンス（private static）

		/// <summary>
		/// Built once when the type is first used, so the settings are read at that moment.
		/// </summary>
		private static readonly NoteListModel singleInstance = new NoteListModel();

		/// <summary>
		/// インスタンス取得
		/// </summary>
		/// <returns>インスタンス</returns>
		public static NoteListModel GetInstance()
		{
			return singleInstance;
		}

		#endregion

		# region メソッド（public async Task）

		/// <summary>
		/// メモ検索非同期処理
		/// </summary>
		/// <returns>async Task</returns>
		public async Task SearchNoteAsync()
		{
			await Task.Run(() =>
			{
				// メモリストがnullの場合処理中断
				var notes = CommonUtil.NoteList;
				// A null or empty master list returns before anything is cleared, so the rows and
				// button flags stay as they were.
				if (notes == null) { return; }

				// メモリストのサイズが0の場合処理中断
				if (notes.Count == 0) { return; }

				// 列インデックスとキーワード取得
				var index = searchColumnIndex.Value;
				var keyword = searchKeyword.Value;

				// キーワードが未入力の場合処理中断
				if (keyword == null || keyword == string.Empty)
				{
					// Returns before Clear, so an empty keyword leaves the current rows on show
					// instead of emptying them.
					return;
				}

				// メモデータ初期化
				noteList.Clear();

				// 列インデックスで処理分岐
				switch (index)
				{
					// Column indices 1 to 5 follow the SearchItems order; 0 or any other value
					// falls through to default and searches every column. Matching is a
					// case-sensitive substring test, and DateTime and Priority are matched on
					// their ToString text. For example, keyword "12" matches a note with priority
					// 12 or a date text containing 12.
					case 1: // 日時
						foreach (var note in notes.Where(x => x.DateTime.ToString().Contains(keyword)))
						{
							noteList.Add(note);
						}
						break;

					case 2: // 優先順
						foreach (var note in notes.Where(x => x.Priority.ToString().Contains(keyword)))
						{
							noteList.Add(note);
						}
						break;

					case 3: // グループ
						foreach (var note in notes.Where(x => x.Group.Contains(keyword)))
						{
							noteList.Add(note);
						}
						break;

					case 4: // タイトル
						foreach (var note in notes.Where(x => x.Title.Contains(keyword)))
						{
							noteList.Add(note);
						}
						break;

					case 5: // コンテンツ
						foreach (var note in notes.Where(x => x.Content.Contains(keyword)))
						{
							noteList.Add(note);
						}
						break;

					default: // 全て
						// Results are not renumbered, so each one keeps the No it had in the full
						// list.
						foreach (var note in notes.Where(x => x.DateTime.ToString().Contains(keyword) ||
															  x.Priority.ToString().Contains(keyword) ||
															  x.Group.Contains(keyword) ||
															  x.Title.Contains(keyword) ||
															  x.Content.Contains(keyword)))
						{
							noteList.Add(note);
						}
						break;
				}

				// 各表示ボタン有効無効設定
				isEnabledCancel.Value = true;
				isEnabledMove.Value = false;
				isEnabledCut.Value = false;
				isEnabledPaste.Value = false;
			});
		}

		/// <summary>
		/// メモ取消非同期処理
		/// </summary>
		/// <returns>async Task</returns>
		public async Task CancelNoteAsync()
		{
			await Task.Run(() =>
			{
				// ローカル変数にメモデータを格納
				var tempList = this.noteList;
				// tempList is the same collection object as noteList, not a copy, so Clear and Add
				// below act on the shown rows.
				var tempNote = CommonUtil.NoteList;

				// メモデータに差異がある場合メモデータ再表示
				var crtCount = tempList.Count;
				var nxtCount = tempNote.Count;
				// Rows are reloaded only when the counts differ. A search that matched every note
				// keeps the same notes in the same order, because Where keeps the source order.
				if (crtCount != nxtCount)
				{
					noteList.Clear();

					// ローカル変数からメモデータ追加
					var no = 1;
					foreach (var note in tempNote)
					{
						note.No = no++;
						tempList.Add(note);
					}

					// インデックス再設定
					noteIndex.Value = tempList.ToList().FindIndex(x => x.Id == selectNote?.Value?.Id);
				}

				// 切取中の場合クリップデータ初期化し、表示ボタン設定
				clipItems.Clear();
				isEnabledCancel.Value = false;
				isEnabledMove.Value = true;
				isEnabledCut.Value = true;
				isEnabledPaste.Value = false;
			});
		}

		/// <summary>
		/// 上移動非同期処理
		/// </summary>
		/// <returns>async Task</returns>
		public async Task MoveNoteUpAsync()
		{
			await Task.Run(() =>
			{
				// リスト位置取得
				var crt = noteIndex.Value;
				if (crt == UnsetIndex) { return; } 
				// With fewer than two rows there is nothing to swap.
				if (noteList.Count <= IntOne) { return; }

				// 次の移動場所インデックスが0未満の場合処理中断
				var nxt = crt - IntOne;
				// Row 0 cannot move up; otherwise, for example, row 3 moves to row 2.
				if (nxt < 0) { return; }

				// リスト移動
				ListMove(crt, nxt);
			});
		}	

		/// <summary>
		/// 下移動非同期処理
		/// </summary>
		/// <returns>async Task</returns>
		public async Task MoveNoteDownAsync()
		{
			await Task.Run(() =>
			{
				// リスト位置取得
				var crt = noteIndex.Value;
				if (crt == UnsetIndex) { return; }
				var list = noteList.Count;
				if (list <= IntOne) { return; }

				// 次の移動場所インデックスが最終インデックスを超える場合処理中断
				var nxt = crt + IntOne;
				var ind = list - IntOne;
				// The last row cannot move down: with 5 rows, crt 4 gives nxt 5, which is past the
				// last index of 4.
				if (nxt > ind) { nxt = ind; return; }

				// リスト移動
				ListMove(crt, nxt);
			});
		}	

		/// <summary>
		/// メモ移動非同期処理
		/// </summary>
		/// <param name="nxt">NextIndex</param>
		/// <returns>async Task</returns>
		public async Task MoveNoteAsync(int nxt)
		{
			await Task.Run(() =>
			{
				// リスト位置取得
				var notes = this.noteList;
				var crt = noteIndex.Value;
				// Both the selected index and the target must point inside noteList before
				// ListMove changes both lists.
				if (crt == UnsetIndex || crt >= notes.Count) { return; }
				if (nxt == UnsetIndex || nxt >= notes.Count) { return; }

				// リスト移動
				ListMove(crt, nxt);
			});
		}

		/// <summary>
		/// メモ削除非同期処理
		/// </summary>
		/// <param name="items">メモデータを格納したアイテム</param>
		/// <returns>async Task</returns>
		public async Task RemoveNoteAsync(ReactiveCollection<NoteData> items)
		{
			await Task.Run(() =>
			{
				// After the loop, this holds the position of the last item in items, measured just
				// before it was removed. Example: rows 0 to 4, removing rows 1 and 3 in that
				// order: the second item has moved to 2, so removeIndex is 2.
				var removeIndex = UnsetIndex;
				var allNote = CommonUtil.NoteList;
				var notifyNotes = this.noteList;
				var notifyData = new List<NoteData>();

				// 選択したメモデータをメモリコレクションから削除し、ローカル変数にもコピー
				foreach(var item in items)
				{
					// The note is removed from the master list as well as from the shown rows.
					allNote.Remove(item);

					notifyData.Add(item);
					removeIndex = notifyNotes.IndexOf(item);
					notifyNotes.Remove(item);
				}

				// 更新通知
				this.notifyNote.Value = new NotifyData(UpdateType.Remove, notifyData);

				// Undo処理追加
				this.memento.PushUndo(new NotifyData(UpdateType.Remove, notifyData));

				// メモリストのサイズ
				var count = notifyNotes.Count;

				// 削除したインデックスがメモリストのサイズを超える場合インデックスを最終位置に変更
				if (removeIndex >= count) { removeIndex = count - 1; }

				// 削除したインデックス格納
				currentIndex = removeIndex;

				// インデックスが－の場合処理中断
				if (removeIndex < 0) { return; }

				// 行選択
				UpdateSelectNote(notifyNotes[removeIndex]);

				// 行番号を再設定
				SortNoteRowNo();
			});
		}

		/// <summary>
		/// メモ切取非同期処理
		/// </summary>
		/// <param name="items">メモデータを格納したアイテム</param>
		/// <returns>async Task</returns>
		public async Task CutNoteAsync(ReactiveCollection<NoteData> items)
		{
			await Task.Run(() =>
			{
				var removeIndex = UnsetIndex;
				var allNote = CommonUtil.NoteList;
				var notifyNotes = this.noteList;
				var notifyData = new List<NoteData>();

				// 選択したメモデータをメモリコレクションから削除し、ローカル変数にもコピー
				foreach (var item in items)
				{
					// Unlike RemoveNoteAsync, no undo entry is pushed; the notes stay only in
					// clipItems.
					allNote.Remove(item);

					notifyData.Add(item);
					removeIndex = notifyNotes.IndexOf(item);

					// クリップ処理し、ノートリストから削除
					this.clipItems.Add(item);
					notifyNotes.Remove(item);
				}

				// 更新通知
				this.notifyNote.Value = new NotifyData(UpdateType.Remove, notifyData);

				// メモリストのサイズ
				var count = notifyNotes.Count;

				// 削除したインデックスがメモリストのサイズを超える場合インデックスを最終位置に変更
				if (removeIndex >= count) { removeIndex = count - 1; }

				// 削除したインデックス格納
				currentIndex = removeIndex;

				// インデックスが0以上の場合行選択し、行番号を再設定
				if (removeIndex >= 0)
				{
					UpdateSelectNote(notifyNotes[removeIndex]);
					SortNoteRowNo();
				}

				// 切取表示ボタン・貼付表示ボタン表示切替え
				isEnabledCut.Value = (clipItems.Count <= 0 ) ? true : false;
				isEnabledPaste.Value = (isEnabledCut.Value) ? false : true;
			});
		}

		/// <summary>
		/// 貼り付け非同期処理
		/// </summary>
		/// <returns>async Task</returns>
		public async Task PasteNoteAsync()
		{
			await Task.Run(() =>
			{
				var index = noteIndex.Value;
				// Paste needs a selected row to find its position.
				if (index == UnsetIndex) { return; }

				var items = this.noteList;
				var pasteNote = new List<NoteData>();
				var allNote = CommonUtil.NoteList;

				// 直後貼り付け場所ON場合メモリストindexに１加算
				if (isInsertAfter.Value){	index++; }

				// クリップデータをノートリストに追加
				foreach(var item in clipItems)
				{
					items.Insert(index, item);
					// The master list gets the same index, which assumes it has the same order as
					// noteList; cut is off during search and sort, so that holds here.
					allNote.Insert(index, item);

					pasteNote.Add(item);
					// The next clip item lands right after the note just inserted, so the clips
					// keep their order; e.g. clips A,B at index 2 end as A,B at 2 and 3.
					index = items.IndexOf(item) + 1;
				}

				// 行番号再設定
				SortNoteRowNo();

				// 更新通知
				this.notifyNote.Value = new NotifyData(UpdateType.Add, pasteNote);

				// クリップ初期化し、切取表示ボタン・貼付表示ボタン表示切替え
				clipItems.Clear();
				// The clip was just cleared, so this always turns cut back on and paste off.
				isEnabledCut.Value = (clipItems.Count <= 0) ? true : false;
				isEnabledPaste.Value = (isEnabledCut.Value) ? false : true;
			});
		}

		/// <summary>
		/// メモ選択行非同期処理
		/// </summary>
		/// <returns>async Task</returns>
		public async Task SelectNoteAsync()
		{
			await Task.Run(() =>
			{
				var index = noteIndex.Value;
				var notes = noteList;
				// A stale index past the end, for example after rows were removed, selects
				// nothing.
				if (index == UnsetIndex || index >= notes.Count) { return; }
				var note = notes[index];
				UpdateSelectNote(note);
			});
		}

		/// <summary>
		/// 選択行変更非同期処理
		/// </summary>
		/// <returns>async Task</returns>
		public async Task SelectedNoteChangedAsync()
		{
			await Task.Run(() =>
			{
				// メモ削除後インデックス変更
				if (currentIndex != UnsetIndex)
				{
					// The saved index is applied once and then reset, so a later selection change
					// does not apply it again.
					noteIndex.Value = currentIndex;
					currentIndex = UnsetIndex;
				}
			});
		}

		/// <summary>
		/// 通知処理非同期処理
		/// </summary>
		/// <param name="data">Notifyデータ</param>
		/// <returns>async Task</returns>
		public async Task NotifyNoteAsync(NotifyData? data)
		{
			await Task.Run(() =>
			{
				// Notifyデータがnullの場合処理中断
				if (data == null) { return; }

				// Notifyデータのメモデータがnullの場合処理中断
				if (data.Notes == null) { return; }

				// 通知ステータスで分岐
				switch (data.Type)
				{
					// Any other UpdateType value is ignored.
					case UpdateType.Add: NotifyAddNote(data.Notes); break;
					case UpdateType.Write: NotifyWriteNote(data.Notes); break;
					case UpdateType.Remove: NotifyRemoveNote(data.Notes); break;
				}
			});
		}

		/// <summary>
		/// インデックス設定非同期処理
		/// </summary>
		/// <param name="index">インデックス</param>
		/// <returns>async void</returns>
		public async void SetNoteIndexAsync(int index)
		{
			// Because this is async void, the caller cannot await it, so the index may still be
			// unchanged when the caller continues.
			await Task.Run(() =>
			{
				noteIndex.Value = index;
			});
		}

		/// <summary>
		/// メモ読込非同期処理
		/// </summary>
		/// <returns>async void</returns>
		public async void NotifyLoadNoteListAsync()
		{
			await Task.Run(() =>
			{
				// メモデータ初期化
				noteList.Clear();

				// メモ取得
				var notes = CommonUtil.NoteList;

				// 取得したメモデータをメモリストに追加
				var no = 1;
				// Rebuilds the shown rows from the master list and numbers them from 1, leaving
				// any search result behind.
				foreach (var note in notes)
				{
					note.No = no++;
					noteList.Add(note);
				}
			});
		}

		/// <summary>
		/// 日時更新非同期処理
		/// </summary>
		/// <param name="date">文字列</param>
		/// <returns>async void</returns>
		public async void UpdateNoteDateTimeAsync(string date)
		{
			await Task.Run(() =>
			{
				// Sets the text as given; the int overload below instead reads the date from a
				// row.
				noteDateTime.Value = date;
			});
		}

		/// <summary>
		/// ソート開始通知非同期処理
		/// </summary>
		/// <returns>async void</returns>
		public async void SortingAsync()
		{
			await Task.Run(() =>
			{
				// メモリスト取得し、表示切替え
				var items = CommonUtil.NoteList;
				// An empty master list leaves the buttons as they are; otherwise it enters the
				// same mode as a search.
				if (items.Count == 0) { return; }
				isEnabledCancel.Value = true;
				isEnabledMove.Value = false;
				isEnabledCut.Value = false;
				isEnabledPaste.Value = false;
			});
		}

		/// <summary>
		/// フォントサイズデフォルト設定非同期処理
		/// </summary>
		/// <returns>async Task</returns>
		public async Task DefaultFontSizeAsync()
		{
			await Task.Run(() =>
			{
				// Goes back to the saved FontSize setting, which is also the starting value.
				fontSize.Value = MyNote.Properties.Settings.Default.FontSize;
			});
		}

		/// <summary>
		/// フォントサイズ増加非同期処理
		/// </summary>
		/// <returns>async Task</returns>
		public async Task IncreaseFontSizeAsync()
		{
			await Task.Run(() =>
			{
				// The check comes before the step, so the value can end just above 100: for
				// example, 99.5 becomes 100.5.
				if (fontSize.Value < 100d)
				{
					fontSize.Value++;
				}
			});
		}

		/// <summary>
		/// フォントサイズ減少非同期処理
		/// </summary>
		/// <returns>async Task</returns>
		public async Task DecreaseFontSizeAsync()
		{
			await Task.Run(() =>
			{
				// Same for the lower bound of 1: for example, 1.5 becomes 0.5.
				if (fontSize.Value > 1d)
				{
					fontSize.Value--;
				}
			});
		}

		#endregion

		# region メソッド（private void）

		/// <summary>
		/// メモ追加通知処理
		/// </summary>
		/// <param name="notes">メモのリスト</param>
		private void NotifyAddNote(List<NoteData> notes)
		{
			// 取消ボタン有効時は処理中断
			if (isEnabledCancel.Value == true)
			{
				// While a search or sort is shown, new notes are not added to the rows on show.
				return;
			}

			// メモリスト取得
			var items = this.noteList;

			// 取得したメモを処理変数に格納し、追加した行を再選択
			foreach (var note in notes)
			{
				items.Add(note);
				// The index comes from the master list, which matches the position in noteList
				// only when no search result is shown; that is the case here because of the check
				// above.
				noteIndex.Value = CommonUtil.NoteList.FindIndex(x => x.Id == note.Id);
			}

			// 行番号を再設定
			SortNoteRowNo();
		}

		/// <summary>
		/// メモ更新通知処理
		/// </summary>
		/// <param name="notes">メモのリスト</param>
		private void NotifyWriteNote(List<NoteData> notes)
		{
			// 取消ボタン有効時は処理中断
			if (isEnabledCancel.Value == true)
			{
				return;
			}

			// メモリストを古いリストに格納
			var oldNotes = noteList.ToList();

			// 取得したメモをローカル変数に格納し、再設定
			foreach (var note in notes)
			{
				var index = oldNotes.FindIndex(x => x.Id == note.Id);
				if (index != UnsetIndex)
				{
					// Only the shown row is replaced here; the master list is left to whoever sent
					// the notification.
					this.noteList[index] = note;

					// 編集したインデックス格納
					this.currentIndex = index;

					// 日時通知処理
					UpdateWriteNoteDateTimeAsync(index);
				}
			}

			// 行番号をを再設定
			SortNoteRowNo();
		}

		/// <summary>
		/// メモ削除通知処理
		/// </summary>
		/// <param name="notes">メモのリスト</param>
		private void NotifyRemoveNote(List<NoteData> notes)
		{
			// メモリストを変数に格納
			var items = this.noteList;

			// 取得したメモをローカル変数に格納し、再設定
			foreach (var note in notes)
			{
				// メモリスト比較し、一致行削除
				var index = items.ToList().FindIndex(x => x.Id == note.Id);
				// Runs even while a search result is shown, so a removed note also drops out of a
				// filtered list.
				if (index != UnsetIndex)
				{
					items.RemoveAt(index);

					// メモリストサイズ取得
					var count = items.Count;

					// 削除したインデックスがメモリストのサイズを上回る場合インデックスのサイズを変更
					if (index >= count) { index = count - 1; }

					// 削除したインデックスを格納
					currentIndex = index;
				}
			}

			// 行番号を再設定
			SortNoteRowNo();
		}

		/// <summary>
		/// 選択行更新及び初期化処理
		/// </summary>
		/// <param name="note">メモ</param>
		private void UpdateSelectNote(NoteData note)
		{
			// A copy, so edits through SelectNote do not change the list item directly; No is not
			// copied.
			selectNote.Value = new NoteData
			{
				Priority = note.Priority,
				DateTime = note.DateTime,
				Group = note.Group,
				Title = note.Title,
				Content = note.Content,
				Id = note.Id,
			};
		}

		/// <summary>
		/// リスト移動処理
		/// </summary>
		/// <param name="crt">リスト番号</param>
		/// <param name="nxt">移動番号</param>
		private void ListMove(int crt, int nxt)
		{
			// リスト移動
			var items = this.noteList;
			// ObservableCollection.Move removes the item at crt and reinserts it at nxt.
			items.Move(crt, nxt);
			noteIndex.Value = nxt;

			// 行番号を再設定
			SortNoteRowNo();

			// メモリストからメモデータ取得
			var note = items[nxt];

			// メモリストからメモデータ削除し、取得したメモデータを挿入
			var allNote = CommonUtil.NoteList;
			// The same move is repeated on the master list: for [A,B,C,D] with crt 1 and nxt 3,
			// both lists become [A,C,D,B].
			allNote.RemoveAt(crt);
			allNote.Insert(nxt, note);
		}

		/// <summary>
		/// 編集行番号再設定
		/// </summary>
		private void SortNoteRowNo()
		{
			// メモリストを取得して、取得したメモに行番号を再設定
			var items = this.noteList;
			// No is the 1-based row position; this only renumbers the rows and never reorders
			// them.
			var no = 1;
			foreach (var note in items)
			{
				note.No = no++;
			}
		}

		/// <summary>
		/// 移動ボタン活性状態非同期処理
		/// </summary>
		/// <param name="isEnabled">移動ボタンの有効無効</param>
		/// <returns>async void</returns>
		private async void EnableMoveAsync(bool isEnabled)
		{
			await Task.Run(() =>
			{
				// キャンセル処理中は処理中断
				if (isEnabledCancel.Value == false)
				{
					// 移動ボタン表示切替
					isEnabledMove.Value = !isEnabled;
				}
			});
		}

		/// <summary>
		/// 更新日時の表示内容を更新する非同期処理
		/// </summary>
		/// <param name="index">インデックス</param>
		/// <returns>async void</returns>
		private async void UpdateNoteDateTimeAsync(int index)
		{
			await Task.Run(() =>
			{
				// メモリストが0の場合処理中断
				var notes = this.noteList;
				// Runs on every noteIndex change, including UnsetIndex, which returns here without
				// touching the text.
				if (notes.Count == 0) { return; }

				// インデックスがリストの範囲外の場合処理中断
				if (index == UnsetIndex || index >= notes.Count) { return; }

				// 更新日時更新
				noteDateTime.Value = notes[index].DateTime.ToString();
			});
		}

		/// <summary>
		/// 検索の列インデックスを更新する非同期処理
		/// </summary>
		/// <param name="index">インデックス</param>
		/// <returns>async void</returns>
		private async void UpdateSearchColumnIndexAsync(int index)
		{
			await Task.Run(() =>
			{
				// Stores the column choice in the application settings that the constructor reads.
				MyNote.Properties.Settings.Default.SearchColumnIndex = index;
			});
		}

		/// <summary>
		/// 編集した更新日時の表示内容を更新する非同期処理
		/// </summary>
		/// <param name="index">更新インデックス</param>
		/// <returns>Task</returns>
		private Task UpdateWriteNoteDateTimeAsync(int index)
		{
			return Task.Run(() =>
			{
				// インデックスが初期値の場合処理中断
				if (index == UnsetIndex) { return; }

				// メモリストが0の場合処理中断
				var notes = this.noteList;
				if (notes.Count == 0) { return; }

				// 更新日時更新
				noteDateTime.Value = notes[index].DateTime.ToString();
			});
		}

		#endregion
	}
}

using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reactive.Linq;
using System.Threading.Tasks;
using System.Web;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using CsvHelper;
using Reactive.Bindings;
using Reactive.Bindings.Extensions;
using MyNote.Data;
using static MyNote.Data.Common;
using MyNote.Utils;

namespace MyNote.Models
{
	/// <summary>
	/// メインモデルクラス
	/// </summary>
	internal class MainModel : ModelBase, IMainModel
	{
		# region 定数（private const）

		private const int UnsetIndex = -1; // 未設定インデックス値
		private const string AppName = "MyNote"; // プログラム名

		/// <summary>
		/// ネット検索サイトのURL（NoteData.SiteItemの並び順）
		/// </summary>
		private static readonly string[] SearchUrls =
		{
			"https://www.google.com/search?q=",
			"https://search.yahoo.co.jp/search?p=",
			"https://websearch.excite.co.jp/?q=",
			"https://search.goo.ne.jp/web.jsp?MT=",
			"https://websearch.rakuten.co.jp/Web?qt=",
		};

		#endregion

		# region フィールド（private）

		private Memento memento;

		private ReactivePropertySlim<string> mainTitle = new ReactivePropertySlim<string>(AppName);
		private ReactivePropertySlim<bool> topmost = new ReactivePropertySlim<bool>(false);
		private ReactivePropertySlim<bool> noteListTopmost = new ReactivePropertySlim<bool>(false);
		private ReactivePropertySlim<bool> calendarTopmost = new ReactivePropertySlim<bool>(false);
		private ReactivePropertySlim<int> notePriority = new ReactivePropertySlim<int>(0);
		private ReactiveCollection<string> noteGroupList = new ReactiveCollection<string>();
		private ReactivePropertySlim<string> noteGroupValue = new ReactivePropertySlim<string>(string.Empty);
		private ReactivePropertySlim<string> noteGroupText = new ReactivePropertySlim<string>(string.Empty);
		private ReactivePropertySlim<string> noteTitle = new ReactivePropertySlim<string>(string.Empty);
		private ReactivePropertySlim<string> noteContent = new ReactivePropertySlim<string>(string.Empty);
		private ReactivePropertySlim<double> fontSize = new ReactivePropertySlim<double>(MyNote.Properties.Settings.Default.FontSize);
		private ReactiveCollection<string> bracketsList = new ReactiveCollection<string>();
		private ReactivePropertySlim<int> bracketsIndex = new ReactivePropertySlim<int>(UnsetIndex);
		private ReactivePropertySlim<string> bracketsValue = new ReactivePropertySlim<string>(string.Empty);
		private ReactivePropertySlim<string> bracketsText = new ReactivePropertySlim<string>(string.Empty);
		private ReactivePropertySlim<NotifyData> notifyNote = new ReactivePropertySlim<NotifyData>(null);
		private ReactivePropertySlim<int> noteIndex = new ReactivePropertySlim<int>(UnsetIndex);
		private ReactivePropertySlim<string> noteFilePath = new ReactivePropertySlim<string>(string.Empty);
		private ReactivePropertySlim<bool> isListVisible = new ReactivePropertySlim<bool>(false);
		private ReactivePropertySlim<bool> isCalendarVisible = new ReactivePropertySlim<bool>(false);
		private ReactiveCollection<HistData> histFileList = new ReactiveCollection<HistData>();
		private ReactivePropertySlim<int> loadNoteListCount = new ReactivePropertySlim<int>(0);
		private ReactivePropertySlim<string> noteDateTime = new ReactivePropertySlim<string>(string.Empty);
		private ReactivePropertySlim<bool> isHistVisible = new ReactivePropertySlim<bool>(false);
		private ReactivePropertySlim<bool> isHistEmptyVisible = new ReactivePropertySlim<bool>(true);

		/// <summary>
		/// 編集中のメモのId（未選択はnull）
		/// </summary>
		private Guid? editId = null;

		#endregion

		# region コンストラクタ

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public MainModel()
		{
			// プロパティ同期設定
			MainTitle = mainTitle.ToReactivePropertyAsSynchronized(x => x.Value).AddTo(Disposables);
			Topmost = topmost.ToReactivePropertyAsSynchronized(x => x.Value).AddTo(Disposables);
			NoteListTopmost = noteListTopmost.ToReactivePropertyAsSynchronized(x => x.Value).AddTo(Disposables);
			CalendarTopmost = calendarTopmost.ToReactivePropertyAsSynchronized(x => x.Value).AddTo(Disposables);
			NotePriority = notePriority.ToReactivePropertyAsSynchronized(x => x.Value).AddTo(Disposables);
			NoteGroupList = noteGroupList.ToReadOnlyReactiveCollection(x => x).AddTo(Disposables);
			NoteGroupValue = noteGroupValue.ToReactivePropertyAsSynchronized(x => x.Value).AddTo(Disposables);
			NoteGroupText = noteGroupText.ToReactivePropertyAsSynchronized(x => x.Value).AddTo(Disposables);
			NoteTitle = noteTitle.ToReactivePropertyAsSynchronized(x => x.Value).AddTo(Disposables);
			NoteContent = noteContent.ToReactivePropertyAsSynchronized(x => x.Value).AddTo(Disposables);
			FontSize = fontSize.ToReactivePropertyAsSynchronized(x => x.Value).AddTo(Disposables);
			BracketsList = bracketsList.ToReadOnlyReactiveCollection(x => x).AddTo(Disposables);
			BracketsIndex = bracketsIndex.ToReactivePropertyAsSynchronized(x => x.Value).AddTo(Disposables);
			BracketsValue = bracketsValue.ToReactivePropertyAsSynchronized(x => x.Value).AddTo(Disposables);
			BracketsText = bracketsText.ToReactivePropertyAsSynchronized(x => x.Value).AddTo(Disposables);
			UpdateNote = notifyNote.ToReactivePropertyAsSynchronized(x => x.Value).AddTo(Disposables);
			NoteIndex = noteIndex.ToReactivePropertyAsSynchronized(x => x.Value).AddTo(Disposables);
			NoteFilePath = noteFilePath.ToReactivePropertyAsSynchronized(x => x.Value).AddTo(Disposables);
			IsListVisible = isListVisible.ToReactivePropertyAsSynchronized(x => x.Value).AddTo(Disposables);
			IsCalendarVisible = isCalendarVisible.ToReactivePropertyAsSynchronized(x => x.Value).AddTo(Disposables);
			HistFileList = histFileList.ToReadOnlyReactiveCollection(x => x).AddTo(Disposables);
			LoadNoteListCount = loadNoteListCount.ToReactivePropertyAsSynchronized(x => x.Value).AddTo(Disposables);
			NoteDateTime = noteDateTime.ToReactivePropertyAsSynchronized(x => x.Value).AddTo(Disposables);
			IsHistVisible = isHistVisible.ToReactivePropertyAsSynchronized(x => x.Value).AddTo(Disposables);
			IsHistEmptyVisible = isHistEmptyVisible.ToReactivePropertyAsSynchronized(x => x.Value).AddTo(Disposables);

			// 最前面表示は変更の都度設定に保存（終了時は設定を保存する前に閉じられるため）
			topmost.Skip(1).Subscribe(x => SaveSettingsTopmost()).AddTo(Disposables);

			memento = Memento.GetInstance();
		}

		#endregion

		# region プロパティ（public）

		public ReactiveProperty<string> MainTitle { get; }
		public ReactiveProperty<bool> Topmost { get; set; }
		public ReactiveProperty<bool> NoteListTopmost { get; set; }
		public ReactiveProperty<bool> CalendarTopmost { get; set; }
		public ReactiveProperty<int> NotePriority { get; }
		public ReadOnlyReactiveCollection<string> NoteGroupList { get; }
		public ReactiveProperty<string> NoteGroupValue { get; }
		public ReactiveProperty<string> NoteGroupText { get; }
		public ReactiveProperty<string> NoteTitle { get; }
		public ReactiveProperty<string> NoteContent { get; }
		public ReactiveProperty<double> FontSize { get; }
		public ReadOnlyReactiveCollection<string> BracketsList { get; }
		public ReactiveProperty<int> BracketsIndex { get; }
		public ReactiveProperty<string> BracketsValue { get; }
		public ReactiveProperty<string> BracketsText { get; }
		public ReactiveProperty<NotifyData> UpdateNote { get; }
		public ReactiveProperty<int> NoteIndex { get; }
		public ReactiveProperty<string> NoteFilePath { get; }
		public ReactiveProperty<bool> IsListVisible { get; set; }
		public ReactiveProperty<bool> IsCalendarVisible { get; set; }
		public ReadOnlyReactiveCollection<HistData> HistFileList { get; }
		public ReactiveProperty<int> LoadNoteListCount { get; }
		public ReactiveProperty<string> NoteDateTime { get; }
		public ReactiveProperty<bool> IsHistVisible { get; }
		public ReactiveProperty<bool> IsHistEmptyVisible { get; }

		#endregion

		# region インスタンス（private static）

		private static readonly MainModel singleInstance = new MainModel();

		/// <summary>
		/// インスタンス取得
		/// </summary>
		/// <returns>インスタンス</returns>
		public static MainModel GetInstance()
		{
			return singleInstance;
		}

		#endregion

		# region メソッド（public async Task）

		/// <summary>
		/// パラメータ読込非同期処理（括弧・ファイル操作履歴・最前面表示を設定から復元）
		/// </summary>
		/// <returns>async Task</returns>
		public async Task LoadParameterAsync()
		{
			await Task.Run(() =>
			{
				var setting = MyNote.Properties.Settings.Default;
				bracketsList.Clear();
				foreach (var brackets in setting.BracketsList?.Cast<string>() ?? Enumerable.Empty<string>())
				{
					bracketsList.Add(brackets);
				}
				histFileList.Clear();
				foreach (var filePath in setting.HistFileList?.Cast<string>() ?? Enumerable.Empty<string>())
				{
					histFileList.Add(new HistData(filePath));
				}
				UpdateHistVisible();
				topmost.Value = setting.Topmost;
			});
		}

		/// <summary>
		/// パラメータ保存非同期処理
		/// </summary>
		/// <returns>async Task</returns>
		public async Task SaveParameterAsync()
		{
			await Task.Run(() =>
			{
				SaveSettingsBrackets();
				SaveSettingsHist();
				SaveSettingsTopmost();
			});
		}

		/// <summary>
		/// メモリストウィンドウ表示切替え非同期処理
		/// </summary>
		/// <returns>async Task</returns>
		public async Task ShowNoteListAsync()
		{
			await Task.Run(() => { isListVisible.Value = !isListVisible.Value; });
		}

		/// <summary>
		/// カレンダーウィンドウ表示切替え非同期処理
		/// </summary>
		/// <returns>async Task</returns>
		public async Task ShowCalendarAsync()
		{
			await Task.Run(() => { isCalendarVisible.Value = !isCalendarVisible.Value; });
		}

		/// <summary>
		/// 分類選択変更非同期処理（選択した分類を入力欄へ）
		/// </summary>
		/// <returns>async Task</returns>
		public async Task GroupSelectionChangedAsync()
		{
			await Task.Run(() =>
			{
				if (noteGroupValue.Value == null) { return; }
				noteGroupText.Value = noteGroupValue.Value;
			});
		}

		/// <summary>
		/// 括弧追加非同期処理
		/// </summary>
		/// <returns>async Task</returns>
		public async Task AddBracketsAsync()
		{
			await Task.Run(() =>
			{
				var brackets = bracketsText.Value;
				if (string.IsNullOrEmpty(brackets) || bracketsList.Contains(brackets)) { return; }
				bracketsList.Add(brackets);
				SaveSettingsBrackets();
			});
		}

		/// <summary>
		/// 括弧削除非同期処理（選択した括弧を削除）
		/// </summary>
		/// <returns>async Task</returns>
		public async Task DelBracketsAsync()
		{
			await Task.Run(() =>
			{
				var index = bracketsIndex.Value;
				if (index == UnsetIndex || index >= bracketsList.Count) { return; }
				bracketsList.RemoveAt(index);
				SaveSettingsBrackets();
			});
		}

		/// <summary>
		/// 括弧挿入非同期処理（選択範囲を選択した括弧の前半と後半で囲む）
		/// </summary>
		/// <param name="start">選択開始位置</param>
		/// <param name="length">選択文字数</param>
		/// <returns>async Task</returns>
		public async Task InsertBracketsAsync(int start, int length)
		{
			await Task.Run(() =>
			{
				var brackets = bracketsValue.Value;
				var content = noteContent.Value ?? string.Empty;
				if (string.IsNullOrEmpty(brackets) || start + length > content.Length) { return; }
				var half = brackets.Length / 2;
				noteContent.Value = content.Insert(start + length, brackets.Substring(half))
					.Insert(start, brackets.Substring(0, half));
			});
		}

		/// <summary>
		/// 新規作成非同期処理
		/// </summary>
		/// <returns>async Task</returns>
		public async Task NewFileAsync()
		{
			await Task.Run(() =>
			{
				LoadNoteList(new List<NoteData>());
				noteFilePath.Value = string.Empty;
				mainTitle.Value = AppName;
			});
		}

		/// <summary>
		/// ファイル操作履歴のファイルを開く非同期処理
		/// </summary>
		/// <param name="index">履歴のインデックス</param>
		/// <returns>async Task</returns>
		public async Task OpenHistFileAsync(int index)
		{
			await Task.Run(() => { OpenNoteFile(histFileList[index].FilePath); });
		}

		/// <summary>
		/// ファイル操作履歴クリア非同期処理
		/// </summary>
		/// <returns>async Task</returns>
		public async Task ClearFileHistAsync()
		{
			await Task.Run(() =>
			{
				histFileList.Clear();
				UpdateHistVisible();
				SaveSettingsHist();
			});
		}

		/// <summary>
		/// 前のメモへ移動非同期処理
		/// </summary>
		/// <param name="listNotes">表示中のメモリスト</param>
		/// <returns>async Task</returns>
		public async Task MoveToPrevAsync(ReadOnlyReactiveCollection<NoteData> listNotes)
		{
			await Task.Run(() => { MoveTo(listNotes, -1); });
		}

		/// <summary>
		/// 次のメモへ移動非同期処理
		/// </summary>
		/// <param name="listNotes">表示中のメモリスト</param>
		/// <returns>async Task</returns>
		public async Task MoveToNextAsync(ReadOnlyReactiveCollection<NoteData> listNotes)
		{
			await Task.Run(() => { MoveTo(listNotes, 1); });
		}

		/// <summary>
		/// メモ追加非同期処理
		/// </summary>
		/// <returns>async Task</returns>
		public async Task AddNoteAsync()
		{
			await Task.Run(() =>
			{
				var note = new NoteData { Id = Guid.NewGuid() };
				SetInput(note);
				CommonUtil.NoteList.Add(note);
				editId = note.Id;
				Publish(UpdateType.Add, note);
			});
		}

		/// <summary>
		/// メモ変更非同期処理（編集中のメモに入力内容を書き込む）
		/// </summary>
		/// <returns>async Task</returns>
		public async Task WriteNoteAsync()
		{
			await Task.Run(() =>
			{
				var note = CommonUtil.NoteList.FirstOrDefault(x => x.Id == editId);
				if (note == null) { return; }
				// 変更前のメモを履歴に積む
				memento.PushUndo(new NotifyData(UpdateType.Write, new List<NoteData> { note }));
				SetInput(note);
				Publish(UpdateType.Write, note, false);
			});
		}

		/// <summary>
		/// 入力クリア非同期処理
		/// </summary>
		/// <returns>async Task</returns>
		public async Task ClearInputAsync()
		{
			await Task.Run(() => { ClearInput(); });
		}

		/// <summary>
		/// メモ削除非同期処理（編集中のメモを削除）
		/// </summary>
		/// <returns>async Task</returns>
		public async Task RemoveNoteAsync()
		{
			await Task.Run(() =>
			{
				var note = CommonUtil.NoteList.FirstOrDefault(x => x.Id == editId);
				if (note == null) { return; }
				CommonUtil.NoteList.Remove(note);
				ClearInput();
				Publish(UpdateType.Remove, note);
			});
		}

		/// <summary>
		/// 元に戻す非同期処理（履歴の逆を適用し、やり直し履歴に積む）
		/// </summary>
		/// <returns>async Task</returns>
		public async Task UndoNoteAsync()
		{
			await Task.Run(() =>
			{
				var data = memento.PopUndo();
				if (data == null) { return; }
				memento.PushRedo(ApplyNote(data, true));
			});
		}

		/// <summary>
		/// やり直し非同期処理（履歴をそのまま適用し、元に戻す履歴に積む）
		/// </summary>
		/// <returns>async Task</returns>
		public async Task RedoNoteAsync()
		{
			await Task.Run(() =>
			{
				var data = memento.PopRedo();
				if (data == null) { return; }
				memento.PushUndo(ApplyNote(data, false));
			});
		}

		/// <summary>
		/// ネット検索非同期処理（設定の検索サイトで選択文字列を検索）
		/// </summary>
		/// <param name="text">検索文字列</param>
		/// <returns>async Task</returns>
		public async Task SearchWebAsync(string text)
		{
			await Task.Run(() =>
			{
				if (string.IsNullOrEmpty(text)) { return; }
				var url = SearchUrls[MyNote.Properties.Settings.Default.SearchSiteIndex] + HttpUtility.UrlEncode(text);
				Process.Start(new ProcessStartInfo(url) { UseShellExecute = true });
			});
		}

		/// <summary>
		/// フォントサイズデフォルト設定非同期処理
		/// </summary>
		/// <returns>async Task</returns>
		public async Task DefaultFontSizeAsync()
		{
			await Task.Run(() => { fontSize.Value = MyNote.Properties.Settings.Default.FontSize; });
		}

		/// <summary>
		/// フォントサイズ増加非同期処理
		/// </summary>
		/// <returns>async Task</returns>
		public async Task IncreaseFontSizeAsync()
		{
			await Task.Run(() =>
			{
				if (fontSize.Value < 100d) { fontSize.Value++; }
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
				if (fontSize.Value > 1d) { fontSize.Value--; }
			});
		}

		/// <summary>
		/// ウィンドウクリック非同期処理（メモリスト・カレンダーの最前面表示をメインに合わせる）
		/// </summary>
		/// <returns>async Task</returns>
		public async Task ClickWindowAsync()
		{
			await Task.Run(() =>
			{
				noteListTopmost.Value = topmost.Value;
				calendarTopmost.Value = topmost.Value;
			});
		}

		/// <summary>
		/// 通知処理非同期処理（メモリストでの削除・切取・貼付）
		/// </summary>
		/// <param name="data">Notifyデータ</param>
		/// <returns>async Task</returns>
		public async Task NotifyNoteAsync(NotifyData data)
		{
			await Task.Run(() =>
			{
				if (data?.Notes == null) { return; }
				// 編集中のメモがリストから無くなった場合は選択を解除
				if (data.Type == UpdateType.Remove && data.Notes.Any(x => x.Id == editId))
				{
					editId = null;
				}
				UpdateGroupList();
			});
		}

		/// <summary>
		/// 印刷ダイアログ結果適用非同期処理（印刷する場合メモを印刷）
		/// </summary>
		/// <param name="isPrint">印刷するか</param>
		/// <returns>async Task</returns>
		public async Task ApplyPrintDialogAsync(bool isPrint)
		{
			await Task.Run(() =>
			{
				if (!isPrint) { return; }
				Application.Current.Dispatcher.Invoke(() =>
				{
					var dialog = new PrintDialog();
					if (dialog.ShowDialog() != true) { return; }
					var title = mainTitle.Value;
					var document = new FlowDocument(new Paragraph(new Bold(new Run(title))));
					foreach (var note in CommonUtil.NoteList)
					{
						document.Blocks.Add(new Paragraph(new Run(string.Join("  ", note.DateTime,
							NoteData.PriorityDic.ElementAtOrDefault(note.Priority).Value, note.Group, note.Title))));
						document.Blocks.Add(new Paragraph(new Run(note.Content)));
					}
					dialog.PrintDocument(((IDocumentPaginatorSource)document).DocumentPaginator, title);
				});
			});
		}

		#endregion

		# region メソッド（public void）

		/// <summary>
		/// ファイル保存処理
		/// </summary>
		/// <param name="filePath">ファイルパス</param>
		public void SaveFile(string filePath)
		{
			using var writer = new StringWriter();
			using (var csv = new CsvWriter(writer, CultureInfo.InvariantCulture))
			{
				csv.WriteRecords(CommonUtil.NoteList.Select(x => new { x.DateTime, x.Priority, x.Group, x.Title, x.Content }));
			}
			CalendarUtil.SaveFile(writer.ToString(), filePath);
			SetFilePath(filePath);
			memento.ClearUndo();
			memento.ClearRedo();
		}

		/// <summary>
		/// ファイル読込処理
		/// </summary>
		/// <param name="filePath">ファイルパス</param>
		public void OpenNoteFile(string filePath)
		{
			var text = CalendarUtil.LoadFile(filePath);
			if (text == null) { return; }
			var notes = new List<NoteData>();
			using (var csv = new CsvReader(new StringReader(text), CultureInfo.InvariantCulture))
			{
				csv.Read();
				csv.ReadHeader();
				while (csv.Read())
				{
					notes.Add(new NoteData
					{
						Id = Guid.NewGuid(),
						DateTime = csv.GetField<DateTime>(0),
						Priority = csv.GetField<int>(1),
						Group = csv.GetField(2),
						Title = csv.GetField(3),
						Content = csv.GetField(4),
					});
				}
			}
			LoadNoteList(notes);
			SetFilePath(filePath);
		}

		/// <summary>
		/// メモ選択処理（選択したメモを入力欄へ）
		/// </summary>
		/// <param name="note">メモ</param>
		/// <param name="listNotes">表示中のメモリスト</param>
		public void SelectNoteAsync(NoteData note, ReadOnlyReactiveCollection<NoteData> listNotes)
		{
			if (note == null) { return; }
			editId = note.Id;
			notePriority.Value = note.Priority;
			noteGroupText.Value = note.Group;
			noteTitle.Value = note.Title;
			noteContent.Value = note.Content;
			noteDateTime.Value = note.DateTime.ToString();
			noteIndex.Value = listNotes.ToList().FindIndex(x => x.Id == note.Id);
		}

		/// <summary>
		/// 括弧リストの設定保存処理
		/// </summary>
		public void SaveSettingsBrackets()
		{
			var brackets = new StringCollection();
			brackets.AddRange(bracketsList.ToArray());
			MyNote.Properties.Settings.Default.BracketsList = brackets;
			MyNote.Properties.Settings.Default.Save();
		}

		#endregion

		# region メソッド（private void）

		/// <summary>
		/// 入力欄の内容と現在日時をメモに設定
		/// </summary>
		/// <param name="note">メモ</param>
		private void SetInput(NoteData note)
		{
			note.DateTime = DateTime.Now;
			note.Priority = notePriority.Value;
			note.Group = noteGroupText.Value;
			note.Title = noteTitle.Value;
			note.Content = noteContent.Value;
			noteDateTime.Value = note.DateTime.ToString();
		}

		/// <summary>
		/// 変更を通知して元に戻す履歴に積み、やり直し履歴をクリア
		/// </summary>
		/// <param name="type">更新種別</param>
		/// <param name="note">メモ</param>
		/// <param name="isPushUndo">元に戻す履歴に積むか（変更は変更前を積み済み）</param>
		private void Publish(UpdateType type, NoteData note, bool isPushUndo = true)
		{
			var data = new NotifyData(type, new List<NoteData> { note });
			notifyNote.Value = data;
			if (isPushUndo) { memento.PushUndo(data); }
			memento.ClearRedo();
			UpdateGroupList();
		}

		/// <summary>
		/// 履歴を適用し、反対の履歴に積むデータを返す
		/// </summary>
		/// <param name="data">履歴</param>
		/// <param name="isReverse">逆を適用するか（元に戻す）</param>
		/// <returns>反対の履歴に積むデータ</returns>
		private NotifyData ApplyNote(NotifyData data, bool isReverse)
		{
			var allNote = CommonUtil.NoteList;
			var type = data.Type;
			var result = data;
			if (type == UpdateType.Write)
			{
				// 現在のメモを反対の履歴に積み、履歴のメモに置き換える
				result = new NotifyData(UpdateType.Write, new List<NoteData>());
				foreach (var note in data.Notes)
				{
					var index = allNote.FindIndex(x => x.Id == note.Id);
					if (index == UnsetIndex) { continue; }
					result.Notes.Add(allNote[index]);
					allNote[index] = note;
				}
			}
			else if ((type == UpdateType.Add) != isReverse)
			{
				allNote.AddRange(data.Notes);
				type = UpdateType.Add;
			}
			else
			{
				allNote.RemoveAll(x => data.Notes.Any(y => y.Id == x.Id));
				type = UpdateType.Remove;
				if (data.Notes.Any(x => x.Id == editId)) { editId = null; }
			}
			notifyNote.Value = new NotifyData(type, data.Notes);
			UpdateGroupList();
			return result;
		}

		/// <summary>
		/// 表示中のメモリストで編集中のメモの前後のメモを選択（端では止まる）
		/// </summary>
		/// <param name="listNotes">表示中のメモリスト</param>
		/// <param name="step">移動量</param>
		private void MoveTo(ReadOnlyReactiveCollection<NoteData> listNotes, int step)
		{
			var notes = listNotes.ToList();
			var index = notes.FindIndex(x => x.Id == editId);
			if (index == UnsetIndex) { return; }
			index += step;
			if (index < 0 || index >= notes.Count) { return; }
			SelectNoteAsync(notes[index], listNotes);
		}

		/// <summary>
		/// 入力欄をクリアし、編集中のメモを解除
		/// </summary>
		private void ClearInput()
		{
			editId = null;
			notePriority.Value = 0;
			noteGroupText.Value = string.Empty;
			noteTitle.Value = string.Empty;
			noteContent.Value = string.Empty;
			noteDateTime.Value = string.Empty;
			noteIndex.Value = UnsetIndex;
		}

		/// <summary>
		/// メモリストを入れ替え、入力欄と履歴をクリアし、メモリスト・カレンダーに再読込を通知
		/// </summary>
		/// <param name="notes">メモのリスト</param>
		private void LoadNoteList(List<NoteData> notes)
		{
			CommonUtil.NoteList.Clear();
			CommonUtil.NoteList.AddRange(notes);
			ClearInput();
			memento.ClearUndo();
			memento.ClearRedo();
			UpdateGroupList();
			loadNoteListCount.Value++;
		}

		/// <summary>
		/// ファイルパス・タイトルを設定し、ファイル操作履歴の先頭に追加
		/// </summary>
		/// <param name="filePath">ファイルパス</param>
		private void SetFilePath(string filePath)
		{
			noteFilePath.Value = filePath;
			mainTitle.Value = AppName + " - " + Path.GetFileName(filePath);
			var hist = histFileList.FirstOrDefault(x => x.FilePath == filePath);
			if (hist != null) { histFileList.Remove(hist); }
			histFileList.Insert(0, new HistData(filePath));
			UpdateHistVisible();
			SaveSettingsHist();
		}

		/// <summary>
		/// 使用中の分類リストを更新
		/// </summary>
		private void UpdateGroupList()
		{
			var groups = CommonUtil.NoteList.Select(x => x.Group).Distinct().ToList();
			if (groups.SequenceEqual(noteGroupList)) { return; }
			noteGroupList.Clear();
			foreach (var group in groups) { noteGroupList.Add(group); }
		}

		/// <summary>
		/// ファイル操作履歴の表示切替え
		/// </summary>
		private void UpdateHistVisible()
		{
			isHistVisible.Value = histFileList.Count > 0;
			isHistEmptyVisible.Value = !isHistVisible.Value;
		}

		/// <summary>
		/// ファイル操作履歴の設定保存処理
		/// </summary>
		private void SaveSettingsHist()
		{
			var hist = new StringCollection();
			hist.AddRange(histFileList.Select(x => x.FilePath).ToArray());
			MyNote.Properties.Settings.Default.HistFileList = hist;
			MyNote.Properties.Settings.Default.Save();
		}

		/// <summary>
		/// 最前面表示の設定保存処理
		/// </summary>
		private void SaveSettingsTopmost()
		{
			MyNote.Properties.Settings.Default.Topmost = topmost.Value;
			MyNote.Properties.Settings.Default.Save();
		}

		#endregion
	}
}

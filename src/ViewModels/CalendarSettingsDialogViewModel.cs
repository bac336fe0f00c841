/*
 * Lets a dialog choose the first day of the week. The constructor builds a fixed map from day enum
 * values to English day names and preselects the entry whose name equals the saved setting. The
 * selection is held as an int and converted to and from the enum by a cast. The close command
 * looks up the chosen name, sends it to the calendar model, stores it in the saved settings and
 * then closes the window.
 */
using MyNote.Data;
using MyNote.Models;
using MyNote.Properties;
using Reactive.Bindings;
using Reactive.Bindings.Extensions;
using System.Windows;

namespace MyNote.ViewModels
{
    internal class CalendarSettingsDialogViewModel : ViewModelBase
    {
        /// <summary>
        /// 週の始めの曜日のリスト
        /// </summary>
        public ReactiveProperty<Dictionary<NoteData.DayItem, string>> DayList { get; }

        /// <summary>
        /// 選択された週の始めの曜日のインデックス
        /// </summary>
        public ReactiveProperty<int> SelectedDayIndex { get; }

        /// <summary>
        /// 設定ダイアログを閉じるコマンド
        /// </summary>
        public ReactiveCommand CloseDialogCommand { get; }

        /// <summary>
        /// Window passed in at construction; CloseDialog closes it after the new value has been
        /// applied and stored.
        /// </summary>
        private Window dialog;

        private ReactivePropertySlim<int> selectedDayIndex = new(0);
        private ReactiveProperty<Dictionary<NoteData.DayItem, string>> dayList = new();

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="dialog">プロパティダイアログ</param>
        public CalendarSettingsDialogViewModel(Window dialog)
        {
            this.dialog = dialog;
            // Two-way synchronized: a change from the view is written back into
            // selectedDayIndex.Value, and a change to the private property reaches the view.
            SelectedDayIndex = selectedDayIndex.ToReactivePropertyAsSynchronized(x => x.Value).AddTo(Disposables);
            DayList = dayList.ToReactivePropertyAsSynchronized(x => x.Value).AddTo(Disposables);
            CloseDialogCommand = new ReactiveCommand()
                .WithSubscribe(() => CloseDialog())
                .AddTo(Disposables);

            dayList.Value = new()
            {
                { NoteData.DayItem.Sunday,"Sunday"},
                { NoteData.DayItem.Monday,"Monday"},
                { NoteData.DayItem.Tuesday,"Tuesday"},
                { NoteData.DayItem.Wednesday,"Wednesday"},
                { NoteData.DayItem.Thursday,"Thursday"},
                { NoteData.DayItem.Friday,"Friday"},
                { NoteData.DayItem.Saturday,"Saturday"},
            };

            // If no day name matches the saved string, FirstOrDefault returns a default pair whose
            // Key is the enum's zero value, so that day is preselected. For example, a saved
            // "Monday" gives DayItem.Monday and its integer value as the index.
            NoteData.DayItem item = dayList.Value.FirstOrDefault(x => x.Value == Settings.Default.FirstDayOfWeek).Key;
            selectedDayIndex.Value = (int)item;
        }

        /// <summary>
        /// デストラクタ
        /// </summary>
        ~CalendarSettingsDialogViewModel()
        {
            Disposables.Clear();
        }

        /// <summary>
        /// 設定ダイアログの「OK」ボタンがクリックされたとき
        /// </summary>
        private void CloseDialog()
        {
            int selectedDayIndex = SelectedDayIndex.Value;
            // The int is cast back to the enum to find the display name; the dictionary indexer
            // throws KeyNotFoundException if the index matches no key.
            string dayOfWeek = dayList.Value[(NoteData.DayItem)selectedDayIndex];

            ICalendarModel model = CalendarModel.GetInstance();
            model.SetFirstDayOfWeekAsync(dayOfWeek);

            // The same English name is stored that the constructor matches against, so the choice
            // is preselected the next time the dialog opens.
            Settings.Default.FirstDayOfWeek = dayOfWeek;

            dialog.Close();
        }
    }
}

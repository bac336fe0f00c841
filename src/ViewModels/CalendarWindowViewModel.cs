/*
 * Exposes calendar state to the calendar window and forwards the window's events to the calendar
 * model. Topmost and visibility come from the main model; dates, first day of week, the note list
 * and index, list width and font size come from the calendar model. Each is a two-way synchronized
 * property or a read-only mirror. Every property and command is added to Disposables so their
 * subscriptions can be released together. Date selection is the only command with its own logic:
 * it copies the chosen dates before passing them to the model, while the other commands call model
 * methods directly.
 */
using MyNote.Data;
using MyNote.Models;
using Reactive.Bindings;
using Reactive.Bindings.Extensions;
using System.Windows.Controls;
using System.Windows;

namespace MyNote.ViewModels
{
    internal class CalendarWindowViewModel : ViewModelBase
    {
        /// <summary>
        /// Shared calendar model instance that all bindings and commands in this view model read
        /// from and write to.
        /// </summary>
        private ICalendarModel model;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public CalendarWindowViewModel()
        {
            model = CalendarModel.GetInstance();
            IMainModel mainModel = MainModel.GetInstance();
            // ToReactivePropertyAsSynchronized links to the source's Value in both directions, so
            // toggling Topmost in the calendar window also changes the main model's
            // CalendarTopmost.
            Topmost = mainModel.CalendarTopmost.ToReactivePropertyAsSynchronized(x => x.Value).AddTo(Disposables);
            IsVisible = mainModel.IsCalendarVisible.ToReactivePropertyAsSynchronized(x => x.Value).AddTo(Disposables);
            DisplayDateStart = model.DisplayDateStart.ToReactivePropertyAsSynchronized(x => x.Value).AddTo(Disposables);
            DisplayDateEnd = model.DisplayDateEnd.ToReactivePropertyAsSynchronized(x => x.Value).AddTo(Disposables);
            SelectedDate = model.SelectedDate.ToReactivePropertyAsSynchronized(x => x.Value).AddTo(Disposables);
            DisplayDate = model.DisplayDate.ToReactivePropertyAsSynchronized(x => x.Value).AddTo(Disposables);
            FirstDayOfWeek = model.FirstDayOfWeek.ToReactivePropertyAsSynchronized(x => x.Value).AddTo(Disposables);
            // Read-only mirror of the model's list; the identity selector passes each
            // CalendarNoteData through unchanged, and the view cannot add or remove items.
            NoteList = model.NoteList.ToReadOnlyReactiveCollection(x => x).AddTo(Disposables);
            NoteIndex = model.NoteIndex.ToReactivePropertyAsSynchronized(x => x.Value).AddTo(Disposables);
            ListGroupWidth = model.ListGroupWidth.ToReactivePropertyAsSynchronized(x => x.Value).AddTo(Disposables);
            FontSize = model.FontSize.ToReactivePropertyAsSynchronized(x => x.Value).AddTo(Disposables);

            // Receives the calendar control's selected-dates collection as its parameter and hands
            // it to SelectDatesAsync.
            SelectDatesCommand = new AsyncReactiveCommand<SelectedDatesCollection>()
                .WithSubscribe(x => SelectDatesAsync(x))
                .AddTo(Disposables);

            // These three commands subscribe model methods directly, so the view model adds no
            // logic of its own to note selection, month changes or loading.
            SelectNoteCommand = new AsyncReactiveCommand()
                .WithSubscribe(model.SelectNoteAsync)
                .AddTo(Disposables);

            DisplayDateChangedCommand = new AsyncReactiveCommand()
                .WithSubscribe(model.DisplayDateChangedAsync)
                .AddTo(Disposables);

            CalendarLoadedCommand = new AsyncReactiveCommand()
                .WithSubscribe(model.CalendarLoadedAsync)
                .AddTo(Disposables);
        }

        /// <summary>
        /// カレンダーを前面表示
        /// </summary>
        public ReactiveProperty<bool> Topmost { get; }

        /// <summary>
        /// カレンダーの表示
        /// </summary>
        public ReactiveProperty<bool> IsVisible { get; }

        /// <summary>
        /// 予定表示リスト
        /// </summary>
        public ReadOnlyReactiveCollection<CalendarNoteData> NoteList { get; }

        /// <summary>
        /// カレンダーの最初の表示日
        /// </summary>
        public ReactiveProperty<DateTime> DisplayDateStart { get; }

        /// <summary>
        /// カレンダーの最後の表示日
        /// </summary>
        public ReactiveProperty<DateTime> DisplayDateEnd { get; }

        /// <summary>
        /// 選択日
        /// </summary>
        public ReactiveProperty<DateTime> SelectedDate { get; }

        /// <summary>
        /// 表示している月のカレンダーにある日付
        /// </summary>
        public ReactiveProperty<DateTime> DisplayDate { get; }

        /// <summary>
        /// 週の始めの曜日
        /// </summary>
        public ReactiveProperty<string> FirstDayOfWeek { get; }

        /// <summary>
        /// 予定選択インデックス
        /// </summary>
        public ReactiveProperty<int> NoteIndex { get; set; }

        /// <summary>
        /// 予定表示リストグループの横幅
        /// </summary>
        public ReactiveProperty<double> ListGroupWidth { get; }

        /// <summary>
        /// フォントサイズ
        /// </summary>
        public ReactiveProperty<double> FontSize { get; }

        /// <summary>
        /// カレンダーの日付が変わったとき
        /// </summary>
        public AsyncReactiveCommand<SelectedDatesCollection> SelectDatesCommand { get; }

        /// <summary>
        /// 予定を選択したとき
        /// </summary>
        public AsyncReactiveCommand SelectNoteCommand { get; }

        /// <summary>
        /// カレンダーの表示月が変わったとき
        /// </summary>
        public AsyncReactiveCommand DisplayDateChangedCommand { get; }

        /// <summary>
        /// カレンダーが読み込まれたとき
        /// </summary>
        public AsyncReactiveCommand CalendarLoadedCommand { get; }

        /// <summary>
        /// カレンダーの日付が変わったとき
        /// </summary>
        /// <param name="dates">選択日リスト</param>
        public async Task SelectDatesAsync(SelectedDatesCollection dates)
        {
            // The work runs on a thread-pool thread, so the UI thread is not held while the dates
            // are copied and passed to the model, and it ends when the model's list is rebuilt.
            await Task.Run(async () =>
            {
                // A command run without a parameter ends here, and the model is not called.
                if(dates == null)
                {
                    return;
                }

                // Copies the dates into a plain list so the model does not hold the control's
                // collection. DateTime.Date drops the time part, so 10:30 on a day becomes
                // midnight of that same day.
                List<DateTime> selectedDates = new();
                foreach(var item in dates)
                {
                    selectedDates.Add(item.Date);
                }
                // Awaiting the model keeps the command in its executing state until the model's
                // work has finished.
                await model.SelectDatesAsync(selectedDates);
            });
        }
    }
}

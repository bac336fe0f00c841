/*
 * Holds the calendar view's state as reactive properties and keeps the list of notes shown for the
 * chosen dates in step with the shared note list in CommonUtil. Each public property is a
 * synchronized wrapper over a private slim property, built in the constructor and registered in
 * Disposables. SelectDatesAsync rebuilds noteList for a set of dates and remembers those dates.
 * NotifyNoteAsync later uses the remembered dates to decide which added notes join the list, and
 * patches or drops entries on write or remove. That method and NotifyLoadNoteListAsync both
 * rebuild CalendarUtil.NoteDayList from every note's date and then call UpdateDisplayDate. Changes
 * to noteList go through the UI dispatcher, while the other work runs inside Task.Run.
 */
using MyNote.Data;
using static MyNote.Data.Common;
using MyNote.Utils;
using MyNote.ViewModels;
using Reactive.Bindings;
using Reactive.Bindings.Extensions;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;

namespace MyNote.Models
{
    class CalendarModel : ModelBase, ICalendarModel
    {
        /// <summary>
        /// Marks that no row is selected; SelectNoteAsync returns early when noteIndex holds it.
        /// </summary>
        private const int UnsetIndex = -1;
        /// <summary>
        /// Month offset that UpdateDisplayDate adds before it restores the original display date.
        /// </summary>
        private const int IntOne = 1;

        /// <summary>
        /// Starting width for listGroupWidth; the constructor then overwrites it with the saved
        /// setting.
        /// </summary>
        private const int GroupWidth = 200;

        /// <summary>
        /// Returns the instance built by the static initializer of singleInstance, so callers that
        /// use this share one set of properties and one note list.
        /// </summary>
        public static CalendarModel GetInstance()
        {
            return singleInstance;
        }

        public CalendarModel()
        {
            // Each wrapper is kept in sync with its private slim property in both directions, so
            // writes from the view and writes made inside this class reach each other.
            Topmost = topmost.ToReactivePropertyAsSynchronized(x => x.Value).AddTo(Disposables);
            NoteList = noteList.ToReadOnlyReactiveCollection(x => x).AddTo(Disposables);
            NoteIndex = noteIndex.ToReactivePropertyAsSynchronized(x => x.Value).AddTo(Disposables);
            SelectNote = selectNote.ToReactivePropertyAsSynchronized(x => x.Value).AddTo(Disposables);
            DisplayDateStart = displayDateStart.ToReactivePropertyAsSynchronized(x => x.Value).AddTo(Disposables);
            DisplayDateEnd = displayDateEnd.ToReactivePropertyAsSynchronized(x => x.Value).AddTo(Disposables);
            SelectedDate = selectedDate.ToReactivePropertyAsSynchronized(x => x.Value).AddTo(Disposables);
            DisplayDate = displayDate.ToReactivePropertyAsSynchronized(x => x.Value).AddTo(Disposables);
            FirstDayOfWeek = firstDayOfWeek.ToReactivePropertyAsSynchronized(x => x.Value).AddTo(Disposables);
            ListGroupWidth = listGroupWidth.ToReactivePropertyAsSynchronized(x => x.Value).AddTo(Disposables);
            FontSize = fontSize.ToReactivePropertyAsSynchronized(x => x.Value).AddTo(Disposables);

            // These saved settings replace the "Sunday" and GroupWidth defaults, and the change
            // reaches the public wrappers through the synchronization set up above.
            firstDayOfWeek.Value = Properties.Settings.Default.FirstDayOfWeek;
            listGroupWidth.Value = Properties.Settings.Default.CalendarListGroupWidth;
        }

        public ReactiveProperty<bool> Topmost { get; set; }
        private ReactivePropertySlim<bool> topmost = new ReactivePropertySlim<bool>(false);

        public ReadOnlyReactiveCollection<CalendarNoteData> NoteList { get; }
        private ReactiveCollection<CalendarNoteData> noteList = new ReactiveCollection<CalendarNoteData>();

        public ReactiveProperty<int> NoteIndex { get; set; }
        private ReactivePropertySlim<int> noteIndex = new ReactivePropertySlim<int>(UnsetIndex);

        public ReactiveProperty<NoteData> SelectNote { get; }
        private ReactivePropertySlim<NoteData> selectNote = new ReactivePropertySlim<NoteData>();

        public ReactiveProperty<System.DateTime> DisplayDateStart { get; }
        /// <summary>
        /// The display range starts as the whole calendar year current when the instance is built,
        /// from the first of January to the thirty-first of December.
        /// </summary>
        private ReactivePropertySlim<System.DateTime> displayDateStart
            = new ReactivePropertySlim<System.DateTime>(new System.DateTime(System.DateTime.Now.Year, 01, 01));

        public ReactiveProperty<System.DateTime> DisplayDateEnd { get; }
        private ReactivePropertySlim<System.DateTime> displayDateEnd
            = new ReactivePropertySlim<System.DateTime>(new System.DateTime(System.DateTime.Now.Year, 12, 31));

        public ReactiveProperty<System.DateTime> SelectedDate { get; }
        private ReactivePropertySlim<System.DateTime> selectedDate
            = new ReactivePropertySlim<System.DateTime>(System.DateTime.Now);

        public ReactiveProperty<System.DateTime> DisplayDate { get; }
        private ReactivePropertySlim<System.DateTime> displayDate
            = new ReactivePropertySlim<System.DateTime>(System.DateTime.Now);

        /// <summary>
        /// The dates last passed to SelectDatesAsync, or null. The Add case of NotifyNoteAsync
        /// reads it, so when it is null no added note is listed.
        /// </summary>
        private List<System.DateTime> selectDates;

        public ReactiveProperty<string> FirstDayOfWeek { get; }
        private ReactivePropertySlim<string> firstDayOfWeek = new ReactivePropertySlim<string>("Sunday");

        public ReactiveProperty<double> ListGroupWidth { get; }
        private ReactivePropertySlim<double> listGroupWidth = new ReactivePropertySlim<double>(GroupWidth);
        
        public ReactiveProperty<double> FontSize { get; }
        /// <summary>
        /// Starts from the saved font size. DefaultFontSizeAsync goes back to it, and the increase
        /// and decrease methods move it one point at a time.
        /// </summary>
        private ReactivePropertySlim<double> fontSize = new ReactivePropertySlim<double>(Properties.Settings.Default.FontSize);

        /// <summary>
        /// The dates are stored even when null, and the list is then left as it is. Otherwise the
        /// list is refilled date by date, in CommonUtil.NoteList order within each date. A date
        /// given twice adds its notes twice.
        /// </summary>
        public Task SelectDatesAsync(List<System.DateTime> dates)
        {
            return Task.Run(() =>
            {
                selectDates = dates;
                if (dates == null)
                {
                    return;
                }

                Application.Current.Dispatcher.Invoke(() =>
                {
                    ReactiveCollection<CalendarNoteData> list = noteList;
                    if (list.Count() > 0)
                    {
                        list.Clear();
                    }

                    foreach (System.DateTime date in dates)
                    {
                        // Only the date parts are compared, so a note timed in the afternoon
                        // matches a selected date held at midnight.
                        foreach (NoteData x in CommonUtil.NoteList.Where(x => x.DateTime.Date == date.Date))
                        {
                            list.Add(new CalendarNoteData()
                            {
                                DayTime = x.DateTime,
                                Priority = x.Priority,
                                Group = x.Group,
                                Title = x.Title,
                                Id = x.Id
                            });
                        }
                    }
                });
            });
        }

        /// <summary>
        /// Because this returns void, callers cannot await it. NoteDayList gets one entry per note,
        /// so a day with three notes appears three times.
        /// </summary>
        public async void NotifyLoadNoteListAsync()
        {
            await Task.Run(() =>
            {
                CalendarUtil.NoteDayList.Clear();
                foreach (NoteData note in CommonUtil.NoteList)
                {
                    CalendarUtil.NoteDayList.Add(note.DateTime.Date);
                }

                UpdateDisplayDate();
            });
        }

        /// <summary>
        /// Completes without changing any state.
        /// </summary>
        public Task DisplayDateChangedAsync()
        {
            return Task.Run(() =>
            {
            });
        }

        /// <summary>
        /// Completes without changing any state.
        /// </summary>
        public Task CalendarLoadedAsync()
        {
            return Task.Run(() =>
            {
            });
        }

        /// <summary>
        /// Publishes a copy of the full note behind the selected row. The row's Id is looked up in
        /// CommonUtil.NoteList, because the list entries do not carry Content.
        /// </summary>
        public Task SelectNoteAsync()
        {
            return Task.Run(() =>
            {
                int index = noteIndex.Value;
                // The list is copied on the UI thread, where it is changed, so the check and the
                // lookup below see the same entries.
                List<CalendarNoteData> list = Application.Current.Dispatcher.Invoke(() => noteList.ToList());
                // With no selection or a stale index, selectNote keeps its previous value.
                if (index == UnsetIndex || index >= list.Count)
                {
                    return;
                }

                NoteData note = CommonUtil.NoteList.FirstOrDefault(x => x.Id == list[index].Id);
                if (note == null)
                {
                    return;
                }

                // A new object is built, so edits made through SelectNote do not change the entry
                // held in CommonUtil.NoteList.
                selectNote.Value = new NoteData()
                {
                    Priority = note.Priority,
                    DateTime = note.DateTime,
                    Group = note.Group,
                    Title = note.Title,
                    Content = note.Content,
                    Id = note.Id
                };
            });
        }

        /// <summary>
        /// Applies a batch of added, written or removed notes. A null batch returns before
        /// NoteDayList is touched, so the day marks stay as they were.
        /// </summary>
        public Task NotifyNoteAsync(NotifyData data)
        {
            return Task.Run(() =>
            {
                if (data == null)
                {
                    return;
                }

                if (data.Notes == null)
                {
                    return;
                }

                // A reference to the shared list, not a copy; the Write case checks ids against
                // it.
                List<NoteData> allList = CommonUtil.NoteList;
                CalendarUtil.NoteDayList.Clear();
                foreach(NoteData note in allList)
                {
                    CalendarUtil.NoteDayList.Add(note.DateTime.Date);
                }
                List<NoteData> list = data.Notes;

                // noteList is bound to the view, so it is only changed on the UI thread.
                Application.Current.Dispatcher.Invoke(() =>
                {
                    switch (data.Type)
                    {
                        // An added note is listed only when its date matches a selected date. It
                        // is appended at the end, not sorted in among notes already shown for that
                        // date.
                        case UpdateType.Add:
                            foreach (NoteData note in list)
                            {
                                var date = note.DateTime;
                                var dates = selectDates;
                                if (dates != null)
                                {
                                    bool found = dates.Any(x => (x.Date == date.Date));
                                    if (found)
                                    {
                                        noteList.Add(new CalendarNoteData()
                                        {
                                            DayTime = date,
                                            Priority = note.Priority,
                                            Group = note.Group,
                                            Title = note.Title,
                                            Id = note.Id
                                        });
                                    }
                                }
                            }
                            break;
                        case UpdateType.Write:
                            foreach (var note in list)
                            {
                                // A written note not found in the full list is skipped. Later notes
                                // in the batch are still updated.
                                if (allList.FindIndex(x => x.Id == note.Id) == -1)
                                {
                                    continue;
                                }

                                // The matching entry is changed in place. A note whose date moves
                                // to a day that is not selected stays in the list, showing its new
                                // DayTime.
                                var findIndex = noteList.ToList().FindIndex(x => x.Id == note.Id);
                                if (findIndex != -1)
                                {
                                    noteList[findIndex].DayTime = note.DateTime;
                                    noteList[findIndex].Priority = note.Priority;
                                    noteList[findIndex].Group = note.Group;
                                    noteList[findIndex].Title = note.Title;
                                    noteList[findIndex].Id = note.Id;
                                }
                            }
                            break;
                        case UpdateType.Remove:
                            foreach (var note in list)
                            {
                                // Only the first entry with that Id is removed, so a note listed
                                // twice because a date was selected twice leaves one copy behind.
                                var findNote = noteList.FirstOrDefault(x => x.Id == note.Id);
                                if (findNote != null)
                                {
                                    noteList.Remove(findNote);
                                }
                            }
                            break;
                        default:
                            break;
                    }
                });

                // Dispatcher.Invoke above blocks until the list update finishes, so this refresh
                // runs after noteList is final.
                UpdateDisplayDate();
            });
        }

        /// <summary>
        /// Built by the public constructor when the type is first used, so the saved settings are
        /// read at that point.
        /// </summary>
        private static readonly CalendarModel singleInstance = new CalendarModel();

        /// <summary>
        /// Stores the string as given; nothing here checks it or writes it back to the settings.
        /// </summary>
        public Task SetFirstDayOfWeekAsync(string day)
        {
            return Task.Run(() =>
            {
                firstDayOfWeek.Value = day;
            });
        }

        public Task DefaultFontSizeAsync()
        {
            return Task.Run(() =>
            {
                fontSize.Value = Properties.Settings.Default.FontSize;
            });
        }

        public Task IncreaseFontSizeAsync()
        {
            return Task.Run(() =>
            {
                // The increase stops once the size reaches 100. A size of 99.5 would still grow to
                // 100.5 and then stay there.
                if (fontSize.Value < 100.0)
                {
                    fontSize.Value += 1.0;
                }
            });
        }

        public Task DecreaseFontSizeAsync()
        {
            return Task.Run(() =>
            {
                // The size never drops by a step that starts at or below 1. A size of 1.5 would go
                // to 0.5 and then stay there.
                if (fontSize.Value > 1.0)
                {
                    fontSize.Value -= 1.0;
                }
            });
        }

        /// <summary>
        /// Moves the display date forward one month and then back, so listeners see two changes
        /// even though the value ends where it began. The first write runs on the calling thread
        /// and the second on the UI thread. From the 31st, AddMonths may land on the 30th, but the
        /// restore uses the saved orgDate.
        /// </summary>
        private void UpdateDisplayDate()
        {
            System.DateTime orgDate = displayDate.Value;
            displayDate.Value = orgDate.AddMonths(IntOne);
            Application.Current.Dispatcher.Invoke(() =>
            {
                displayDate.Value = orgDate;
            });
        }
    }
}

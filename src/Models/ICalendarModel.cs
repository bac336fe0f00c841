/*
 * Declares the contract for the calendar window's model. It exposes reactive state for the topmost
 * flag, the calendar note list and the selected note, the displayed date range, the selected date,
 * the first day of the week, the group column width and the font size. Alongside that state it
 * declares the operations a caller can invoke: selecting dates, reacting to loads and display-date
 * changes, and adjusting the font size. Changes to the notes come in through NotifyNoteAsync as a
 * NotifyData, and the view binds to the ReactiveProperty members to follow the results.
 */
using MyNote.Data;
using Reactive.Bindings;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace MyNote.Models;
internal interface ICalendarModel
{
    ReactiveProperty<bool> Topmost { get; set; }

    /// <summary>
    /// Items are CalendarNoteData, while SelectNote holds a NoteData.
    /// </summary>
    ReadOnlyReactiveCollection<CalendarNoteData> NoteList { get; }
    ReactiveProperty<int> NoteIndex { get; set; }
    ReactiveProperty<NoteData> SelectNote { get; }

    ReactiveProperty<DateTime> DisplayDateStart { get; }
    ReactiveProperty<DateTime> DisplayDateEnd { get; }
    ReactiveProperty<DateTime> SelectedDate { get; }
    ReactiveProperty<DateTime> DisplayDate { get; }
    /// <summary>
    /// Held as a string; SetFirstDayOfWeekAsync takes the same string form.
    /// </summary>
    ReactiveProperty<string> FirstDayOfWeek { get; }
    ReactiveProperty<double> ListGroupWidth { get; }
    ReactiveProperty<double> FontSize { get; }

    /// <summary>
    /// Takes every date selected at once as a list rather than a single day.
    /// </summary>
    Task SelectDatesAsync(List<DateTime> dates);

    void NotifyLoadNoteListAsync();
    Task SelectNoteAsync();
    Task NotifyNoteAsync(NotifyData Note);
    Task DisplayDateChangedAsync();

    Task CalendarLoadedAsync();
    Task SetFirstDayOfWeekAsync(string day);

    Task DefaultFontSizeAsync();
    Task IncreaseFontSizeAsync();
    Task DecreaseFontSizeAsync();
}

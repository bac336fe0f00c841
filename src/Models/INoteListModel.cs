/*
 * Declares the contract for the note-list window's model. It exposes the list of notes together
 * with its selection, search, cut-and-paste and move state, each as a reactive property that a
 * view can bind to. Edits go out through UpdateNote as a NotifyData and come in through
 * NotifyNoteAsync, the same exchange that the main and calendar models declare. Moves and inserts
 * are governed by the IsEnabledMove, IsInsertBefore and IsInsertAfter flags. Search works by
 * pairing a column, chosen with SearchColumnIndex from the SearchItems dictionary, with a keyword.
 */
using MyNote.Data;
using Reactive.Bindings;
using System.Collections.Generic;
using System.Threading.Tasks;
using static MyNote.Data.NoteData;

namespace MyNote.Models;
internal interface INoteListModel
{
    ReactiveProperty<bool> Topmost { get; set; }
    ReactiveProperty<bool> IsVisible { get; set; }
    ReactiveProperty<string> Title { get; }
    ReadOnlyReactiveCollection<NoteData> NoteList { get; }
    ReactiveProperty<bool> IsEnabledMove { get; set; }
    ReactiveProperty<bool> IsInsertBefore { get; set; }
    ReactiveProperty<bool> IsInsertAfter { get; set; }

    ReactiveProperty<NotifyData> UpdateNote { get; }
    /// <summary>
    /// Keyed by the SearchItem enum, with a string value for each column that can be searched.
    /// </summary>
    ReactiveProperty<Dictionary<SearchItem, string>> SearchItems { get; }
    ReactiveProperty<int> SearchColumnIndex { get; set; }
    ReactiveProperty<string> SearchKeyword { get; }
    ReactiveProperty<bool> IsEnabledCancel { get; }

    ReactiveProperty<bool> IsEnabledCut { get; }
    ReactiveProperty<bool> IsEnabledPaste { get; }

    ReactiveProperty<int> NoteIndex { get; set; }
    ReactiveProperty<NoteData> SelectNote { get; }
    ReactiveProperty<string> NoteDateTime { get; }
    ReactiveProperty<double> ListGroupWidth { get; }
    ReactiveProperty<double> ListTitleWidth { get; }
    ReactiveProperty<double> FontSize { get; }

    Task SearchNoteAsync();
    Task CancelNoteAsync();
    Task MoveNoteUpAsync();
    Task MoveNoteDownAsync();
    /// <summary>
    /// Removing and cutting act on a caller-supplied collection of notes rather than only on the
    /// single selected note.
    /// </summary>
    Task RemoveNoteAsync(ReactiveCollection<NoteData> items);
    Task CutNoteAsync(ReactiveCollection<NoteData> items);
    Task PasteNoteAsync();
    /// <summary>
    /// Takes the target position as an int named nxt.
    /// </summary>
    Task MoveNoteAsync(int nxt);
    Task SelectNoteAsync();
    Task SelectedNoteChangedAsync();

    Task NotifyNoteAsync(NotifyData Note);

    void SetNoteIndexAsync(int index);
    void NotifyLoadNoteListAsync();
    void UpdateNoteDateTimeAsync(string date);
    void SortingAsync();

    Task DefaultFontSizeAsync();
    Task IncreaseFontSizeAsync();
    Task DecreaseFontSizeAsync();
}

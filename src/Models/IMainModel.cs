/*
 * Declares the contract for the main editor window's model. For the note being edited it exposes
 * reactive state for the group, title, content and priority, the bracket list used to wrap text,
 * and the font size. It also covers window visibility and topmost flags for the list and calendar
 * windows, the current file path and the file history. Its operations cover file handling, adding,
 * writing and removing notes, undo and redo, and moving to the previous or next note. Changes to
 * the notes are published through UpdateNote and received through NotifyNoteAsync, both as
 * NotifyData, which is how this model and the list and calendar models can exchange updates.
 */
using MyNote.Data;
using Reactive.Bindings;
using System.Threading.Tasks;
using static MyNote.Data.NoteData;

namespace MyNote.Models;
internal interface IMainModel
{
    ReactiveProperty<string> MainTitle { get; }
    ReactiveProperty<bool> Topmost { get; set; }
    ReactiveProperty<bool> NoteListTopmost { get; set; }
    ReactiveProperty<bool> CalendarTopmost { get; set; }
    ReactiveProperty<int> NotePriority { get; }

    /// <summary>
    /// The group selector offers both a chosen value and free text, so a group name can be typed as
    /// well as picked.
    /// </summary>
    ReadOnlyReactiveCollection<string> NoteGroupList { get; }
    ReactiveProperty<string> NoteGroupValue { get; }
    ReactiveProperty<string> NoteGroupText { get; }
    ReactiveProperty<string> NoteTitle { get; }
    ReactiveProperty<string> NoteContent { get; }
    ReactiveProperty<double> FontSize { get; }

    ReadOnlyReactiveCollection<string> BracketsList { get; }
    ReactiveProperty<int> BracketsIndex { get; }
    ReactiveProperty<string> BracketsValue { get; }
    ReactiveProperty<string> BracketsText { get; }

    /// <summary>
    /// Carries the latest NotifyData, whose UpdateType tells subscribers whether notes were added,
    /// written, removed, inserted or moved.
    /// </summary>
    ReactiveProperty<NotifyData> UpdateNote { get; }

    ReactiveProperty<int> NoteIndex { get; }
    ReactiveProperty<string> NoteFilePath { get; }
    ReactiveProperty<bool> IsListVisible { get; set; }
    ReactiveProperty<bool> IsCalendarVisible { get; set; }
    /// <summary>
    /// Entries are HistData, and OpenHistFileAsync takes a position in this list.
    /// </summary>
    ReadOnlyReactiveCollection<HistData> HistFileList { get; }
    ReactiveProperty<int> LoadNoteListCount { get; }

    ReactiveProperty<string> NoteDateTime { get; }
    ReactiveProperty<bool> IsHistVisible { get; }
    ReactiveProperty<bool> IsHistEmptyVisible { get; }

    Task LoadParameterAsync();
    Task SaveParameterAsync();
    Task ShowNoteListAsync();
    Task GroupSelectionChangedAsync();
    Task AddBracketsAsync();
    Task DelBracketsAsync();
    Task NewFileAsync();
    Task OpenHistFileAsync(int index);
    Task ClearFileHistAsync();
    /// <summary>
    /// Unlike most members here, the two file operations are synchronous and take an explicit path.
    /// </summary>
    void SaveFile(string filePath);
    void OpenNoteFile(string filePath);
    /// <summary>
    /// The caller passes the list to step through, so moving to the previous or next note depends
    /// on that list's order.
    /// </summary>
    Task MoveToPrevAsync(ReadOnlyReactiveCollection<NoteData> listNotes);
    Task MoveToNextAsync(ReadOnlyReactiveCollection<NoteData> listNotes);
    Task ShowCalendarAsync();
    Task AddNoteAsync();
    Task WriteNoteAsync();
    Task ClearInputAsync();
    Task RemoveNoteAsync();
    Task UndoNoteAsync();
    Task RedoNoteAsync();
    /// <summary>
    /// Takes a text range as a start offset and a length, so the brackets can be placed around a
    /// selection.
    /// </summary>
    Task InsertBracketsAsync(int start, int length);
    Task SearchWebAsync(string text);

    Task DefaultFontSizeAsync();
    Task IncreaseFontSizeAsync();
    Task DecreaseFontSizeAsync();

    void SelectNoteAsync(NoteData note, ReadOnlyReactiveCollection<NoteData> listNotes);

    Task ClickWindowAsync();

    Task NotifyNoteAsync(NotifyData Note);
    void SaveSettingsBrackets();
    /// <summary>
    /// true prints the notes; false does nothing.
    /// </summary>
    Task ApplyPrintDialogAsync(bool isPrint);
}

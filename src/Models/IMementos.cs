/*
 * Undo and redo stacks of note changes, with observable flags telling bound controls whether
 * either stack holds anything to pop.
 */
using MyNote.Data;
using static MyNote.Data.Common;
using Reactive.Bindings;

namespace MyNote.Models;
internal interface IMementos {
    ReactiveProperty<bool> HasUndoItem { get; }
    ReactiveProperty<bool> HasRedoItem { get; }
    void PushUndo(UpdateType type, NoteData note, int index);
    void PushRedo(UpdateType type, NoteData note, int index);
    void ClearUndo();
    void ClearRedo();
    UpdateData PopUndo();
    UpdateData PopRedo();
}

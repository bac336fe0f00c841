/*
 * Keeps undo and redo histories as last-in, first-out lists of note changes, shared through one
 * static instance. Each push and pop copies the note's fields into a new object, so later edits to
 * the caller's note object do not alter the stored entry. Every push, pop and clear updates a
 * private slim flag, and the public HasUndoItem and HasRedoItem properties mirror it for binding.
 */
using MyNote.Data;
using static MyNote.Data.Common;
using Reactive.Bindings;
using Reactive.Bindings.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;

namespace MyNote.Models;

internal class Mementos : ModelBase, IMementos {
    private static readonly Mementos singleInstance = new Mementos();

    public static Mementos GetInstance() {
        return singleInstance;
    }
    private List<UpdateData> undoList = new();
    private List<UpdateData> redoList = new();

    public Mementos() {
        // The field initializers for hasUndoItem and hasRedoItem run before this body even though
        // they appear below, so the sources already exist; both mirrors are registered in the base
        // class's Disposables.
        HasUndoItem = hasUndoItem.ToReactivePropertyAsSynchronized(x => x.Value).AddTo(Disposables);
        HasRedoItem = hasRedoItem.ToReactivePropertyAsSynchronized(x => x.Value).AddTo(Disposables);
    }
    private ReactivePropertySlim<bool> hasUndoItem = new ReactivePropertySlim<bool>(false);
    private ReactivePropertySlim<bool> hasRedoItem = new ReactivePropertySlim<bool>(false);
    public ReactiveProperty<bool> HasUndoItem { get; }
    public ReactiveProperty<bool> HasRedoItem { get; }
    /// <summary>
    /// The note must be non-null, because CloneNote reads its fields directly.
    /// </summary>
    public void PushUndo(UpdateType type, NoteData note, int index) {
        var updateNote = new UpdateData(type, CloneNote(note), index);
        undoList.Add(updateNote);
        hasUndoItem.Value = true;
    }

    public void PushRedo(UpdateType type, NoteData note, int index) {
        var updateNote = new UpdateData(type, CloneNote(note), index);
        redoList.Add(updateNote);
        hasRedoItem.Value = true;
    }
    public void ClearUndo() {
        while (undoList.Count > 0) {
            undoList.RemoveAt(0);
        }
        hasUndoItem.Value = false;
    }
    public void ClearRedo(){
        while (redoList.Count > 0) {
            redoList.RemoveAt(0);
        }
        hasRedoItem.Value = false;
    }
    /// <summary>
    /// Takes the newest entry: after pushing A then B, PopUndo returns a copy of B and HasUndoItem
    /// stays true; the next call returns A and sets it false. Returns null when the list is empty.
    /// </summary>
    public UpdateData PopUndo() {
        if (undoList.Count > 0) {
            int idx = undoList.Count - 1;
            var memNote = CloneMemNote(undoList[idx]);
            undoList.RemoveAt( idx);
            hasUndoItem.Value = undoList.Count > 0;
            return memNote;
        }
        return null;
    }
    public UpdateData PopRedo() {
        if (redoList.Count > 0) {
            int idx = redoList.Count - 1;
            var memNote = CloneMemNote(redoList[idx]);
            redoList.RemoveAt(idx);
            hasRedoItem.Value = redoList.Count > 0;
            return memNote;
        }
        return null;
    }
    private UpdateData CloneMemNote(UpdateData mem) {
        if (mem.Note == null) {
            return null;
        }
        return new UpdateData(mem.Type, CloneNote(mem.Note), mem.Index);
    }
    private NoteData CloneNote(NoteData note) {
        var clone = new NoteData {
            Id = note.Id,
            DateTime = note.DateTime,
            Content = note.Content,
            Group = note.Group,
            Priority = note.Priority,
            Title = note.Title
        };
        return clone;
    }
}

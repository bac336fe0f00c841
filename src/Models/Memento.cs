using MyNote.Data;
using Reactive.Bindings;
using Reactive.Bindings.Extensions;

namespace MyNote.Models;

/// <summary>
/// Undo and redo stacks of change notices. The notes are copied on push and on pop, so later edits
/// to a note never change its history.
/// </summary>
internal class Memento : ModelBase, IMemento {
    private static readonly Memento singleInstance = new Memento();

    public static Memento GetInstance() {
        return singleInstance;
    }
    private List<NotifyData> undoList = new();
    private List<NotifyData> redoList = new();
    // 検索・ソート表示中はUndo/Redoを無効にする
    private bool isCancel = false;

    public Memento() {
        IsEnabledUndo = isEnabledUndo.ToReactivePropertyAsSynchronized(x => x.Value).AddTo(Disposables);
        IsEnabledRedo = isEnabledRedo.ToReactivePropertyAsSynchronized(x => x.Value).AddTo(Disposables);
    }
    private ReactivePropertySlim<bool> isEnabledUndo = new ReactivePropertySlim<bool>(false);
    private ReactivePropertySlim<bool> isEnabledRedo = new ReactivePropertySlim<bool>(false);
    public ReactiveProperty<bool> IsEnabledUndo { get; }
    public ReactiveProperty<bool> IsEnabledRedo { get; }

    public void PushUndo(NotifyData data) {
        undoList.Add(CloneData(data));
        UpdateEnabled();
    }
    public void PushRedo(NotifyData data) {
        redoList.Add(CloneData(data));
        UpdateEnabled();
    }
    public void ClearUndo() {
        undoList.Clear();
        UpdateEnabled();
    }
    public void ClearRedo() {
        redoList.Clear();
        UpdateEnabled();
    }
    /// <summary>
    /// Pops the newest entry, or returns null when empty.
    /// </summary>
    public NotifyData PopUndo() {
        return Pop(undoList);
    }
    public NotifyData PopRedo() {
        return Pop(redoList);
    }
    public bool IsUndoList() {
        return undoList.Count > 0;
    }
    public bool IsRedoList() {
        return redoList.Count > 0;
    }

    /// <summary>
    /// isCancel is true while the note list shows a search or a sort: both buttons are off then,
    /// and afterwards they follow the stacks again.
    /// </summary>
    public Task EnableUndoRedoAsync(bool isCancel) {
        return Task.Run(() => {
            this.isCancel = isCancel;
            UpdateEnabled();
        });
    }

    private NotifyData Pop(List<NotifyData> list) {
        if (list.Count == 0) {
            return null;
        }
        int idx = list.Count - 1;
        var data = CloneData(list[idx]);
        list.RemoveAt(idx);
        UpdateEnabled();
        return data;
    }
    private void UpdateEnabled() {
        isEnabledUndo.Value = !isCancel && undoList.Count > 0;
        isEnabledRedo.Value = !isCancel && redoList.Count > 0;
    }
    /// <summary>
    /// Field copy of each note; No is left out, as the list renumbers its rows.
    /// </summary>
    private NotifyData CloneData(NotifyData data) {
        var notes = data.Notes.Select(note => new NoteData {
            Id = note.Id,
            DateTime = note.DateTime,
            Content = note.Content,
            Group = note.Group,
            Priority = note.Priority,
            Title = note.Title
        }).ToList();
        return new NotifyData(data.Type, notes);
    }
}

/*
 * Declares separate undo and redo stores of NotifyData with push, pop, clear and list checks, plus
 * two reactive enable flags and EnableUndoRedoAsync, which takes an isCancel flag.
 */
using MyNote.Data;
using Reactive.Bindings;
using System.Threading.Tasks;

namespace MyNote.Models;
internal interface IMemento
{
    ReactiveProperty<bool> IsEnabledUndo { get; }
    ReactiveProperty<bool> IsEnabledRedo { get; }

    void PushUndo(NotifyData data);
    void PushRedo(NotifyData data);
    void ClearUndo();
    void ClearRedo();
    NotifyData PopUndo();
    NotifyData PopRedo();
    bool IsUndoList();
    bool IsRedoList();

    Task EnableUndoRedoAsync(bool isCancel);
}

/*
 * Records one note change for undo and redo: its kind, a note snapshot, and index.
 */
using static MyNote.Data.Common;

namespace MyNote.Data;

internal class UpdateData {
    public UpdateData(UpdateType type, NoteData note, int index) {
        Type = type;
        Note = note;
        Index = index;
    }

    public UpdateType Type { get; set; }
    public NoteData Note { get; set; }
    public int Index { get; set; }
}

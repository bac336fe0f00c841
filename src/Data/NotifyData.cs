/*
 * Bundles one UpdateType with the list of NoteData it applies to, so a single object describes one
 * change to the notes.
 */
using System.Collections.Generic;
using static MyNote.Data.Common;

namespace MyNote.Data;
internal class NotifyData
{
    /// <summary>
    /// The list is stored as given rather than copied, so the caller and this object share it.
    /// </summary>
    public NotifyData(UpdateType type, List<NoteData> notes)
    {
        Type = type;
        Notes = notes;
    }

    public UpdateType Type { get; set; }
    public List<NoteData> Notes { get; set; }
}

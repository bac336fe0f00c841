/*
 * Defines the UpdateType kinds that NotifyData carries to tag a change to the note list.
 */
using static MyNote.Data.Common;

namespace MyNote.Data;
public class Common
{
    public enum UpdateType
    {
        Add,
        Write,
        Remove,
        Insert,
        Move
    }
}

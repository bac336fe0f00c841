/*
 * Holds a process-wide static list of notes that any code can read or replace.
 */
using MyNote.Data;
using MyNote.Properties;
using Reactive.Bindings;
using System.Collections.Generic;
using System.Web;
using static MyNote.Data.NoteData;

namespace MyNote.Utils
{
    public class CommonUtil
    {
        public static List<NoteData> NoteList = new List<NoteData>();
    }
}

/*
 * Pairs a file name with the list of notes handed to the print dialog.
 */
using System.Collections.Generic;

namespace MyNote.Data; 
internal class PrintSetting {
    public string FileName;
    public List<NoteData> NoteList;

    public PrintSetting(string fileName, List<NoteData> list) {
        FileName = fileName;
        NoteList = list;
    }
}

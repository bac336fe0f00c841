/*
 * Holds a note's priority, group, title and content. The string properties start empty, but the
 * constructor sets all four, so a null argument is stored as null.
 */
namespace MyNote.Data;
internal class SaveData
{
    public int Priority { get; set; }
    public string Group { get; set; } = string.Empty;
    public string Title { get; set; } = string.Empty;
    public string Content { get; set; } = string.Empty;
    public SaveData(int priority, string group, string title, string content)
    {
        Priority = priority;
        Group = group;
        Title = title;
        Content = content;
    }
}

/*
 * Tests the main, note list and memento singletons wired together once, in the static constructor.
 * Each test waits on Until for changes to reach the other model, because the models hand changes
 * on through tasks nobody awaits. CommonUtil.NoteList is the shared store that several tests
 * compare against the list model's own NoteList. The tests cover adding, writing and removing
 * notes with undo and redo, moving, cutting and pasting, searching, saving and opening files,
 * brackets, and the loaded holidays.
 */
using System.Diagnostics;
using MyNote.Data;
using MyNote.Models;
using MyNote.Utils;
using Reactive.Bindings;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace MyNote.Tests;

/// <summary>
/// The main, note list and memento models joined as MainWindowViewModel joins them (the calendar
/// model needs the Dispatcher and stays out). Each test starts from an empty note list.
/// </summary>
public class ModelTests
{
    /// <summary>
    /// These are process-wide singletons, so state survives from test to test, and the tests cannot
    /// run in parallel.
    /// </summary>
    static readonly MainModel main = MainModel.GetInstance();
    static readonly NoteListModel list = NoteListModel.GetInstance();
    static readonly Memento memento = Memento.GetInstance();

    /// <summary>
    /// xUnit makes a new instance for every test, so the subscriptions live in the static
    /// constructor. This way they are added only once rather than once per test.
    /// </summary>
    static ModelTests()
    {
        main.UpdateNote.Subscribe(x => list.NotifyNoteAsync(x));
        list.UpdateNote.Subscribe(x => main.NotifyNoteAsync(x));
        main.NoteIndex.Subscribe(x => list.SetNoteIndexAsync(x));
        main.LoadNoteListCount.Subscribe(x => list.NotifyLoadNoteListAsync());
        list.SelectNote.Subscribe(x => main.SelectNoteAsync(x, list.NoteList));
        main.NoteDateTime.Subscribe(x => list.UpdateNoteDateTimeAsync(x));
        list.IsEnabledCancel.Subscribe(x => memento.EnableUndoRedoAsync(x));
    }

    public ModelTests()
    {
        // Ends any search an earlier test left on the list, then starts a new empty file. Waiting
        // for undo to be off as well means every test begins with no history.
        list.CancelNoteAsync().Wait();
        main.NewFileAsync().Wait();
        // The list reloads in a task nobody awaits: give it time to start before waiting on it.
        Thread.Sleep(100);
        Until(() => list.NoteList.Count == 0 && !memento.IsEnabledUndo.Value);
    }

    // The models hand changes on through tasks nobody awaits, so the tests wait for the result.
    static void Until(Func<bool> condition)
    {
        var watch = Stopwatch.StartNew();
        while (true)
        {
            // The lists are changed on pool threads; a read caught mid-change is tried again.
            try { if (condition()) return; }
            catch (InvalidOperationException) { }
            // Five seconds without the condition fails the test instead of hanging it.
            Assert.True(watch.ElapsedMilliseconds < 5000, "timed out");
            Thread.Sleep(10);
        }
    }

    /// <summary>
    /// Joins titles with commas, for example "A,B". An empty sequence gives "".
    /// </summary>
    static string Titles(IEnumerable<NoteData> notes) => string.Join(",", notes.Select(x => x.Title));

    /// <summary>
    /// A note titled X gets group "group X" and content "content X". Each add waits until the list
    /// model holds as many notes as the shared store.
    /// </summary>
    static async Task Add(params string[] titles)
    {
        foreach (var title in titles)
        {
            main.NoteGroupText.Value = "group " + title;
            main.NoteTitle.Value = title;
            main.NoteContent.Value = "content " + title;
            await main.AddNoteAsync();
            Until(() => list.NoteList.Count == CommonUtil.NoteList.Count);
        }
    }

    [Fact]
    public async Task AddWriteRemoveThenUndoAndRedoEach()
    {
        await Add("A");
        Assert.Equal("group A", Assert.Single(main.NoteGroupList));
        main.NoteTitle.Value = "B";
        await main.WriteNoteAsync();
        Until(() => Titles(list.NoteList) == "B");
        await main.RemoveNoteAsync();
        Until(() => list.NoteList.Count == 0);
        Assert.Equal(string.Empty, main.NoteTitle.Value);
        Assert.Empty(main.NoteGroupList);

        // The history is add A, write B, remove. Undo therefore yields "B" (remove undone), then
        // "A" (write undone), then "" (add undone).
        var steps = new[] { "B", "A", "" };
        foreach (var titles in steps)
        {
            await main.UndoNoteAsync();
            Until(() => Titles(list.NoteList) == titles);
            Assert.Equal(titles, Titles(CommonUtil.NoteList));
        }
        Assert.False(memento.IsEnabledUndo.Value);
        // Redo replays in the opposite order: Reverse gives "", "A", "B", and Skip(1) plus
        // Append("") makes "A", "B", "". That matches redoing the add, the write and the remove.
        foreach (var titles in steps.Reverse().Skip(1).Append(""))
        {
            await main.RedoNoteAsync();
            Until(() => Titles(list.NoteList) == titles);
        }
        Assert.False(memento.IsEnabledRedo.Value);
        Assert.True(memento.IsEnabledUndo.Value);
    }

    [Fact]
    public async Task UndoOfARemoveInTheNoteList()
    {
        await Add("A", "B");
        // Note A is removed through the list model. After the undo it comes back after B, not at
        // its old first place.
        await list.RemoveNoteAsync(new ReactiveCollection<NoteData> { list.NoteList[0] });
        Assert.Equal("B", Titles(CommonUtil.NoteList));
        await main.UndoNoteAsync();
        Until(() => list.NoteList.Count == 2);
        Assert.Equal("B,A", Titles(CommonUtil.NoteList));
        Assert.Equal("B,A", Titles(list.NoteList));
    }

    [Fact]
    public async Task SaveOpenAndRecentFiles()
    {
        var first = Path.Combine(Path.GetTempPath(), "mynote-first.csv");
        var second = Path.Combine(Path.GetTempPath(), "mynote-second.csv");
        await Add("A");
        // Content with a comma, quotes and a line break checks that the save and open round trip
        // keeps them intact.
        main.NoteContent.Value = "one, \"two\"\nthree";
        await main.WriteNoteAsync();
        main.SaveFile(first);
        // Saving clears the undo history.
        Assert.False(memento.IsEnabledUndo.Value);
        main.SaveFile(second);
        await main.NewFileAsync();
        Until(() => list.NoteList.Count == 0);
        Assert.Empty(CommonUtil.NoteList);
        Assert.Equal("MyNote", main.MainTitle.Value);

        main.OpenNoteFile(first);
        Until(() => list.NoteList.Count == 1);
        var note = Assert.Single(CommonUtil.NoteList);
        Assert.Equal(("group A", "A", "one, \"two\"\nthree"), (note.Group, note.Title, note.Content));
        Assert.Equal("MyNote - mynote-first.csv", main.MainTitle.Value);
        // The opened file goes to the front of the history, ahead of the other saved file. Single
        // checks that saving and then opening the same path did not list it twice.
        Assert.Equal(new[] { first, second }, main.HistFileList.Take(2).Select(x => x.FilePath));
        Assert.Single(main.HistFileList, x => x.FilePath == first);
        Assert.True(main.IsHistVisible.Value);

        await main.ClearFileHistAsync();
        Assert.Empty(main.HistFileList);
        Assert.True(main.IsHistEmptyVisible.Value);
    }

    [Fact]
    public async Task BracketsAddInsertAndDelete()
    {
        main.BracketsText.Value = "<>";
        await main.AddBracketsAsync();
        Assert.Contains("<>", main.BracketsList);
        main.BracketsValue.Value = "<<>>";
        main.NoteContent.Value = "abcdef";
        // Starting at index 2, two characters are wrapped: "abcdef" becomes "ab<<cd>>ef". That
        // splits "<<>>" into its front and back halves.
        await main.InsertBracketsAsync(2, 2);
        Assert.Equal("ab<<cd>>ef", main.NoteContent.Value);
        // Deleting works on BracketsIndex, so the index is pointed at the entry added above.
        main.BracketsIndex.Value = main.BracketsList.IndexOf("<>");
        await main.DelBracketsAsync();
        Assert.DoesNotContain("<>", main.BracketsList);
    }

    [Fact]
    public async Task PreviousAndNextStopAtTheEnds()
    {
        await Add("A", "B");
        // Starting on the first note, previous stays on A, next moves to B at index 1, and a
        // further next stays on B. The list index then follows through the subscription.
        main.SelectNoteAsync(list.NoteList[0], list.NoteList);
        await main.MoveToPrevAsync(list.NoteList);
        Assert.Equal("A", main.NoteTitle.Value);
        await main.MoveToNextAsync(list.NoteList);
        Assert.Equal(("B", 1), (main.NoteTitle.Value, main.NoteIndex.Value));
        await main.MoveToNextAsync(list.NoteList);
        Assert.Equal("B", main.NoteTitle.Value);
        Until(() => list.NoteIndex.Value == 1);
    }

    [Fact]
    public async Task GroupPickFillsTheGroupText()
    {
        main.NoteGroupValue.Value = "picked";
        await main.GroupSelectionChangedAsync();
        Assert.Equal("picked", main.NoteGroupText.Value);
    }

    [Fact]
    public async Task SearchByColumnAndAllThenCancelWithUndoOffMeanwhile()
    {
        await Add("A", "B");
        list.SearchKeyword.Value = "B";
        list.SearchColumnIndex.Value = 4;
        await list.SearchNoteAsync();
        Assert.Equal("B", Titles(list.NoteList));
        // Undo is off while a search result is shown.
        Until(() => !memento.IsEnabledUndo.Value);
        list.SearchKeyword.Value = "content A";
        list.SearchColumnIndex.Value = 0;
        // A result of "A" shows that this second search ran over every note, not over the earlier
        // result, which held only B.
        await list.SearchNoteAsync();
        Assert.Equal("A", Titles(list.NoteList));
        // Cancelling restores the full list in its order and turns undo back on.
        await list.CancelNoteAsync();
        Assert.Equal("A,B", Titles(list.NoteList));
        Until(() => memento.IsEnabledUndo.Value);
    }

    [Fact]
    public async Task MoveUpAndDownStopAtTheEnds()
    {
        await Add("A", "B");
        // SetNoteIndexAsync is not awaited here, so the test waits for the index before moving.
        list.SetNoteIndexAsync(0);
        Until(() => list.NoteIndex.Value == 0);
        await list.MoveNoteUpAsync();
        Assert.Equal("A,B", Titles(list.NoteList));
        await list.MoveNoteDownAsync();
        Assert.Equal("B,A", Titles(list.NoteList));
        Assert.Equal("B,A", Titles(CommonUtil.NoteList));
        // After moving A down it sits last, so a further move down changes nothing.
        await list.MoveNoteDownAsync();
        Assert.Equal("B,A", Titles(list.NoteList));
    }

    [Theory]
    [InlineData(false, 1)]
    [InlineData(true, 0)]
    public async Task CutAndPasteKeepTheOrder(bool after, int target)
    {
        await Add("A", "B", "C", "D");
        await list.CutNoteAsync(new ReactiveCollection<NoteData> { list.NoteList[1], list.NoteList[2] });
        Assert.Equal("A,D", Titles(list.NoteList));
        // Cutting B and C also drops their groups, leaving two.
        Until(() => main.NoteGroupList.Count == 2);
        list.IsInsertAfter.Value = after;
        // With after false the notes go before index 1 (D). With after true they go after index 0
        // (A). Either way the original order comes back.
        list.SetNoteIndexAsync(target);
        Until(() => list.NoteIndex.Value == target);
        await list.PasteNoteAsync();
        Assert.Equal("A,B,C,D", Titles(list.NoteList));
        Assert.Equal("A,B,C,D", Titles(CommonUtil.NoteList));
    }

    [Fact]
    public void HolidaysLoaded()
    {
        var holiday = Assert.Single(CalendarUtil.Holidays, x => x.Day == new DateTime(2026, 1, 1));
        Assert.Equal("元日", holiday.Summary);
        // Exactly one entry matches the tested day with that summary, and no day appears twice in
        // the list.
        Assert.Equal(CalendarUtil.Holidays.Count, CalendarUtil.Holidays.Select(x => x.Day).Distinct().Count());
    }
}

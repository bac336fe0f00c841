/*
 * Drives Form1 through its own toolbar, reading the non-public ToolBar1 and InkEdit1 properties by
 * reflection and calling the toolbar's protected OnButtonClick. This gives each simulated click
 * the same path to Form1's handler that a real click takes. Buttons 0–3 set the pen colour, 5–7
 * copy, cut and paste the whole note through the system clipboard, and 9 and 10 write the note to
 * the console. Tests run one at a time because the clipboard and Console.Out are shared by the
 * whole process.
 */
using System;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using MyNote;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class Form1Tests
{
    /// <summary>
    /// Instance members that are not public, which covers both the form's properties and ToolBar's
    /// protected OnButtonClick.
    /// </summary>
    const BindingFlags Inside = BindingFlags.Instance | BindingFlags.NonPublic;

    static ToolBar Bar(Form1 form) => (ToolBar)typeof(Form1).GetProperty("ToolBar1", Inside).GetValue(form);
    static RichTextBox Note(Form1 form) => (RichTextBox)typeof(Form1).GetProperty("InkEdit1", Inside).GetValue(form);

    // Clicks through the toolbar itself: it flips a toggle button and raises ButtonClick to Form1's handler.
    static void Click(Form1 form, int index)
    {
        var button = Bar(form).Buttons[index];
        typeof(ToolBar).GetMethod("OnButtonClick", Inside)
            .Invoke(Bar(form), new object[] { new ToolBarButtonClickEventArgs(button) });
    }

    [Fact]
    public void PenPickPushesOnlyThatPen()
    {
        var colors = new[] { Color.Black, Color.Red, Color.Blue, Color.Green };
        using (var form = new Form1())
            foreach (var i in new[] { 0, 1, 1, 2, 3, 0 })
            {
                Click(form, i);
                Assert.Equal(colors[i], Note(form).ForeColor);
                // Exactly the clicked pen stays pushed. Clicking button 1 twice in a row checks
                // that a second click leaves it pushed rather than releasing it.
                for (int j = 0; j < 4; j++) Assert.Equal(j == i, Bar(form).Buttons[j].Pushed);
            }
    }

    [Fact]
    public void CopyCutPasteWholeNote()
    {
        using (var form = new Form1())
        {
            var note = Note(form);
            note.Text = "first\nsecond";
            // The clipboard is seeded with other text so that the following assertion proves the
            // copy replaced it.
            Clipboard.SetText("old");
            Click(form, 5);
            Assert.Equal("first\nsecond", Clipboard.GetText());
            Assert.Equal("first\nsecond", note.Text);
            note.Text = "other";
            Click(form, 6);
            Assert.Equal("", note.Text);
            Assert.Equal("other", Clipboard.GetText());
            note.Text = "[]";
            // An empty selection at offset 1 puts the caret between the brackets, so the paste
            // must land there. The trim ignores any trailing line break the box keeps.
            note.Select(1, 0);
            Click(form, 7);
            Assert.Equal("[other]", note.Text.TrimEnd('\n'));
        }
    }

    [Theory]
    [InlineData(9, "Mail")]
    [InlineData(10, "Task")]
    public void MailAndTaskTakeSubjectAndBody(int index, string kind)
    {
        // The real writer is saved so the finally block can restore it even when an assertion
        // fails.
        var output = Console.Out;
        try
        {
            using (var form = new Form1())
            {
                // Console output is captured only after the form exists, so only the two clicks
                // are compared.
                var stdout = new StringWriter();
                Console.SetOut(stdout);
                Note(form).Text = "first\nsecond";
                Click(form, index);
                Note(form).Text = "";
                Click(form, index);
                // Each click writes the kind, then the note's first line as subject and the whole
                // text as body. An empty note yields an empty subject and body.
                Assert.Equal(kind + "\nSubject: first\nBody: first\nsecond\n" + kind + "\nSubject: \nBody: \n", stdout.ToString());
            }
        }
        finally { Console.SetOut(output); }
    }
}

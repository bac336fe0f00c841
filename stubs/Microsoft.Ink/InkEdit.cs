// Stand-in for Microsoft.Ink.InkEdit from the Tablet PC SDK (Microsoft.Ink.dll), whose real control
// needs a pen device. This stand-in is a plain RichTextBox.
namespace Microsoft.Ink
{
    public class InkEdit : System.Windows.Forms.RichTextBox
    {
    }
}

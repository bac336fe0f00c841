// Stand-in for the Outlook interop assembly (Microsoft.Office.Interop.Outlook.dll). Outlook is a host
// program that is not here, so this stand-in only holds what Form1 calls: Display writes the item
// to standard output instead of opening an Outlook window.
using System;

namespace Microsoft.Office.Interop.Outlook
{
    public enum OlItemType
    {
        olMailItem = 0,
        olTaskItem = 3
    }

    public class ApplicationClass
    {
        public object CreateItem(OlItemType ItemType)
        {
            if (ItemType == OlItemType.olTaskItem)
                return new TaskItem();
            return new MailItemClass();
        }
    }

    public interface _MailItem
    {
        string Subject { get; set; }
        string Body { get; set; }
        void Display(object Modal);
    }

    public class MailItemClass : _MailItem
    {
        public string Subject { get; set; }
        public string Body { get; set; }
        public void Display(object Modal)
        {
            Console.WriteLine("Mail\nSubject: " + Subject + "\nBody: " + Body);
        }
    }

    public class TaskItem
    {
        public string Subject { get; set; }
        public string Body { get; set; }
        public void Display(object Modal)
        {
            Console.WriteLine("Task\nSubject: " + Subject + "\nBody: " + Body);
        }
    }
}

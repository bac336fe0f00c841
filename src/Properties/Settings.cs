//------------------------------------------------------------------------------
// ユーザー設定（ユーザースコープ、実行の間で保持される）
//------------------------------------------------------------------------------

namespace MyNote.Properties {

    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {

        /// <summary>
        /// Synchronized marks the new instance as synchronized and returns that same object, so the
        /// cast holds and every indexer read and write through Default is locked against other
        /// threads.
        /// </summary>
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));

        /// <summary>
        /// Every caller gets this one shared instance, so a value set anywhere is seen everywhere,
        /// and one Save writes all of them together.
        /// </summary>
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }

        /// <summary>
        /// User scope gives each user a value that can be written at run time; the attribute's
        /// string is the value read until one has been saved.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string SelectedTheme {
            get {
                // The indexer finds the setting by this exact key. If it differs from the property
                // name, the lookup throws SettingsPropertyNotFoundException.
                return ((string)(this["SelectedTheme"]));
            }
            set {
                // Assigning changes only the value in memory. It is written to the user's store
                // only when Save is called on the instance.
                this["SelectedTheme"] = value;
            }
        }

        /// <summary>
        /// The default string "14" is converted to the declared double, so a profile with no saved
        /// value reads 14.0.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("14")]
        public double FontSize {
            get {
                // The cast unboxes the stored object, which works only while the stored value's
                // type is double, the declared type of this setting.
                return ((double)(this["FontSize"]));
            }
            set {
                this["FontSize"] = value;
            }
        }

        /// <summary>
        /// The first day is kept as text, not as an enum, so the cast here is to string and the
        /// default reads back as "Sunday".
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Sunday")]
        public string FirstDayOfWeek {
            get {
                return ((string)(this["FirstDayOfWeek"]));
            }
            set {
                this["FirstDayOfWeek"] = value;
            }
        }

        /// <summary>
        /// An int index with a default of 0. Nothing in this class checks it against any list
        /// length, so callers must bound it themselves.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int SearchSiteIndex {
            get {
                return ((int)(this["SearchSiteIndex"]));
            }
            set {
                this["SearchSiteIndex"] = value;
            }
        }

        /// <summary>
        /// Same shape as SearchSiteIndex: an int with a default of 0 and no range check in this
        /// class.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int SearchColumnIndex {
            get {
                return ((int)(this["SearchColumnIndex"]));
            }
            set {
                this["SearchColumnIndex"] = value;
            }
        }

        /// <summary>
        /// The default "False" is parsed to the bool false.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool IsInsertAfter {
            get {
                return ((bool)(this["IsInsertAfter"]));
            }
            set {
                this["IsInsertAfter"] = value;
            }
        }

        /// <summary>
        /// Stored index with a default of 0; like the other indexes, it is stored as given, with no
        /// range check.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int ListSelectedIndex {
            get {
                return ((int)(this["ListSelectedIndex"]));
            }
            set {
                this["ListSelectedIndex"] = value;
            }
        }

        /// <summary>
        /// This width and the two after it each default to 200 when read as a double before any
        /// save.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("200")]
        public double CalendarListGroupWidth {
            get {
                return ((double)(this["CalendarListGroupWidth"]));
            }
            set {
                this["CalendarListGroupWidth"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("200")]
        public double NoteListGroupWidth {
            get {
                return ((double)(this["NoteListGroupWidth"]));
            }
            set {
                this["NoteListGroupWidth"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("200")]
        public double NoteListTitleWidth {
            get {
                return ((double)(this["NoteListTitleWidth"]));
            }
            set {
                this["NoteListTitleWidth"] = value;
            }
        }

        /// <summary>
        /// The main window's width, height, left and top all default to 0, and its maximized flag
        /// defaults to false; the note list and calendar windows repeat the same five settings.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public double MainWindowWidth {
            get {
                return ((double)(this["MainWindowWidth"]));
            }
            set {
                this["MainWindowWidth"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public double MainWindowHeight {
            get {
                return ((double)(this["MainWindowHeight"]));
            }
            set {
                this["MainWindowHeight"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public double MainWindowLeft {
            get {
                return ((double)(this["MainWindowLeft"]));
            }
            set {
                this["MainWindowLeft"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public double MainWindowTop {
            get {
                return ((double)(this["MainWindowTop"]));
            }
            set {
                this["MainWindowTop"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool MainWindowMaximized {
            get {
                return ((bool)(this["MainWindowMaximized"]));
            }
            set {
                this["MainWindowMaximized"] = value;
            }
        }

        /// <summary>
        /// Same five-value layout as the main window, with the same defaults of 0 and false.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public double NoteListWindowWidth {
            get {
                return ((double)(this["NoteListWindowWidth"]));
            }
            set {
                this["NoteListWindowWidth"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public double NoteListWindowHeight {
            get {
                return ((double)(this["NoteListWindowHeight"]));
            }
            set {
                this["NoteListWindowHeight"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public double NoteListWindowLeft {
            get {
                return ((double)(this["NoteListWindowLeft"]));
            }
            set {
                this["NoteListWindowLeft"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public double NoteListWindowTop {
            get {
                return ((double)(this["NoteListWindowTop"]));
            }
            set {
                this["NoteListWindowTop"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool NoteListWindowMaximized {
            get {
                return ((bool)(this["NoteListWindowMaximized"]));
            }
            set {
                this["NoteListWindowMaximized"] = value;
            }
        }

        /// <summary>
        /// Same five-value layout again, for the calendar window.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public double CalendarWindowWidth {
            get {
                return ((double)(this["CalendarWindowWidth"]));
            }
            set {
                this["CalendarWindowWidth"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public double CalendarWindowHeight {
            get {
                return ((double)(this["CalendarWindowHeight"]));
            }
            set {
                this["CalendarWindowHeight"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public double CalendarWindowLeft {
            get {
                return ((double)(this["CalendarWindowLeft"]));
            }
            set {
                this["CalendarWindowLeft"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public double CalendarWindowTop {
            get {
                return ((double)(this["CalendarWindowTop"]));
            }
            set {
                this["CalendarWindowTop"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool CalendarWindowMaximized {
            get {
                return ((bool)(this["CalendarWindowMaximized"]));
            }
            set {
                this["CalendarWindowMaximized"] = value;
            }
        }

        /// <summary>
        /// The default is an XML-serialized StringCollection that deserializes to four entries in
        /// order: 「」, 『』, （）, 【】. Each entry is an opening and closing pair.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("<?xml version=\"1.0\" encoding=\"utf-16\"?>\r\n<ArrayOfString xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\">\r\n  <string>「」</string>\r\n  <string>『』</string>\r\n  <string>（）</string>\r\n  <string>【】</string>\r\n</ArrayOfString>")]
        public global::System.Collections.Specialized.StringCollection BracketsList {
            get {
                // Returns the live collection object held by the settings, so adding to or
                // removing from it changes the setting in memory without going through the setter.
                return ((global::System.Collections.Specialized.StringCollection)(this["BracketsList"]));
            }
            set {
                this["BracketsList"] = value;
            }
        }

        /// <summary>
        /// This setting has no DefaultSettingValue, so until a collection has been saved the getter
        /// returns null. Callers must create one before adding to it.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        public global::System.Collections.Specialized.StringCollection HistFileList {
            get {
                return ((global::System.Collections.Specialized.StringCollection)(this["HistFileList"]));
            }
            set {
                this["HistFileList"] = value;
            }
        }

        /// <summary>
        /// The default "False" is parsed to false, so the flag is off until a true value is saved.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool Topmost {
            get {
                return ((bool)(this["Topmost"]));
            }
            set {
                this["Topmost"] = value;
            }
        }
    }
}

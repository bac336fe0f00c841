//------------------------------------------------------------------------------
// 文字列リソース（Resources.resx）を厳密に型指定して参照するクラス
//------------------------------------------------------------------------------

namespace MyNote.Properties {

    internal class Resources {

        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("MyNote.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static global::System.Globalization.CultureInfo Culture { get; set; }

        /// <summary>
        /// ノート一覧
        /// </summary>
        internal static string NoteListTitle {
            get {
                return ResourceManager.GetString("NoteListTitle", Culture);
            }
        }

        /// <summary>
        /// 全て
        /// </summary>
        internal static string NoteListAll {
            get {
                return ResourceManager.GetString("NoteListAll", Culture);
            }
        }

        /// <summary>
        /// 日時
        /// </summary>
        internal static string NoteListDayTime {
            get {
                return ResourceManager.GetString("NoteListDayTime", Culture);
            }
        }

        /// <summary>
        /// 重要度
        /// </summary>
        internal static string NoteListPriority {
            get {
                return ResourceManager.GetString("NoteListPriority", Culture);
            }
        }

        /// <summary>
        /// 分類
        /// </summary>
        internal static string MainGroup {
            get {
                return ResourceManager.GetString("MainGroup", Culture);
            }
        }

        /// <summary>
        /// タイトル
        /// </summary>
        internal static string MainTitle {
            get {
                return ResourceManager.GetString("MainTitle", Culture);
            }
        }

        /// <summary>
        /// 内容
        /// </summary>
        internal static string MainContent {
            get {
                return ResourceManager.GetString("MainContent", Culture);
            }
        }

        /// <summary>
        /// ノートファイル (*.csv)|*.csv
        /// </summary>
        internal static string MessageFileFilter {
            get {
                return ResourceManager.GetString("MessageFileFilter", Culture);
            }
        }

        /// <summary>
        /// 履歴のファイルを開きますか？保存していない変更は失われます。
        /// </summary>
        internal static string MessageOpenHistFile {
            get {
                return ResourceManager.GetString("MessageOpenHistFile", Culture);
            }
        }

        /// <summary>
        /// ファイル操作履歴をクリアしますか？
        /// </summary>
        internal static string MessageClearFile {
            get {
                return ResourceManager.GetString("MessageClearFile", Culture);
            }
        }

        /// <summary>
        /// 新規作成しますか？保存していない変更は失われます。
        /// </summary>
        internal static string MessageNewFile {
            get {
                return ResourceManager.GetString("MessageNewFile", Culture);
            }
        }

        /// <summary>
        /// 分類とタイトルを入力してください。
        /// </summary>
        internal static string MessageAddEmptyNote {
            get {
                return ResourceManager.GetString("MessageAddEmptyNote", Culture);
            }
        }

        /// <summary>
        /// 同じ分類とタイトルのノートがあります。追加しますか？
        /// </summary>
        internal static string MessageAddSameNote {
            get {
                return ResourceManager.GetString("MessageAddSameNote", Culture);
            }
        }

        /// <summary>
        /// 選択したノートを削除しますか？
        /// </summary>
        internal static string MessageRemoveNote {
            get {
                return ResourceManager.GetString("MessageRemoveNote", Culture);
            }
        }

        /// <summary>
        /// 変更が保存されていません｡終了しますか？
        /// </summary>
        internal static string ExitApplication {
            get {
                return ResourceManager.GetString("ExitApplication", Culture);
            }
        }

        /// <summary>
        /// 確認
        /// </summary>
        internal static string Confirm {
            get {
                return ResourceManager.GetString("Confirm", Culture);
            }
        }

        /// <summary>
        /// 警告
        /// </summary>
        internal static string Warning {
            get {
                return ResourceManager.GetString("Warning", Culture);
            }
        }
    }
}

namespace MyNote.Data;
/// <summary>
/// メモデータ
/// </summary>
public class NoteData
{
    /// <summary>
    /// 一意キー（モデル間の照合に使う）
    /// </summary>
    public Guid Id { get; set; }
    /// <summary>
    /// 行番号
    /// </summary>
    public int No { get; set; }
    /// <summary>
    /// 更新日時
    /// </summary>
    public DateTime DateTime { get; set; }
    /// <summary>
    /// 重要度（PriorityItemのインデックス）
    /// </summary>
    public int Priority { get; set; }
    public string Group { get; set; } = string.Empty;
    public string Title { get; set; } = string.Empty;
    public string Content { get; set; } = string.Empty;

    /// <summary>
    /// 検索列（メモリストの検索コンボボックスの並び順）
    /// </summary>
    public enum SearchItem
    {
        All,
        DateTime,
        Priority,
        Group,
        Title,
        Content
    }

    /// <summary>
    /// 重要度
    /// </summary>
    public enum PriorityItem
    {
        High,
        Middle,
        Low
    }

    /// <summary>
    /// 重要度コンボボックスの項目
    /// </summary>
    public static Dictionary<PriorityItem, string> PriorityDic { get; } = new()
    {
        [PriorityItem.High] = "高",
        [PriorityItem.Middle] = "中",
        [PriorityItem.Low] = "低",
    };

    /// <summary>
    /// ネット検索サイト（検索サイト設定ダイアログの並び順）
    /// </summary>
    public enum SiteItem
    {
        Google,
        Yahoo,
        Excite,
        Goo,
        Rakuten
    }

    /// <summary>
    /// 週の始めの曜日（カレンダー設定ダイアログの並び順）
    /// </summary>
    public enum DayItem
    {
        Sunday,
        Monday,
        Tuesday,
        Wednesday,
        Thursday,
        Friday,
        Saturday
    }

    /// <summary>
    /// テーマ（共通設定ダイアログの並び順）
    /// </summary>
    public enum ThemeItem
    {
        LightViolet,
        DarkViolet,
        LightRed,
        DarkRed,
        LightGreen,
        DarkGreen,
        LightBlue,
        DarkBlue,
        LightYellow,
        DarkYellow,
        LightOrange,
        DarkOrange,
        LightBrown,
        DarkBrown
    }
}

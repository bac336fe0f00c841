namespace MyNote.Data;
/// <summary>
/// ファイル操作履歴（最近使ったファイル）
/// </summary>
public class HistData
{
    public HistData(string filePath)
    {
        FilePath = filePath;
    }

    /// <summary>
    /// ファイルのフルパス
    /// </summary>
    public string FilePath { get; set; }
    /// <summary>
    /// 表示用のファイル名
    /// </summary>
    public string FileName => System.IO.Path.GetFileName(FilePath);
}

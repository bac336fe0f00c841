/*
 * One-way converter: true only when the value is a DateTime whose date is in
 * CalendarUtil.NoteDayList. Date drops the time of day, and ConvertBack throws.
 */
using MyNote.Utils;
using System.Globalization;
using System.Windows.Data;

namespace MyNote.Views {
  /// <summary>
  /// カレンダーの日付にノートがあればtrueを返す（CalendarUtil.NoteDayListを参照）
  /// </summary>
  public class NoteDayConverter: IValueConverter {
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture) {
      // 日ボタンのDataContextは日付
      return value is DateTime date && CalendarUtil.NoteDayList.Contains(date.Date);
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) {
      throw new NotImplementedException();
    }
  }
}

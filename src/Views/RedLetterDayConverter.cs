/*
 * Turns a date into a holiday name for bindings, looking it up in a table built once from
 * CalendarUtil.Holidays.
 */
using MyNote.Data;
using MyNote.Utils;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Data;

namespace MyNote.Views;

public class RedLetterDayConverter : IValueConverter {
    static private Dictionary<DateTime, string> dict;
    static RedLetterDayConverter() {
        dict = new Dictionary<DateTime, string>();
        var holidays = CalendarUtil.Holidays;
        if (holidays != null) {
            foreach (var item in holidays) {
                // A repeated Day makes Add throw, failing the type's static initialization.
                dict.Add(item.Day, item.Summary);
            }
        }
    }
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture) {
        if (value is DateTime) {
            // Matching is exact, time of day included; non-dates and unlisted dates give null.
            return dict.TryGetValue((DateTime)value, out var name) ? name : null;
        }
        return null;
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) {
        throw new NotImplementedException();
    }
}

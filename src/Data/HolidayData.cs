/*
 * A plain record that pairs a DateTime day with a summary string, held in public mutable fields.
 */
using System;

namespace MyNote.Data;
public class HolidayData
{
    public DateTime Day;
    public string Summary;
}

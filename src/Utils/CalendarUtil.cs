/*
 * Holds a list of note dates and a holiday list, both static, along with the UTF-8 file helpers
 * used to load that list. The holiday list is built once by the static field initializer:
 * LoadHolidays calls LoadFile and turns each "yyyy/MM/dd,name" line into a HolidayData. If the
 * file is missing, the holiday list is empty. SaveFile and LoadFile print errors to the console
 * and do not rethrow.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using MyNote.Data;

namespace MyNote.Utils
{
    public class CalendarUtil
    {
        /// <summary>
        /// Starts empty and is never filled by the code here.
        /// </summary>
        public static List<DateTime> NoteDayList = new List<DateTime>();
        /// <summary>
        /// 祝日リスト（プログラムと一緒に配布する祝日ファイル「日付,名称」から読み込む）
        /// </summary>
        public static List<HolidayData> Holidays = LoadHolidays(Path.Combine(AppContext.BaseDirectory, "Data", "Holidays.csv"));
        /// <summary>
        /// 祝日ファイルを読み込む。ファイルがなければ空のリスト
        /// </summary>
        private static List<HolidayData> LoadHolidays(string filePath)
        {
            var holidays = new List<HolidayData>();
            // LoadFile returns null when the file is missing, and the coalesce turns that into an
            // empty string, so the loop runs zero times and an empty list is returned.
            string text = LoadFile(filePath) ?? string.Empty;
            // TrimEntries also strips the '\r' left by CRLF line endings, and RemoveEmptyEntries
            // skips blank lines.
            foreach (string line in text.Split('\n', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries))
            {
                // A limit of 2 splits only at the first comma, so a line "yyyy/MM/dd,A,B" yields
                // the name "A,B"; a line with no comma yields one item, and item[1] throws.
                string[] item = line.Split(',', 2);
                // A parse or index exception here escapes the static initializer, so the first use
                // of the class throws TypeInitializationException.
                holidays.Add(new HolidayData
                {
                    Day = DateTime.ParseExact(item[0], "yyyy/MM/dd", CultureInfo.InvariantCulture),
                    Summary = item[1]
                });
            }
            return holidays;
        }
        /// <summary>
        /// Creates the file if needed, then replaces its whole content with text.
        /// </summary>
        internal static void SaveFile(string text, string filePath)
        {
            if (!File.Exists(filePath))
            {
                try
                {
                    // Close releases the handle that File.Create opens, so the StreamWriter below
                    // can open the same path.
                    File.Create(filePath).Close();
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.ToString());
                    return;
                }

            }
            Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
            StreamWriter sw = null;
            try
            {
                // append false truncates any existing content, and Encoding.UTF8 writes a byte
                // order mark.
                sw = new System.IO.StreamWriter(filePath, false, System.Text.Encoding.UTF8);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.ToString());
                return;
            }
            finally
            {
                if (sw != null)
                {
                    // The write runs in finally and only when the writer was opened, so text is
                    // written after the try succeeds.
                    sw.Write(text);
                    sw.Close();
                }
            }
        }
        /// <summary>
        /// Returns the whole file as a string, or null when the file does not exist or cannot be
        /// opened.
        /// </summary>
        public static string LoadFile(string filePath)
        {
            if (!File.Exists(filePath))
            {
                return null;
            }

            string text = String.Empty;

            Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
            StreamReader sr = null;
            try
            {
                sr = new System.IO.StreamReader(filePath, System.Text.Encoding.UTF8);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.ToString());
            }
            finally
            {
                // The read happens in finally, so text is null when the reader could not be
                // created.
                text = sr != null ? sr.ReadToEnd() : null;

                if (sr != null)
                {
                    sr.Close();
                }
            }
            return text;


        }
    }
}

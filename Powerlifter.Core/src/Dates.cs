using System;
using System.Globalization;
using System.Text.RegularExpressions;

namespace Powerlifter
{
    /// <summary>
    /// Helper class containing <see cref="DateTime"/> related operations.
    /// </summary>
    public static class Dates
    {
        /// <summary>
        /// Determines whether the string can be converted to datetime.
        /// </summary>
        /// <param name="value">The string to test.</param>
        /// <returns>Returns <b>true</b> if the string is datetime, otherwise returns <b>false</b>.</returns>
        public static Boolean IsDateTime(String value)
        {
            return IsDateTime(value, null);
        }

        /// <summary>
        /// Determines whether the string can be converted to datetime.
        /// </summary>
        /// <param name="value">The string to test.</param>
        /// <param name="format">The exact format to be used in testing.</param>
        /// <returns>Returns <b>true</b> if the string is datetime, otherwise returns <b>false</b>.</returns>
        public static Boolean IsDateTime(String value, String format)
        {
            return Parse(value, format).HasValue;
        }

        /// <summary>
        /// Tries to parse the text into datetime.
        /// </summary>
        /// <param name="value">The text to parse.</param>
        /// <returns>Returns the parsed value or null.</returns>
        public static DateTime? Parse(this String value)
        {
            return Parse(value, null, null);
        }

        /// <summary>
        /// Tries to parse the text into datetime.
        /// </summary>
        /// <param name="value">The text to parse.</param>
        /// <param name="defaultValue">The value to be used, if parsing fails.</param>
        /// <returns>Returns the parsed value or fefaultValue.</returns>
        public static DateTime? Parse(String value, DateTime? defaultValue)
        {
            return Parse(value, null, defaultValue);
        }

        /// <summary>
        /// Tries to parse the text into datetime.
        /// </summary>
        /// <param name="value">The text to parse.</param>
        /// <param name="format">The exact format to use for date parsing.</param>
        /// <returns>Returns the parsed value or null.</returns>
        public static DateTime? Parse(this String value, String format)
        {
            return Parse(value, format, null);
        }

        /// <summary>
        /// Tries to parse the text into datetime.
        /// </summary>
        /// <param name="value">The text to parse.</param>
        /// <param name="format">The exact format to use for date parsing.</param>
        /// <param name="defaultValue">The value to be used, if parsing fails.</param>
        /// <returns>Returns the parsed value or fefaultValue.</returns>
        public static DateTime? Parse(String value, String format, DateTime? defaultValue)
        {
            if (Strings.IsEmpty(value))
            {
                return defaultValue;
            }
            value = value.Trim();
            //
            try
            {
                // custom format is defined
                if (!Strings.IsEmpty(format))
                {
                    try
                    {
                        return DateTime.ParseExact(value, format, CultureInfo.CurrentCulture, DateTimeStyles.AllowInnerWhite | DateTimeStyles.AllowLeadingWhite | DateTimeStyles.AllowTrailingWhite);
                    }
                    catch
                    {
                        // continue to default type-parse
                    }
                }
                // try to parse the whole text
                return DateTime.Parse(value, CultureInfo.CurrentCulture, DateTimeStyles.AllowInnerWhite | DateTimeStyles.AllowLeadingWhite | DateTimeStyles.AllowTrailingWhite);
            }
            catch
            {
                try
                {
                    // strange chars; replace with '.'
                    value = Regex.Replace(value, @"\D+", ".");
                    return DateTime.Parse(value, CultureInfo.CurrentCulture, DateTimeStyles.AllowInnerWhite | DateTimeStyles.AllowLeadingWhite | DateTimeStyles.AllowTrailingWhite);
                }
                catch
                {
                    try
                    {
                        // missing year; guess it's today's year (will check months and days once more
                        if (Regex.IsMatch(value, @"\d{1,2}\D\d{1,2}\D"))
                        {
                            return DateTime.Parse(value + DateTime.Today.Year.ToString(), CultureInfo.CurrentCulture, DateTimeStyles.AllowInnerWhite | DateTimeStyles.AllowLeadingWhite | DateTimeStyles.AllowTrailingWhite);
                        }
                        // missing year at end; reformat and guess that too
                        if (Regex.IsMatch(value, @"\d{1,2}\D\d{1,2}"))
                        {
                            return DateTime.Parse(value + "." + DateTime.Today.Year.ToString(), CultureInfo.CurrentCulture, DateTimeStyles.AllowInnerWhite | DateTimeStyles.AllowLeadingWhite | DateTimeStyles.AllowTrailingWhite);
                        }
                        // only number; assume it's the day of month
                        value = Regex.Replace(value, @"\D+$", "");
                        Int32 day = Numbers.ParseInt(value);
                        try
                        {
                            return new DateTime(DateTime.Today.Year, DateTime.Today.Month, day);
                        }
                        catch
                        {
                            return defaultValue;
                        }
                    }
                    catch
                    {
                        return defaultValue;
                    }
                }
            }
        }

        /// <summary>
        /// Counts the number of months between two dates.
        /// </summary>
        /// <param name="start">The interval start date.</param>
        /// <param name="end">The interval end date.</param>
        /// <returns>The number of months between start and end dates.</returns>
        /// <remarks>Partial months are not counted.</remarks>
        public static Int32 MonthsDuration(DateTime start, DateTime end)
        {
            return MonthsDuration(start, end, false);
        }

        /// <summary>
        /// Counts the number of months between two dates.
        /// </summary>
        /// <param name="start">The interval start date.</param>
        /// <param name="end">The interval end date.</param>
        /// <param name="includePartial">Pass true to include partial months to the result, false to exclude them.</param>
        /// <returns>The number of months between start and end dates.</returns>
        /// <remarks>With partial months included, January 15th - February 2nd is counted as 2 months.</remarks>
        public static Int32 MonthsDuration(DateTime start, DateTime end, Boolean includePartial)
        {
            DateTime s = FindNextDay(start, 1, null, true);
            DateTime e = FindPreviousDay(end, 1, null, true);
            Int32 result = 0;
            DateTime x = s;
            while (e > x)
            {
                x = x.AddMonths(1);
                result++;
            }
            if (includePartial)
            {
                if (start < s)
                {
                    result++;
                }
                if (end > e && e >= s)
                {
                    result++;
                }
            }
            return result;
        }

        /// <summary>
        /// Counts the number of whole days between two dates.
        /// </summary>
        /// <param name="AStart">The interval start date.</param>
        /// <param name="AEnd">The interval end date.</param>
        /// <returns>The number of whole days between start and end dates.</returns>
        /// <remarks>Partial days are not counted, so January 1st 11am - January 2nd 2am is counted as 0 days.</remarks>
        public static Int64 DaysDuration(DateTime AStart, DateTime AEnd)
        {
            return (AEnd.Ticks - AStart.Ticks) / TimeSpan.TicksPerDay;
        }

        /// <summary>
        /// Returns the number of hours between two dates.
        /// </summary>
        /// <param name="AStart">The interval start.</param>
        /// <param name="AEnd">The interval end.</param>
        /// <returns>The total duration between both dates in hours.</returns>
        public static Int64 HoursDuration(DateTime AStart, DateTime AEnd)
        {
            return (AEnd.Ticks - AStart.Ticks) / 36000000000L;
        }

        /// <summary>
        /// Returns the number of minutes between two dates.
        /// </summary>
        /// <param name="AStart">The interval start.</param>
        /// <param name="AEnd">The interval end.</param>
        /// <returns>The total duration between both dates in minutes.</returns>
        public static Int64 MinutesDuration(DateTime AStart, DateTime AEnd)
        {
            return (AEnd.Ticks - AStart.Ticks) / 600000000L;
        }

        /// <summary>
        /// Returns the number of seconds between two dates.
        /// </summary>
        /// <param name="AStart">The interval start.</param>
        /// <param name="AEnd">The interval end.</param>
        /// <returns>The total duration between both dates in seconds.</returns>
        public static Int64 SecondsDuration(DateTime AStart, DateTime AEnd)
        {
            return (AEnd.Ticks - AStart.Ticks) / 10000000L;
        }

        /// <summary>
        /// Returns the number of miliseconds between two dates.
        /// </summary>
        /// <param name="AStart">The interval start.</param>
        /// <param name="AEnd">The interval end.</param>
        /// <returns>The total duration between both dates in miliseconds.</returns>
        public static Int64 MilisecondsDuration(DateTime AStart, DateTime AEnd)
        {
            return (AEnd.Ticks - AStart.Ticks) / 10000L;
        }

        /// <summary>
        /// Determines whether the datetime represented by <b>year</b>, <b>month</b>, and <b>day</b> parameters is valid.
        /// </summary>
        /// <param name="year">The year.</param>
        /// <param name="month">The month.</param>
        /// <param name="day">The day.</param>
        /// <returns>Returns <b>true</b> if the values form valid datetime, otherwise returns <b>false</b>.</returns>
        public static Boolean IsDateValid(Int32 year, Int32 month, Int32 day)
        {
            try
            {
                DateTime date = new DateTime(year, month, day);
                return !((date == DateTime.MinValue) || (date == DateTime.MaxValue));
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Determines whether the datetime represented by <b>year</b>, <b>month</b>, <b>day</b>, <b>hours</b>, <b>minutes</b>, and <b>seconds</b> parameters is valid.
        /// </summary>
        /// <param name="year">The year.</param>
        /// <param name="month">The month.</param>
        /// <param name="day">The day.</param>
        /// <param name="hours">The hour.</param>
        /// <param name="minutes">The minutes.</param>
        /// <param name="seconds">The seconds.</param>
        /// <returns>Returns <b>true</b> if the values form valid datetime, otherwise returns <b>false</b>.</returns>
        public static Boolean IsDateTimeValid(Int32 year, Int32 month, Int32 day, Int32 hours, Int32 minutes, Int32 seconds)
        {
            try
            {
                DateTime date = new DateTime(year, month, day, hours, minutes, seconds);
                return !((date == DateTime.MinValue) || (date == DateTime.MaxValue));
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Determines whether the time represented by <b>hours</b>, <b>minutes</b>, and <b>seconds</b> parameters is valid.
        /// </summary>
        /// <param name="hours">The hour.</param>
        /// <param name="minutes">The minutes.</param>
        /// <param name="seconds">The seconds.</param>
        /// <returns>Returns <b>true</b> if the values form valid datetime, otherwise returns <b>false</b>.</returns>
        public static Boolean IsTimeValid(Int32 hours, Int32 minutes, Int32 seconds)
        {
            try
            {
                DateTime now = DateTime.Today;
                DateTime date = new DateTime(now.Year, now.Month, now.Day, hours, minutes, seconds);
                return !((date == DateTime.MinValue) || (date == DateTime.MaxValue));
            }
            catch
            {
                return false;
            }
        }

        public static DateTime FindNextDay(DateTime start, Int32? day, Int32? month, Boolean self)
        {
            if ((day == null || day < 1) && (month == null || month <= 0)) { throw new ArgumentException("Either day or month must be set correctly!"); }
            if (self && ((day == null || start.Day == day) && (month == null || start.Month == month))) { return start; }
            do
            {
                start = start.AddDays(1);
            }
            while ((day != null && start.Day != day) || (month != null && start.Month != month));
            return start;
        }

        public static DateTime FindNextDay(DateTime AStart, DayOfWeek AKind, Boolean ASelf)
        {
            if (ASelf && (AStart.DayOfWeek == AKind)) { return AStart; }
            do
            {
                AStart = AStart.AddDays(1);
            }
            while (AStart.DayOfWeek != AKind);
            return AStart;
        }

        public static DateTime FindPreviousDay(DateTime start, Int32? day, Int32? month, Boolean self)
        {
            if ((day == null || day < 1) && (month == null || month <= 0)) { throw new ArgumentException("Either day or month must be set correctly!"); }
            if (self && ((day == null || start.Day == day) && (month == null || start.Month == month))) { return start; }
            do
            {
                start = start.AddDays(-1);
            }
            while ((day != null && start.Day != day) || (month != null && start.Month != month));
            return start;
        }

        public static DateTime FindPreviousDay(DateTime AStart, DayOfWeek AKind, Boolean ASelf)
        {
            if (ASelf && (AStart.DayOfWeek == AKind)) { return AStart; }
            do
            {
                AStart = AStart.AddDays(-1);
            }
            while (AStart.DayOfWeek != AKind);
            return AStart;
        }

        public static DateTime GetFirstDayOfMonth(Int32 month)
        {
            return GetFirstDayOfMonth(month, DateTime.Today.Year);
        }

        public static DateTime GetFirstDayOfMonth(Int32 month, Int32 year)
        {
            return new DateTime(year, month, 1);
        }

        public static DateTime GetLastDayOfMonth(Int32 month)
        {
            return GetLastDayOfMonth(month, DateTime.Today.Year);
        }

        public static DateTime GetLastDayOfMonth(Int32 month, Int32 year)
        {
            DateTime start = new DateTime(year, month, 1);
            start = start.AddMonths(1);
            return start.AddDays(-1);
        }

        private static readonly Regex rxTimeSpanParse_Hours = new Regex(@"^(?:(?<sign>[\+\-])\s*)?(?:(?<days>\d*)[\s\.])?(?<hours>\d+)(?:\:(?<minutes>\d*))?(?:\:(?<seconds>\d*))?(?:[,\.](?<miliseconds>\d*))?$", RegexOptions.Compiled | RegexOptions.IgnoreCase | RegexOptions.Singleline);
        private static readonly Regex rxTimeSpanParse_Minutes = new Regex(@"^(?:(?<sign>[\+\-])\s*)?(?:(?<days>\d*)[\s\.])?(?:(?<hours>\d+)\:)?(?<minutes>\d*)(?:\:(?<seconds>\d*))?(?:[,\.](?<miliseconds>\d*))?$", RegexOptions.Compiled | RegexOptions.IgnoreCase | RegexOptions.Singleline | RegexOptions.RightToLeft);
        private static readonly Regex rxTimeSpanParse_Seconds = new Regex(@"^(?:(?<sign>[\+\-])\s*)?(?:(?<days>\d*)[\s\.])?(?:(?<hours>\d+)\:)?(?:(?<minutes>\d*)\:)?(?<seconds>\d*)(?:[,\.](?<miliseconds>\d*))?$", RegexOptions.Compiled | RegexOptions.IgnoreCase | RegexOptions.Singleline | RegexOptions.RightToLeft);
        private static readonly Regex rxTimeSpanParse_Milliseconds = new Regex(@"^(?:(?<sign>[\+\-])\s*)?(?:(?<days>\d*)[\s\.])?(?:(?<hours>\d+)\:)?(?:(?<minutes>\d*)\:)?(?:(?<seconds>\d*)[,\.])?(?<miliseconds>\d*)$", RegexOptions.Compiled | RegexOptions.IgnoreCase | RegexOptions.Singleline | RegexOptions.RightToLeft);

        public static TimeSpan? ParseTime(String text, TimePart prefered)
        {
            if (Strings.IsEmpty(text)) { return null; }

            Int32? val = Strings.IsNumeric(text) ? Numbers.ParseNullableInt(text) : null;
            if (val != null)
            {
                switch (prefered)
                {
                    case TimePart.Hour: return TimeSpan.FromHours((double)val);
                    case TimePart.Minute: return TimeSpan.FromMinutes((double)val);
                    case TimePart.Second: return TimeSpan.FromSeconds((double)val);
                    case TimePart.Millisecond: return TimeSpan.FromMilliseconds((double)val);
                }
            }

            Regex rx =
                (prefered == TimePart.Hour) ? rxTimeSpanParse_Hours :
                (prefered == TimePart.Minute) ? rxTimeSpanParse_Minutes :
                (prefered == TimePart.Second) ? rxTimeSpanParse_Seconds :
                (prefered == TimePart.Millisecond) ? rxTimeSpanParse_Milliseconds :
                (Regex)null;
            if (rx == null) { throw new ArgumentOutOfRangeException("prefered"); }

            Match m = rx.Match(text.Trim());
            if (!m.Success) { return null; }

            TimeSpan result = TimeSpan.Zero;
            result = result.Add(TimeSpan.FromDays(Numbers.ParseInt(m.Groups["days"].Value, 0)));
            result = result.Add(TimeSpan.FromHours(Numbers.ParseInt(m.Groups["hours"].Value, 0)));
            result = result.Add(TimeSpan.FromMinutes(Numbers.ParseInt(m.Groups["minutes"].Value, 0)));
            result = result.Add(TimeSpan.FromSeconds(Numbers.ParseInt(m.Groups["seconds"].Value, 0)));
            result = result.Add(TimeSpan.FromMilliseconds(Numbers.ParseInt(Strings.PadRight(m.Groups["miliseconds"].Value, '0', 3), 0)));

            return (String.Compare(m.Groups["sign"].Value, "-") == 0) ? result.Negate() : result;
        }

        public static Double? ParseHours(String text)
        {
            TimeSpan? ts = ParseTime(text, TimePart.Hour);
            return ts == null ? null : (Double?)(ts.Value.TotalHours);
        }

        public static bool IsHours(String text)
        {
            if (Strings.IsEmpty(text)) { return false; }
            return rxTimeSpanParse_Hours.IsMatch(text.Trim());
        }

        private static readonly Regex rxTimeSpanFmt = new Regex(@"(?<mark>tdd|thh|tmm|tss|tzz|tt|td|dd|th|hh|tm|mm|ts|ss|tz|zz|t|d|h|m|s|z)(:(?<pad>\d+))?",
            RegexOptions.Compiled | RegexOptions.Singleline);

        public static String FormatTimeSpan(TimeSpan ts, String pattern)
        {
            if (Strings.IsEmpty(pattern)) return ts.ToString();

            Match m = rxTimeSpanFmt.Match(pattern);
            if (!m.Success) { return pattern; }

            Int32 pos = 0;
            Boolean timeSignWritten = true;
            String result = "";
            while (m.Success)
            {
                result += pattern.Substring(pos, m.Index - pos);

                if (timeSignWritten)
                {
                    if (ts.Ticks < 0) { result += "-"; }
                    timeSignWritten = false;
                    ts = ts.Duration();
                }

                Int32 paddingLength = Numbers.ParseInt((m.Groups["pad"] != null) ? m.Groups["pad"].Value : "", 2);

                switch (m.Groups["mark"].Value)
                {
                    case "t": result += ts.Ticks.ToString(); break;
                    case "tt": result += (ts.Ticks.ToString()).PadLeft(paddingLength, '0'); break;
                    case "td": result += Convert.ToInt64(Math.Floor(ts.TotalDays)).ToString(); break;
                    case "tdd": result += (Convert.ToInt64(Math.Floor(ts.TotalDays)).ToString()).PadLeft(paddingLength, '0'); break;
                    case "th": result += Convert.ToInt64(Math.Floor(ts.TotalHours)).ToString(); break;
                    case "thh": result += (Convert.ToInt64(Math.Floor(ts.TotalHours)).ToString()).PadLeft(paddingLength, '0'); break;
                    case "tm": result += Convert.ToInt64(Math.Floor(ts.TotalMinutes)).ToString(); break;
                    case "tmm": result += (Convert.ToInt64(Math.Floor(ts.TotalMinutes)).ToString()).PadLeft(paddingLength, '0'); break;
                    case "ts": result += Convert.ToInt64(Math.Floor(ts.TotalSeconds)).ToString(); break;
                    case "tss": result += (Convert.ToInt64(Math.Floor(ts.TotalSeconds)).ToString()).PadLeft(paddingLength, '0'); break;
                    case "tz": result += Convert.ToInt64(Math.Floor(ts.TotalMilliseconds)).ToString(); break;
                    case "tzz": paddingLength = Numbers.ParseInt((m.Groups["pad"] != null) ? m.Groups["pad"].Value : "", 3);
                        result += (Convert.ToInt64(Math.Floor(ts.TotalMilliseconds)).ToString()).PadLeft(paddingLength, '0'); break;

                    case "d": result += ts.Days.ToString(); break;
                    case "dd": result += (ts.Days.ToString()).PadLeft(paddingLength, '0'); break;
                    case "h": result += ts.Hours.ToString(); break;
                    case "hh": result += (ts.Hours.ToString()).PadLeft(paddingLength, '0'); break;
                    case "m": result += ts.Minutes.ToString(); break;
                    case "mm": result += (ts.Minutes.ToString()).PadLeft(paddingLength, '0'); break;
                    case "s": result += ts.Seconds.ToString(); break;
                    case "ss": result += (ts.Seconds.ToString()).PadLeft(paddingLength, '0'); break;
                    case "z": result += ts.Milliseconds.ToString(); break;
                    case "zz": paddingLength = Numbers.ParseInt((m.Groups["pad"] != null) ? m.Groups["pad"].Value : "", 3);
                        result += (ts.Milliseconds.ToString()).PadLeft(paddingLength, '0'); break;
                }

                pos = m.Index + m.Length;
                m = m.NextMatch();
                if (!m.Success) { result += pattern.Substring(pos); }
            }
            return result;
        }

        /// <summary>
        /// Converts the input date to Local kind.
        /// </summary>
        /// <param name="ADateTime">An input date/time.</param>
        /// <returns>The input date/time converted to Local kind (only UTC kind date/time is changed).</returns>
        /// <remarks>Unspecified kind date/time is not changed due to ambiguous conversion.</remarks>
        public static DateTime DateTimeToLocal(DateTime ADateTime)
        {
            return (ADateTime.Kind == DateTimeKind.Utc) ? ADateTime.ToLocalTime() : ADateTime;
        }

        /// <summary>
        /// Converts the input date to Universal time zone kind.
        /// </summary>
        /// <param name="ADateTime">An input date/time.</param>
        /// <returns>The input date/time converted to Universal time zone kind (only Local kind date/time is changed).</returns>
        /// <remarks>Unspecified kind date/time is not changed due to ambiguous conversion.</remarks>
        public static DateTime DateTimeToUtc(DateTime ADateTime)
        {
            return (ADateTime.Kind == DateTimeKind.Local) ? ADateTime.ToUniversalTime() : ADateTime;
        }

        /// <summary>
        /// Returns a week number for the given date.
        /// </summary>
        /// <param name="date">A date to get a number for.</param>
        /// <returns>The week number</returns>
        /// <remarks>Weeks start on Monday; the days before the first Monday of the year belong to the 1st week.</remarks>
        public static Int32 GetWeek(DateTime date)
        {
            date = date.Date;
            DateTime yearStart = new DateTime(date.Year, 1, 1);
            Int32 result = 1;
            Int32 step = 1;
            while (yearStart < date)
            {
                if (yearStart.DayOfWeek == DayOfWeek.Sunday)
                {
                    result++;
                    step = 7;
                }
                yearStart = yearStart.AddDays(step);
            }
            return result;
        }

        /// <summary>
        /// Formats a date interval into a text.
        /// </summary>
        /// <param name="dateFrom">An inclusive start date.</param>
        /// <param name="dateTo">An inclusive end date.</param>
        /// <returns>A text number</returns>
        /// <remarks>Format depends on input values, CurrentCulture specifics and other factors.</remarks>
        public static String RangeAsText(DateTime dateFrom, DateTime dateTo)
        {
            dateFrom = dateFrom.Date;
            dateTo = dateTo.Date;

            if (dateFrom == dateTo)
            {
                return dateFrom.ToShortDateString();
            }

            DateTimeFormatInfo curInfo = DateTimeFormatInfo.CurrentInfo;
            Boolean isBigEndianDay = curInfo.ShortDatePattern.IndexOf('d') < curInfo.ShortDatePattern.IndexOf('M');

            String dayFmt = "d";
            String monthFmt = "M";
            foreach (String dtPart in curInfo.ShortDatePattern.Split(new String[1] { curInfo.DateSeparator }, StringSplitOptions.None))
            {
                if (dtPart.IndexOf('d') >= 0) { dayFmt = dtPart; }
                else if (dtPart.IndexOf('M') >= 0) { monthFmt = dtPart; }
            }

            if ((dateFrom.Year == dateTo.Year) && (dateFrom.Month == dateTo.Month) && isBigEndianDay)
            {
                String showSeparator = (curInfo.DateSeparator.IndexOf('.') >= 0) ? curInfo.DateSeparator : String.Empty;
                return dateFrom.ToString(" " + dayFmt).Substring(1) + showSeparator + " - " + dateTo.ToShortDateString();
            }
            else if (dateFrom.Year == dateTo.Year)
            {
                String showSeparator = (curInfo.DateSeparator.IndexOf('.') >= 0) ? curInfo.DateSeparator : String.Empty;
                String format = isBigEndianDay ? dayFmt + "/" + monthFmt : monthFmt + "/" + dayFmt;
                return dateFrom.ToString(format) + showSeparator + " - " + dateTo.ToShortDateString();
            }
            else
            {
                return dateFrom.ToShortDateString() + " - " + dateTo.ToShortDateString();
            }
        }

        /// <summary>
        /// Modifies date/time: removes seconds and, optionally, miliseconds.
        /// </summary>
        /// <param name="date">An input date.</param>
        /// <param name="removeSeconds">Remove seconds.</param>
        /// <param name="removeMiliseconds">Remove miliseconds.</param>
        /// <returns>The input date/time with remomed seconds and miliseconds, if chosen.</returns>
        public static DateTime Modify(DateTime date, Boolean removeSeconds, Boolean removeMiliseconds)
        {
            DateTime result = new DateTime(date.Year, date.Month, date.Day, date.Hour, date.Minute, 0);
            if (!removeSeconds && (date.Second != 0))
            {
                result = result.AddSeconds(date.Second);
            }

            if (!removeMiliseconds && (date.Millisecond != 0))
            {
                result = result.AddMilliseconds(date.Millisecond);
            }
            return result;
        }

        /// <summary>
        /// Determines wheter a date is between two specific dates.
        /// </summary>
        /// <param name="dateFrom">An interval start.</param>
        /// <param name="dateTo">An interval end.</param>
        /// <param name="date">A date to test.</param>
        /// <param name="inclusiveFrom">Determines whether an interval start is considered bound or non-bound.</param>
        /// <param name="inclusiveTo">Determines whether an interval end is considered bound or non-bound.</param>
        /// <returns>Returns <b>true</b> if the tested date lies inside the interval, otherwise <b>false</b>.</returns>
        /// <remarks>No value for the start of end is considered unbound.</remarks>
        public static Boolean IsContained(DateTime? dateFrom, DateTime? dateTo, DateTime date, Boolean inclusiveFrom = true, Boolean inclusiveTo = true)
        {
            return ((dateFrom == null || (inclusiveFrom && dateFrom <= date) || (!inclusiveFrom && dateFrom < date))
                && (dateTo == null || (inclusiveTo && dateTo >= date) || (!inclusiveTo && dateTo > date)));
        }

        /// <summary>
        /// Determines wheter two dates overlap.
        /// </summary>
        /// <param name="p1From">An interval start.</param>
        /// <param name="p1To">An interval end.</param>
        /// <param name="p2From">A second date start.</param>
        /// <param name="p2To">A second date end.</param>
        /// <param name="inclusiveFrom">Determines whether an interval start is considered bound or non-bound.</param>
        /// <param name="inclusiveTo">Determines whether an interval end is considered bound or non-bound.</param>
        /// <returns>Returns <b>true</b> if any of the dates lies inside the other, otherwise <b>false</b>.</returns>
        /// <remarks>No value for the start of end is considered unbound.</remarks>
        public static Boolean IsCrossed(DateTime? p1From, DateTime? p1To, DateTime? p2From, DateTime? p2To, Boolean inclusiveFrom = true, Boolean inclusiveTo = true)
        {
            return (
                (p1From == null && p1To == null)
                || (p2From == null && p2To == null)
                || (p1From != null && IsContained(p2From, p2To, p1From.Value, inclusiveFrom, inclusiveTo))
                || (p1To != null && IsContained(p2From, p2To, p1To.Value, inclusiveFrom, inclusiveTo))
                || (p2From != null && IsContained(p1From, p1To, p2From.Value, inclusiveFrom, inclusiveTo))
                || (p2To != null && IsContained(p1From, p1To, p2To.Value, inclusiveFrom, inclusiveTo))
            );
        }
    }
}

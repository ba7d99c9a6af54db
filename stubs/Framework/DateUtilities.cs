// Stand-in for the ERP framework's Hijri date helpers (DALTATO.DateUtilities.DateTimeUtilities, SharedKernel.Global.Helper.DateUtilities), on the Umm al-Qura calendar.
using System;
using System.Globalization;

namespace DALTATO.DateUtilities
{
    public static class DateTimeUtilities
    {
        private static readonly UmAlQuraCalendar Calendar = new UmAlQuraCalendar();

        public static string ConvertDateToHijri(DateTime date, int adjustDays = 0)
        {
            var day = date.AddDays(adjustDays);
            if (day < Calendar.MinSupportedDateTime || day > Calendar.MaxSupportedDateTime)
                return null;
            return $"{Calendar.GetYear(day):0000}/{Calendar.GetMonth(day):00}/{Calendar.GetDayOfMonth(day):00}";
        }
    }
}

namespace SharedKernel.Global.Helper
{
    public static class DateUtilities
    {
        public static string ConvertDateToHijri(DateTime? date)
        {
            return date.HasValue ? DALTATO.DateUtilities.DateTimeUtilities.ConvertDateToHijri(date.Value) : null;
        }
    }
}

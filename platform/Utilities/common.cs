using System;

namespace Utilities
{
    public static class common
    {
        // The current date and time, to the whole second.
        public static DateTime DateTimeOnlyNow()
        {
            DateTime dtNow = DateTime.Now;
            return new DateTime(dtNow.Year, dtNow.Month, dtNow.Day, dtNow.Hour, dtNow.Minute, dtNow.Second);
        }
    }
}

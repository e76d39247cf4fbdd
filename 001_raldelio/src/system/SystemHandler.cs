/*
 * Builds a fourteen-digit stamp from local time: the year, then month, day, hour, minute and
 * second as two digits each. Because every part has a fixed width, these stamps sort as text in
 * time order.
 */
using System;

namespace raldelio.system
{
    public static class SystemHandler
    {
        public static string GetCurrentTimeStamp()
        {
            // Each part below 10 gets a leading zero, so month 3 becomes "03" and hour 9 becomes
            // "09". The year is used as it is.
            DateTime now = DateTime.Now;
            return now.Year +
                (now.Month >= 10 ? now.Month.ToString() : "0" + now.Month.ToString()) +
                (now.Day >= 10 ? now.Day.ToString() : "0" + now.Day.ToString()) +
                (now.Hour >= 10 ? now.Hour.ToString() : "0" + now.Hour.ToString())+
                (now.Minute >= 10 ? now.Minute.ToString() : "0" + now.Minute.ToString())+
                (now.Second >= 10 ? now.Second.ToString() : "0" + now.Second.ToString());
        }
    }
}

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
            return DateTime.Now.Year +
                (DateTime.Now.Month >= 10 ? DateTime.Now.Month.ToString() : "0" + DateTime.Now.Month.ToString()) +
                (DateTime.Now.Day >= 10 ? DateTime.Now.Day.ToString() : "0" + DateTime.Now.Day.ToString()) +
                (DateTime.Now.Hour >= 10 ? DateTime.Now.Hour.ToString() : "0" + DateTime.Now.Hour.ToString())+
                (DateTime.Now.Minute >= 10 ? DateTime.Now.Minute.ToString() : "0" + DateTime.Now.Minute.ToString())+
                (DateTime.Now.Second >= 10 ? DateTime.Now.Second.ToString() : "0" + DateTime.Now.Second.ToString());
        }
    }
}

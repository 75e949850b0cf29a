/*
 * Declares the delegates for error and elapsed-time notifications, plus the argument type for the
 * latter, whose ToString formats a duration in at most two units chosen by its size.
 */
using System;

namespace IxtaVik
{
    #region Delegates
    public delegate void ExceptionEventHandler(Exception exception, TzFormException form);
    public delegate void TimeSpanEventHandler(TimeSpanEventArgs args);

    public class TimeSpanEventArgs : System.EventArgs
    {
        public readonly System.TimeSpan interval;
        public TimeSpanEventArgs(System.TimeSpan interval)
        {
            this.interval = interval;
        }

        public override string ToString()
        {
            // Example: 1.5 s has TotalMilliseconds 1500, so it fails this test, passes the next
            // and prints "1 sec. 500 ms."; any negative interval lands here and shows only its
            // millisecond part.
            if(interval.TotalMilliseconds < 1000)
            {
                return interval.Milliseconds.ToString() + " ms.";
            }
            else if(interval.TotalSeconds < 60)
            {
                return interval.Seconds.ToString() + " sec. " + interval.Milliseconds.ToString() + " ms.";
            }
            else if(interval.TotalMinutes < 60)
            {
                return interval.Minutes.ToString() + " min. " + interval.Seconds.ToString() + " sec. ";
            }
            else if(interval.TotalHours < 24)
            {
                return interval.Hours.ToString() + " hr. " + interval.Minutes.ToString() + " min. ";
            }
            else
            {
                return "Too long :)";
            }
        }
    }
    #endregion Delegates
}

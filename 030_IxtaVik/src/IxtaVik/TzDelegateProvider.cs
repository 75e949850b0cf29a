/*
 * Static helpers that raise one of several delegate types only when it has subscribers: each
 * overload checks its delegate for null, invokes it with the given arguments and reports whether
 * it did. Because the delegate arrives as a parameter, the check and the call see the same
 * reference even if the caller's event is unsubscribed meanwhile.
 */
using System;
using System.Data;
using System.ComponentModel;

namespace IxtaVik
{
    public class TzDelegateProvider
    {
        /// <summary>
        /// Returns true once every subscriber of a multicast delegate has run in order; if one
        /// throws, the exception reaches the caller and later subscribers are skipped.
        /// </summary>
        public static bool GenerateEvent(NullEventHandler Event)
        {
            if (Event != null)
            {
                Event();

                return true;
            }
            else
            {
                // False means only that no handler was attached.
                return false;
            }
        }
        public static bool GenerateEvent(QueryEventHandler Event, TzQuery query)
        {
            if (Event != null)
            {
                Event(query);

                return true;
            }
            else
            {
                return false;
            }
        }
        public static bool GenerateEvent(DataSetEventHandler Event, DataSet ds)
        {
            if (Event != null)
            {
                Event(ds);

                return true;
            }
            else
            {
                return false;
            }
        }
        public static bool GenerateEvent(TimeSpanEventHandler Event, TimeSpanEventArgs args)
        {
            if (Event != null)
            {
                Event(args);

                return true;
            }
            else
            {
                return false;
            }
        }
        public static bool GenerateEvent(CancelEventHandler Event, object sender, CancelEventArgs args)
        {
            if (Event != null)
            {
                // Handlers may set args.Cancel, which the caller reads after this returns; true
                // says that handlers ran, not that the action may proceed.
                Event(sender, args);

                return true;
            }
            else
            {
                return false;
            }
        }
        public static bool GenerateEvent(ManagerQueryEventHandler Event, IQueryManager manager, TzQuery query)
        {
            if (Event != null)
            {
                Event(manager, query);

                return true;
            }
            else
            {
                return false;
            }
        }
        public static bool GenerateEvent(ExceptionEventHandler Event, Exception ex, TzFormException form)
        {
            if (Event != null)
            {
                Event(ex, form);

                return true;
            }
            else
            {
                return false;
            }
        }
    }
}

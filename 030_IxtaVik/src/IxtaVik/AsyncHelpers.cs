using System;
using System.Threading.Tasks;

namespace IxtaVik
{
    /// <summary>
    /// Wartet synchron auf eine Aufgabe
    /// </summary>
    public static class AsyncHelpers
    {
        const int WAIT_STEP = 10;

        /// <summary>
        /// Startet die Aufgabe und wartet auf ihr Ergebnis; während des Wartens wird waitHandler immer wieder aufgerufen
        /// (z.B. um Meldungen der Oberfläche zu verarbeiten). Ausnahmen der Aufgabe werden unverpackt weitergegeben.
        /// </summary>
        public static T RunSync<T>(Func<Task<T>> task, Action waitHandler)
        {
            Task<T> running = task();
            while (!((IAsyncResult)running).AsyncWaitHandle.WaitOne(WAIT_STEP))
            {
                if (waitHandler != null) waitHandler();
            }
            return running.GetAwaiter().GetResult();
        }
    }
}

/*
 * Pairs a callback that takes a TzCommandError and a state object with the state value stored
 * alongside it.
 */
using System;
using System.Collections.Concurrent;
using IxtaVik;

namespace JalraRex
{
    public class QueueMethodItem
    {
        public readonly Action<TzCommandError, object> method;
        public readonly object state;

        public QueueMethodItem(Action<TzCommandError, object> method, object state)
        {
            this.method = method;
            this.state = state;
        }
    }
}

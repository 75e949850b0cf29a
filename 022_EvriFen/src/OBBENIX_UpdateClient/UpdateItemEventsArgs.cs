/*
 * Carries one update item action as event data: the item, its action kind and mode, and a progress
 * percentage, all set once in the constructor through readonly fields.
 */
using System;
using IxtaVik;

namespace EvriFen
{
    /// <summary>
    /// Provides properties with data of update item action
    /// </summary>
    public class UpdateItemEventsArgs : EventArgs
    {
        public readonly int ProcessPercent;
        public readonly TzItemActionMode ActionMode;
        public readonly TzItemActionKind ActionKind;
        public readonly TzUpdateItem Item;

        /// <summary>
        /// Stores each argument as given, with no null check on item and no range check on
        /// processPercent.
        /// </summary>
        public UpdateItemEventsArgs(TzUpdateItem item, TzItemActionKind actionKind, TzItemActionMode actionMode, int processPercent)
        {
            ProcessPercent = processPercent;
            ActionMode = actionMode;
            ActionKind = actionKind;
            Item = item;
        }
    }
}

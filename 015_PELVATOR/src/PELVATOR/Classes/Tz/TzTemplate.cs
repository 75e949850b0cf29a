/*
 * Keeps an ordered list of control actions plus a cursor so the actions can be replayed one at a
 * time. AddAction merges back-to-back actions on the same control. MoveNext walks the list from
 * the position set by Reset. Call Reset before replaying, because Clear and RemoveAction leave the
 * cursor where it was.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace PelvaTor
{
    public class TzTemplate
    {
        /// <summary>
        /// Count of actions MoveNext has already returned; starts at 0.
        /// </summary>
        private int index;
        
        public string Name = string.Empty;
        public string Description = string.Empty;
        public List<TzTemplateAction> Actions = new List<TzTemplateAction>();

        public void Clear()
        {
            Actions.Clear();
        }

        public void Reset()
        {
            index = 0;
        }

        public TzTemplateAction MoveNext()
        {
            // With three actions, successive calls return items 0, 1 and 2, then null.
            if (index == Actions.Count)
            {
                return null;
            }
            else
            {
                index++;
                return Actions[index - 1];
            }
        }

        public void AddAction(TzTemplateAction action)
        {
            if (Actions.Count == 0)
            {
                Actions.Add(action);
            }
            else
            {
                // Only the last action is compared, so A, B, A keeps three entries. A, A collapses
                // to one, keeping the earlier object but taking the newer direction and value.
                if(Actions[Actions.Count - 1].ControlIndex == action.ControlIndex)
                {
                    Actions[Actions.Count - 1].IsForward = action.IsForward;
                    Actions[Actions.Count - 1].Value = action.Value;
                }
                else
                {
                    Actions.Add(action);
                }
            }            
        }

        public void RemoveAction(TzTemplateAction action)
        {
            Actions.Remove(action);
        }
    }

    public class TzTemplateAction
    {
        public bool IsForward = true;
        public int ControlIndex = -1;
        public string Value = string.Empty;

        public override string ToString()
        {
            return "Index " + ControlIndex.ToString() + "; value = " + Value;            
        }
    }
}

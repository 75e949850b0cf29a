/*
 * Lock and Unlock are expected to come in pairs: OnLock fires only when the count rises from zero
 * to one, and OnUnlock only when a decrement brings it back to zero, so inner pairs just move the
 * count.
 */
using System;

namespace IxtaVik
{
    /// <summary>
    /// Counts nested locks and raises events on the first lock and the last unlock.
    /// </summary>
    public class TzEventLocker
    {
        private int m_counter;
        public event EventHandler OnLock;
        public event EventHandler OnUnlock;
        public int Level
        {
            get
            {
                return m_counter;
            }
        }
        bool m_checkCounter = true;
        public TzEventLocker(bool checkCounter = true)
        {
            m_checkCounter = checkCounter;
        }
        public void Lock()
        {
            Locked = true;
        }
        public void Unlock()
        {
            Unlocked = true;
        }
        public bool Locked
        {
            get
            {
                if (m_counter == 0)
                    return false;
                return true;
            }
            set
            {
                if (value)
                {
                    m_counter++;
                    if (m_counter == 1 && OnLock != null) OnLock(this, EventArgs.Empty);
                }
                else
                {
                    // An Unlock without a matching Lock drives the count negative, and Locked then
                    // reports true because only zero counts as unlocked.
                    m_counter--;
                    if (m_counter == 0 && OnUnlock != null) OnUnlock(this, EventArgs.Empty);
                }
            }
        }
        public bool Unlocked
        {
            get { return !Locked; }
            set { Locked = !value; }
        }
        public void Reset()
        {
            // Sets the count to zero without raising OnUnlock.
            m_counter = 0;
        }
        public override string ToString()
        {
            return string.Format("Locker is {0}: {1}", Locked ? "locked" : "unlocked", m_counter);
        }
    }
}

/*
 * Counts nested lock requests and raises OnLock only when the count goes from zero to one, and
 * OnUnlock only when it drops back to zero, so handlers see one pair of events however deeply
 * calls nest. Lock, Unlock and the Unlocked setter all route into the Locked setter, which is the
 * only place the counter changes apart from Reset.
 */
using System;

namespace IxtaVik
{
    public class TzEventLocker
    {
        #region Fields

        private int m_counter;
        private string m_name;

        #endregion

        #region Events

        public event EventHandler OnLock;
        public event EventHandler OnUnlock;

        #endregion

        #region Properties

        /// <summary>
        /// Current nesting depth; for example, two Lock calls and one Unlock leave it at 1.
        /// </summary>
        public int Level { get { return m_counter; } }
        private bool m_checkCounter = true;

        #endregion

        #region Constructor

        public TzEventLocker(bool checkCounter = true, string name = null)
        {
            m_checkCounter = checkCounter;
            m_name = name;
        }
        #endregion

        #region Methods

        public void Lock()
        {
            Locked = true;
        }

        public void Unlock()
        {
            Unlocked = true;
        }

        /// <summary>
        /// Reads false only when the counter is exactly zero. Writing true twice and then false
        /// once keeps it locked and raises only OnLock.
        /// </summary>
        public bool Locked
        {
            get
            {
                if (m_counter == 0)
                {
                    return false;
                }
                return true;
            }
            set
            {
                if (value)
                {
                    m_counter++;
                    if (m_counter == 1 && OnLock != null)
                    {
                        OnLock(this, EventArgs.Empty);
                    }
                }
                else
                {
                    m_counter--;
                    if (m_counter == 0 && OnUnlock != null)
                    {
                        OnUnlock(this, EventArgs.Empty);

                    }
                }
            }
        }

        public bool Unlocked
        {
            get
            {
                return !Locked;
            }
            set
            {
                Locked = !value;
            }
        }

        public void Reset()
        {
            // Sets the counter straight to zero without raising OnUnlock, even if the locker was
            // locked.
            m_counter = 0;
        }

        public override string ToString()
        {
            // With two nested locks this gives "Locker is locked: 2".
            return String.Format("Locker is {0}: {1}", Locked ? "locked" : "unlocked", m_counter);
        }
        #endregion
    }

}

/*
 * Hands out distinct integers, kept in a list and mirrored in a HashSet for Contains lookups. A
 * non-positive request gets MaxNum, one above the last list element. A request for a taken number
 * is bumped upward to the next free value. Add with checking either appends numbers above MaxNum
 * or inserts at a binary-searched position, which keeps the list ascending; Add without checking
 * appends with no ordering. LastNum, CurrNum and IsUpdated are bookkeeping kept beside the stored
 * numbers.
 */
using System.Collections.Generic;

namespace IxtaVik
{
    public class TzNumberArray
    {
        protected int m_lastNum;
        protected int m_initNum;

        /// <summary>
        /// Set by a changing CurrNum; only callers clear it, through the IsUpdated setter.
        /// </summary>
        protected bool isUpdated = false;

        public int Count { get { return list.Count; }}
        protected List<int> list = new List<int>();
        protected HashSet<int> dict = new HashSet<int>();
        /// <summary>
        /// -1 until a caller assigns a current number.
        /// </summary>
        protected int currNum = -1;

        public TzNumberArray()
        {
            Init(1);
        }
        public TzNumberArray(int startNum)
        {
            Init(startNum);
        }

        private void Init(int initNum)
        {
            m_initNum = initNum;
            m_lastNum = initNum;
            list.Clear();
            dict.Clear();
        }

        public void Remove(int num)
        {
            if (dict.Contains(num))
            {
                dict.Remove(num);
                list.Remove(num);
            }
        }

        public bool Contains(int num)
        {
            return dict.Contains(num);
        }

        public bool IsUpdated
        {
            get { return isUpdated; }
            set { isUpdated = value; }
        }

        public int CurrNum
        {
            get { return currNum; }
            set
            {
                if (currNum != value)
                {
                    currNum = value;
                    isUpdated = true;
                }
            }
        }

        /// <summary>
        /// One above the last list element, capped at int.MaxValue; for example, [1, 2, 7] gives 8.
        /// For an empty list it is the start number passed to the constructor, 1 by default.
        /// </summary>
        public int MaxNum
        {
            get
            {
                if (list.Count > 0)
                {
                    var val = list[list.Count - 1];
                    if (val < int.MaxValue)
                        return val + 1;

                    return int.MaxValue;
                }

                return m_initNum;
            }
        }

        public int LastNum
        {
            get
            {
                return m_lastNum;
            }
        }

        public void Clear()
        {
            // Keeps the start number, CurrNum and IsUpdated; only the stored numbers and LastNum
            // are reset.
            Init(m_initNum);
        }

        public int Add(int num, bool withCheck)
        {
            if (withCheck)
            {
                return Add(num);
            }
            else
            {
                // -1 is refused, as is any duplicate, and -1 is returned in both cases.
                if ((num != -1) && !dict.Contains(num))
                {
                    dict.Add(num);
                    list.Add(num);
                    m_lastNum = num;

                    return num;
                }
                else
                {
                    return -1;
                }
            }
        }

        public int Add(int num)
        {
            // Refuses int.MaxValue once MaxNum has reached the cap, with a MaximumReached error.
            if ((num == int.MaxValue) && (this.MaxNum == int.MaxValue))
            {
                throw new ObbenixException(string.Format("Maximum value '{0}' reached", num), TzCommandError.MaximumReached);
            }
            var maxNum = this.MaxNum;
            // Any zero or negative request means "next number": for example, with [1, 2, 3] it
            // stores and returns 4.
            if (num <= 0)
            {
                dict.Add(maxNum);
                list.Add(maxNum);
                m_lastNum = maxNum;
                return maxNum;
            }
            // A number above MaxNum can be appended directly, because the list stays ascending.
            if (num > maxNum)
            {
                dict.Add(num);
                list.Add(num);
                m_lastNum = num;
                return num;
            }
            return (AddCore(ref num));
        }

        /// <summary>
        /// Retries FindPos until it stops reporting a hit; each hit has already bumped num by one.
        /// Example: for [1, 2, 3, 5], Add(2) hits 2, then 3, then inserts 4 at index 3 and returns
        /// 4.
        /// </summary>
        private int AddCore(ref int num)
        {
            int foundIndex = -1;
            while (foundIndex == -1)
            {
                foundIndex = FindPos(ref num, 0, list.Count);
            }

            dict.Add(num);
            list.Insert(foundIndex, num);

            m_lastNum = num;
            return num;
        }

        /// <summary>
        /// Predicts a number without storing anything. Below the start number it answers MaxNum, at
        /// or above MaxNum it answers num itself, and otherwise it walks past taken values the same
        /// way AddCore does.
        /// </summary>
        public int TryAdd(int num)
        {
            var maxNum = MaxNum;
            if (num < m_initNum)
            {
                return maxNum;
            }
            if (num >= maxNum)
            {
                return num;
            }

            int foundIndex = -1;
            while (foundIndex == -1)
            {
                foundIndex = FindPos(ref num, 0, list.Count);
            }

            return num;
        }

        /// <summary>
        /// Binary search over the half-open index range [startIndex, stopIndex). It returns the
        /// insertion index when num is absent. When num is present, it increments num and returns
        /// -1, so the caller searches again.
        /// </summary>
        private int FindPos(ref int num, int startIndex, int stopIndex)
        {
            if (startIndex == stopIndex)
            {
                return startIndex;
            }

            int middleIndex = (stopIndex + startIndex) / 2;
            int middleVal = list[middleIndex];
            if (num < middleVal)
            {
                return FindPos(ref num, startIndex, middleIndex);
            }
            else if (num > middleVal)
            {
                return FindPos(ref num, middleIndex + 1, stopIndex);
            }
            else
            {
                num++;
                return -1;
            }
        }
    }
}

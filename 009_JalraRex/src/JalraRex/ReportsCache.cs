/*
 * Loads DataSets from XML on first request and caches them by file name; repeat requests return
 * the same instance until Clear, and both members lock TzSQLHelper.syncReportsCache.
 */
using System.Collections.Generic;
using System.Data;

namespace JalraRex
{
    internal class ReportsCache
    {
        /// <summary>
        /// Keys ignore case, so "A.xml" and "a.xml" share one entry.
        /// </summary>
        private Dictionary<string, DataSet> dictData = new Dictionary<string, DataSet>(System.StringComparer.OrdinalIgnoreCase);

        internal DataSet this[string index]
        {
            get
            {
                DataSet set = null;

                lock (TzSQLHelper.syncReportsCache)
                {
                    if (dictData.ContainsKey(index) == true)
                    {
                        set = dictData[index];
                    }
                    else
                    {
                        set = new DataSet();
                        // If ReadXml throws, nothing is added, so the next lookup retries the
                        // read.
                        set.ReadXml(index);
                        dictData.Add(index, set);
                    }
                }

                return set;
            }
        }

        internal void Clear()
        {
            lock (TzSQLHelper.syncReportsCache)
            {
                dictData.Clear();
            }
        }
    }
}

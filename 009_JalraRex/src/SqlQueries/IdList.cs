using System;
using System.Collections.Generic;
using System.Globalization;

namespace JalraRex
{
    namespace SqlQueries
    {
        static class IdList
        {
            // keeps only whole numbers of a comma separated id list, so it can be put into an IN clause
            internal static string Sanitize(string idList)
            {
                if (idList == null)
                {
                    return "-1";
                }
                List<string> ids = new List<string>();
                foreach (string item in idList.Split(','))
                {
                    long id;
                    if (long.TryParse(item.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out id))
                    {
                        ids.Add(id.ToString(CultureInfo.InvariantCulture));
                    }
                }
                return ids.Count == 0 ? "-1" : string.Join(",", ids);
            }
        }
    }
}

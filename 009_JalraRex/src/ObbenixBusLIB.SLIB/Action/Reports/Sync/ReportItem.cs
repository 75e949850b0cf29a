/*
 * Immutable description of a report for syncing: an id, a name, a numeric type and a hash.
 */
using System;

namespace JalraRex.Action.Reports.Sync
{
    public class ReportItem
    {
        public ReportItem(Guid id, string name, int type, string hash)
        {
            Id = id;
            Name = name;
            Hash = hash;
            Type = type;
        }

        public Guid Id { get; }

        public string Name { get; }

        public int Type { get; }

        public string Hash { get; }

        /// <summary>
        /// Type 3 and name "Sales" give "3-sales"; Name must not be null when this is read.
        /// </summary>
        public string UniqueName => $"{Type}-{Name.ToLower()}";
    }
}

/*
 * Describes one chart of accounts with its name, master flag, creation date and top-level items.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Obbenix.Core.Migration.Model.Coas
{
    public class Coa
    {
        public Coa(string name, bool isMaster, DateTime creationDate, IEnumerable<CoaItem> coaItems = null)
        {
            Name = name;
            IsMaster = isMaster;
            CreationDate = creationDate;
            // The incoming sequence is copied into a new list, so later changes to the caller's
            // collection do not show here. A null argument leaves CoaItems empty rather than null.
            CoaItems = coaItems?.ToList();
            if (CoaItems == null)
            {
                CoaItems = new List<CoaItem>();
            }
        }

        public string Name { get; }
        public bool IsMaster { get; }
        public DateTime CreationDate { get; }
        public List<CoaItem> CoaItems { get; }
    }
}

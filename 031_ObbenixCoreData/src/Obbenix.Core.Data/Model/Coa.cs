/*
 * Holds one named Coa record with its CoaTreeView entries; creationDate takes DateTime.Now when
 * the instance is built, and CoaTreeViews stays null until assigned.
 */
using System;
using System.Collections.Generic;

namespace Obbenix.Core.Data.Model
{
    public class Coa
    {
        #region Properties

        public int coaID { get; set; }
        public int clientFID { get; set; }
        public bool isMaster { get; set; }
        public string name { get; set; } = string.Empty;
        public DateTime creationDate { get; set; } = DateTime.Now;
        public ICollection<CoaTreeView> CoaTreeViews { get; set; }

        #endregion Properties
    }
}

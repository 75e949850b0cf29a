/*
 * Holds one CoaTreeView entry under a Coa, with parentID and groupID numbers, display text, layout
 * flags and optional Account and Coa objects.
 */
using System;
using System.Security.Cryptography;

namespace Obbenix.Core.Data.Model
{
    public class CoaTreeView
    {
        #region Properties

        public int coaTreeViewID { get; set; }
        public int coaFID { get; set; }
        /// <summary>
        /// Nullable, yet a new instance holds -1 rather than null, so code looking for a missing
        /// account can meet either -1 or null.
        /// </summary>
        public int? accountFID { get; set; } = -1;
        public int accAreaFID { get; set; }
        public int parentID { get; set; }
        public int groupID { get; set; }
        public int compareFID { get; set; }
        public string code { get; set; } = string.Empty;
        public string name { get; set; } = string.Empty;
        public string name2 { get; set; } = string.Empty;
        public string remarks { get; set; } = string.Empty;
        /// <summary>
        /// A byte, so type can only hold 0 to 255.
        /// </summary>
        public byte type { get; set; }
        public int linesBefore { get; set; }
        public bool name2usage { get; set; }
        public bool isInvisible { get; set; }
        public bool pageBefore { get; set; }
        public bool isCredit { get; set; }
        /// <summary>
        /// Set to local DateTime.Now at construction, not at save, so it keeps that time unless
        /// code assigns a new one.
        /// </summary>
        public DateTime modifyDate { get; set; } = DateTime.Now;
        public int userFID { get; set; }
        public bool noAccBalance { get; set; }
        /// <summary>
        /// Account and Coa stay null until assigned, and this class does not keep accountFID or
        /// coaFID in step with them.
        /// </summary>
        public Account Account { get; set; }
        public Coa Coa { get; set; }

        #endregion Properties
    }
}

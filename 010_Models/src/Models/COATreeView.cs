/*
 * Builds a tree in which each COATreeView node holds its own children, an optional Account, and
 * balance and budget figures; AccountArea is a separate flat record.
 */
using System.Collections.Generic;

namespace NorteNix.Models
{
    public class COATreeView
    {
        /// <summary>
        /// Gives every foreign id -1 instead of the int default 0, while type and linesBefore stay
        /// at 0.
        /// </summary>
        public COATreeView()
        {
            id = -1;
            coaFID = -1;
            accountFID = -1;
            accAreaFID = -1;
            parentID = -1;
            groupID = -1;
            compareFID = -1;
            interestFID = -1;
            liquidityGroupFID = -1;
            depreciationFID = -1;
            capitalPartnerFID = -1;
            privatePartnerFID = -1;

            // The list is created here, so children can be added or walked without a null check
            // unless a caller replaces it with null; a leaf keeps an empty list.
            children = new List<COATreeView>();
        }

        public int id { get; set; }
        public int coaFID { get; set; }
        public int accAreaFID { get; set; }
        public int accountFID { get; set; }
        public int parentID { get; set; }
        public int groupID { get; set; }
        public int compareFID { get; set; }
        public int type { get; set; }
        public string code { get; set; }
        public string name { get; set; }
        public string name2 { get; set; }
        public string remarks { get; set; }

        /// <summary>
        /// Nodes nest through this list to any depth; parentID and groupID are plain ints beside
        /// it, and nothing here keeps them in step with the list.
        /// </summary>
        public IList<COATreeView> children { get; set; }

        public decimal balance { get; set; }
        public decimal prevBalance { get; set; }
        public decimal balanceCF { get; set; }

        public decimal budget { get; set; }

        public bool isInvisible { get; set; }
        public bool pageBefore { get; set; }
        public int linesBefore { get; set; }
        public bool isCredit { get; set; }
        public int interestFID { get; set; }
        public int liquidityGroupFID { get; set; }
        public int depreciationFID { get; set; }
        public int capitalPartnerFID { get; set; }
        public int privatePartnerFID { get; set; }
        public bool name2Usage { get; set; }
        public bool noAccBalance { get; set; }
        /// <summary>
        /// Starts null, because the constructor leaves it unset.
        /// </summary>
        public Account account { get; set; }
    }

    public class AccountArea
    {
        public int id { get; set; }
        public string name { get; set; }
        public bool balanceOrNominal { get; set; }
    }
}

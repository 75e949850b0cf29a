/*
 * Carries one row through TzTreeBuilder. Its readonly identity is its ID, the groupID of the frond
 * it sits in, the prevID of its preceding sibling, and the source row in tag; the other values are
 * updated by the builder. These values are public fields rather than properties because Process
 * passes them by ref.
 */
namespace IxtaVik
{
	public class TzTreeLeaf
	{
		public readonly int ID;
		public readonly int groupID;
		public readonly int prevID;
		public readonly object tag;

		public int level;
		public decimal balance;
		public decimal prevBalance;
        public decimal debitAmount;
        public decimal creditAmount;
        public decimal balanceCF;
		public bool isInvisible;
		public bool state;
		public bool isEmpty;

		public TzTreeLeaf(int ID, int groupID, int prevID,
			decimal balance, decimal prevBalance, decimal debitAmount, decimal creditAmount, decimal balanceCF,
			bool isInvisible, bool state, bool isEmpty,
			object tag)
		{
			this.ID = ID;
			this.groupID = groupID;
			this.prevID = prevID;
			this.tag = tag;

			this.balance = balance;
			this.prevBalance = prevBalance;
            this.debitAmount = debitAmount;
            this.creditAmount = creditAmount;
            this.balanceCF = balanceCF;
			this.isInvisible = isInvisible;
			this.state = state;
			this.isEmpty = isEmpty;
		}
	}
}

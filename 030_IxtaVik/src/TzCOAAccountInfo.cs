/*
 * Defines an account in the chart of accounts. The constructor sets tableName to "Account", and
 * InitFields declares the account's foreign keys, opening balances and posting flags, then makes
 * accountID the identifier.
 */
namespace IxtaVik
{
	/// <summary>
	/// Summary description for COAAccountInfo.
	/// </summary>
	public class TzCOAAccountInfo : TzInfo
	{
		#region Constructors
		public TzCOAAccountInfo()
		{ 
			tableName = "Account";
		}
		#endregion

		#region InitFields
		protected override void InitFields()
		{
			base.InitFields();
			AddField("accountID", typeof(int), -1);
			AddField("accTypeFID", typeof(int), -1);
			AddField("currencyFID", typeof(int), -1);
			AddField("vatFID", typeof(int), -1);
			AddField("costCenterFID", typeof(int), -1);
			// Both opening balances start at 0, and the five flags below all start false.
			AddField("startingBalance", typeof(decimal), 0);
			AddField("startingBalanceFC", typeof(decimal), 0);
			AddField("isMoneyAcc", typeof(bool), false);
			AddField("isCcRequired", typeof(bool), false);
			AddField("noAccDetails", typeof(bool), false);
			AddField("noZeroPrint", typeof(bool), false);
			AddField("noDirectPosting", typeof(bool), false);

			SetID("accountID");
		}
		#endregion
	}
}

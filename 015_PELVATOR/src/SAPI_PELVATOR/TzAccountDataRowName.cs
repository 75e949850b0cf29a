/*
 * Defines an account row whose fields are registered in InitFields: integer references default to
 * -1, text fields to empty, the currency rate to 1 and the balance to 0, with accountID set as the
 * row's identifier. ToString then shows the row as code and name.
 */
using IxtaVik;

namespace PelvaTor
{
  /// <summary>
  /// Account data row with name
  /// </summary>
	public class TzAccountDataRowName : TzInfo
	{

    /// <summary>
    /// Empty constructor
    /// </summary>
		public TzAccountDataRowName() 
		{
		}


    protected override void InitFields()
    {
      // Base fields are registered first, then the account fields are added on top.
      base.InitFields();
      AddField("accountID", typeof(int), -1);
      AddField("currencyFID", typeof(int), -1);
      AddField("accTypeFID", typeof(int), -1);
      AddField("vatFID", typeof(int), -1);
      AddField("costCenterFID", typeof(int), -1);
      AddField("code", typeof(string), string.Empty);
      AddField("name", typeof(string), string.Empty);
      AddField("accTypeName", typeof(string), string.Empty);
      AddField("currencyCode", typeof(string), string.Empty);
      AddField("currencyRate", typeof(decimal), 1);
      AddField("currencyUnit", typeof(string), string.Empty);
      AddField("balance", typeof(decimal), 0);
      AddField("isMoneyAcc", typeof(bool), false);
      AddField("accAreaFID", typeof(int), -1);
      // Called after accountID has been added, so the identifier names a registered field.
      SetID("accountID");
    }

    /// <summary>
    /// Return account with name
    /// </summary>
    /// <returns></returns>
    public override string ToString()
    {
      // Both parts are trimmed, so code "100 " and name "Cash" give "100 - Cash".
      return this["code"].StringTrimValue + " - " + this["name"].StringTrimValue;
    }
  }

}

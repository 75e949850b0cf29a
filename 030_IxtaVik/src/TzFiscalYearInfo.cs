using System;

namespace IxtaVik
{
	/// <summary>
	/// Summary description for FiscalYearInfo.
	/// </summary>
	public class TzFiscalYearInfo : TzInfo
	{
		#region Constructors
		/// <summary>
		/// Initializes a new instance of the TzFiscalYearInfo class
		/// </summary>
		public TzFiscalYearInfo()
		{ }
		#endregion
 
		#region InitFields
		protected override void InitFields()
		{
			base.InitFields();
			AddField("fiscalYearID", typeof(int), -1);
			AddField("name", typeof(string), string.Empty);
			AddField("dateFrom", typeof(DateTime), DateTime.MinValue);
			AddField("dateUntil", typeof(DateTime), DateTime.MinValue);
			AddField("docdateFrom", typeof(DateTime), DateTime.MinValue);
			AddField("docdateUntil", typeof(DateTime), DateTime.MinValue);
			AddField("closedFlag", typeof(bool), false);
			AddField("resultAccountFID", typeof(int), -1);

			SetID("fiscalYearID");
		}
		#endregion

		/// <summary>
		/// Тostring is for populating combo box
		/// </summary>
		/// <returns></returns>
		public override string ToString()
		{
			return this["name"].StringTrimValue;
		}
	}
}

namespace IxtaVik
{
	/// <summary>
	/// Summary description for TzCOACompareInfo.
	/// </summary>
	public class TzCOACompareInfo : TzInfo
	{
		#region Constructors
		public TzCOACompareInfo()
		{
			tableName = "Compare";
		}
		#endregion

		#region InitFields
		protected override void InitFields()
		{
			base.InitFields();
			AddField("coaTreeViewID" , typeof(int), -1);
			AddField("code" , typeof(string), "");
			AddField("name" , typeof(string), "");

			SetID("coaTreeViewID");
		}
		#endregion

		/// <summary>
		/// Тostring is for populating combo box
		/// </summary>
		/// <returns></returns>
		public override string ToString()
		{
			return this["code"].StringTrimValue + " - " + this["name"].StringTrimValue;
		}
	}
}

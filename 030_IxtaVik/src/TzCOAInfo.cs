namespace IxtaVik
{
	/// <summary>
	/// Summary description for COAInfo.
	/// </summary>
	public class TzCOAInfo : TzInfo
	{
		#region Constructors
		public TzCOAInfo()
		{ }
		#endregion

		#region InitFields
		protected override void InitFields()
		{
			base.InitFields();
			AddField("coaID", typeof(int), -1);
			AddField("name", typeof(string), string.Empty);
			AddField("isMaster", typeof(bool), false);
			SetID("coaID");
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

namespace IxtaVik
{
	/// <summary>
	/// Summary description for LinkAccountInfo.
	/// </summary>
	public class TzLinkAccountInfo : TzInfo
	{
		#region Properties

		#endregion

		#region Constructors

		public TzLinkAccountInfo()
		{ }
		#endregion

		#region InitFields
		protected override void InitFields()
		{
			base.InitFields();

			//add properties/getters/setters
			AddField("accountFID" , typeof(int), -1);
			AddField("code" , typeof(string), string.Empty);
			AddField("name" , typeof(string), string.Empty);

			SetID("accountFID");
		}
		#endregion

		/// <summary>
		/// Тostring is for populating combo box
		/// </summary>
		/// <returns></returns>
		public override string ToString()
		{
			return this["code"].StringTrimValue;
		}
	}
}

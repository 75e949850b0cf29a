namespace IxtaVik
{
	/// <summary>
	/// Summary description for TzCOAViewInfo.
	/// </summary>
	public class TzCOAViewInfo : TzInfo
	{
		#region Constructors
		public TzCOAViewInfo()
		{ }
		#endregion

		#region InitFields
		protected override void InitFields()
		{
			base.InitFields();
			AddField("coaViewID", typeof(int), -1);
			AddField("coaFID", typeof(int), -1);
			AddField("name", typeof(string), string.Empty);
			SetID("coaViewID");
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

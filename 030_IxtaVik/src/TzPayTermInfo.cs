namespace IxtaVik
{
	/// <summary>
	/// Summary description for PayTermInfo.
	/// </summary>
	public class TzPayTermInfo : TzInfo
	{
		#region Properties
		
		#endregion

		#region Constructors

		/// <summary>
		/// Initializes a new instance of the TzPayTermInfo class
		/// </summary>
		public TzPayTermInfo()
		{ }
		#endregion

		#region InitFields
		protected override void InitFields()
		{
			base.InitFields();

			//add properties/getters/setters
			AddField("payTermID" , typeof(int), -1);
			AddField("code" , typeof(string), string.Empty);
			AddField("description" , typeof(string),  string.Empty);
			AddField("dueDays" , typeof(int),  -1);
			AddField("isDefault" , typeof(bool),  false);

			SetID("payTermID");
		}
		#endregion

		/// <summary>
		/// Тostring is for populating combo box
		/// </summary>
		/// <returns></returns>
		public override string ToString()
		{
			return this["description"].StringTrimValue;
		}
	}
}

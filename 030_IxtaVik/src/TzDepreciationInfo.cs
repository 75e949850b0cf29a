using System;


namespace IxtaVik
{
	/// <summary>
	/// Summary description for DepreciationInfo.
	/// </summary>
	/// 
	public class TzDepreciationInfo : TzInfo
	{
		#region Constructors
		public TzDepreciationInfo()
		{ }
		#endregion

		#region InitFields
		protected override void InitFields()
		{
			base.InitFields();
			AddField("depreciationID", typeof(int), -1);
			AddField("name", typeof(string), String.Empty);
			AddField("rate", typeof(decimal), 0);
			SetID("depreciationID");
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

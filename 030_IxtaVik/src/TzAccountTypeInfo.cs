using System;


namespace IxtaVik
{
	/// <summary>
	/// Summary description for AccountTypeInfo.
	/// </summary>
	public class TzAccountTypeInfo : TzInfo
	{
		#region Constructors
		public TzAccountTypeInfo()
		{ }

		#endregion

		#region InitFields
		protected override void InitFields()
		{
			base.InitFields();
			AddField("accTypeID", typeof(Int32), -1);
			AddField("name", typeof(string), string.Empty);
			AddField("locName", typeof(string), string.Empty);

			SetID("accTypeID");
		}
		#endregion

		/// <summary>
		/// Тostring is for populating combo box
		/// </summary>
		/// <returns></returns>
		public override string ToString()
		{
			return this["locName"].StringTrimValue;
		}
	}
}

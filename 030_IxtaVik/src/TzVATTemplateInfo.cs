using System;

namespace IxtaVik
{
	/// <summary>
	/// Summary description for TzVATTemplateInfo.
	/// </summary>
	public class TzVATTemplateInfo : TzInfo
	{
		#region Constructors
		public TzVATTemplateInfo()
		{ }
		#endregion

		#region InitFields
		protected override void InitFields()
		{
			base.InitFields();
			AddField("vatID", typeof(Int32), -1);
			AddField("code", typeof(string), string.Empty);
			SetID("vatID");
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

using System;


namespace IxtaVik
{
	/// <summary>
	/// Summary description for PeriodInfo.
	/// </summary>
	public class TzPeriodInfo : TzInfo
	{
		#region Properties

		#endregion

		#region Constructors

		/// <summary>
		/// Initializes a new instance of the TzPeriodInfo class
		/// </summary>
		public TzPeriodInfo()
		{ }
		#endregion

		#region InitFields
		protected override void InitFields()
		{
			base.InitFields();

			//add properties/getters/setters
			AddField("periodID", typeof(int), -1);
			AddField("name" , typeof(string), string.Empty);
			AddField("dateFrom" , typeof(DateTime), DateTime.Now);
			AddField("dateUntil" , typeof(DateTime), DateTime.Now);
			
			SetID("periodID");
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

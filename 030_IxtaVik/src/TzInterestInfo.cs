/*
 * A plain id-and-name pair with public fields that does not derive from TzInfo. ToString returns
 * name untrimmed, and returns null if the constructor was given null.
 */
namespace IxtaVik
{
	/// <summary>
	/// Summary description for TzInterestInfo.
	/// </summary>
	public class TzInterestInfo
	{
		#region Constructors
		public TzInterestInfo()
		{ }

		public TzInterestInfo(int interestID, string name)
		{
			this.interestID = interestID;
			this.name = name;
		}
		#endregion

		#region Properties
		public int interestID = -1;
		public string name = "";
		#endregion

		#region Methods
		public override string ToString()
		{
			return name;
		}
		#endregion
	}
}

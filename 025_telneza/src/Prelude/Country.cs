/*
 * Country row with code and name. ToString gives "CH - Switzerland" for Code "CH" and Name
 * "Switzerland", and a null part prints as empty.
 */
using System.Runtime.InteropServices;

namespace TelneZa
{
	[ClassInterface(ClassInterfaceType.None)]
	[Guid("AF74DDF8-69BB-4CD2-820A-80AA5F7CAD79")]
	[ComVisible(true)]
	[Map("Country")]
	public class Country : TzDataRow<int>, ICountry
	{
		#region Properties
		[Map("countryID")]	public override int ID { get { return base.ID; } set { base.ID = value; } }
		[Map("code")]		public string Code{ get; set; }
		[Map("name")]		public string Name{ get; set; }

		#endregion 
		
		#region Methods
		
		public override string ToString()
		{
			return Code + " - " + Name;
		}
		#endregion
	}
}

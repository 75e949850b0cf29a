/*
 * One share line between a master and a child cost center, carrying the child's code and name next
 * to its percentage.
 */
using System.Runtime.InteropServices;

namespace TelneZa
{
	[ClassInterface(ClassInterfaceType.None)]
	[Guid("8C4561AC-208A-4EA8-9561-9EE489CE378A")]
	[ComVisible(true)]
	[Map("CostCenterMethod")]
	public class CostCenterMethod : TzDataRow<int>, ICostCenterMethod
	{
		#region Properties
		[Map("costCenterMethodID")]		public override int ID { get { return base.ID; } set { base.ID = value; } }
		[Map("costCenterMasterFID")]	public int MasterFID { get; set; }
		[Map("costCenterChildFID")]		public int ChildFID { get; set; }
		[Map("percentage")]				public decimal Percentage { get; set; }
		[Map("costCenterChildCode")]	public string ChildCode { get; set; }
		[Map("costCenterChildName")]	public string ChildName { get; set; }

		#endregion
		
		
		#region Methods
		
		/// <summary>
		/// Percentage is formatted with the current culture, so 25.5 for child "CC2" shows as "CC2:
		/// 25.5%" or "CC2: 25,5%" depending on that culture.
		/// </summary>
		public override string ToString()
		{
			return ChildCode + ": " + Percentage.ToString() + "%";
		}
		#endregion
	}
}

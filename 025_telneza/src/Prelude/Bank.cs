/*
 * Bank row holding code, name, postal details and the SWIFT code, all kept as plain strings with
 * no format checks. ToString joins code and name, so Code "B1" and Name "Central" give "B1 -
 * Central".
 */
using System.Runtime.InteropServices;

namespace TelneZa
{
	[ClassInterface(ClassInterfaceType.None)]
	[Guid("FD010AD5-C490-4412-85F1-9BE4F1C823FA")]
	[ComVisible(true)]
	[Map("Bank")]
	public class Bank : TzDataRow<int>, IBank
	{
		#region Properties

		[Map("bankID")]		public override int ID { get { return base.ID; } set { base.ID = value; } }
		[Map("code")]		public string Code { get; set; }
		[Map("name")]		public string Name { get; set; }
		[Map("address")]	public string Address { get; set; }
		[Map("bankPC")]		public string BankPC { get; set; }
		[Map("city")]		public string City { get; set; }
		[Map("postAddress")]public string PostAddress { get; set; }
		[Map("swift")]		public string Swift { get; set; }
		[Map("zipCode")]	public string ZipCode { get; set; }

		#endregion

		#region Methods
		
		public override string ToString()
		{
			return Code + " - " + Name;
		}
		#endregion
	}
}

/*
 * Account area row with an ID, a name and a BalanceOrNominal flag. ToString returns the name
 * alone, so a null Name gives null.
 */
using System.Runtime.InteropServices;

namespace TelneZa
{
	[ClassInterface(ClassInterfaceType.None)]
	[Guid("D159D89E-835F-4257-A91A-7ABDC7134DEE")]
	[ComVisible(true)]
	[Map("AccountArea")]
	public class AccountArea : TzDataRow<int>, IAccountArea
	{
		#region Properties

		[Map("accAreaID")]
		public override int ID { get { return base.ID; } set { base.ID = value; } }
		[Map("balanceOrNominal")]
		public bool BalanceOrNominal { get; set; }
		[Map("name")]
		public string Name { get; set; }

		#endregion

		#region Methods
		
		public override string ToString()
		{
			return Name;
		}

		#endregion
	}
}

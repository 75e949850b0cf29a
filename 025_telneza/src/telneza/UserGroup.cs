using System;
using System.Runtime.InteropServices;

namespace TelneZa
{
	/// <summary>
	/// Benutzergruppe (Tabelle "UserGroup" der Antwort auf CMD_USER_GET_ALL).
	/// </summary>
	[ClassInterface(ClassInterfaceType.None)]
	[ComVisible(true)]
	[Map("UserGroup")]
	public class UserGroup : TzDataRow<int>, IUserGroup
	{
		#region Properties

		[Map("userGroupID")]	public override int ID { get { return base.ID; } set { base.ID = value; } }
		[Map("name")]			public string Name { get; set; }
		[Map("description")]	public string Description { get; set; }
		[Map("isSystem")]		public bool IsSystem { get; set; }

		#endregion
	}
}

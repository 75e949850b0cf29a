/*
 * Wraps a user group row with an id reachable only through IUserGroup, a trimmed name and
 * description, and an IsSystem flag. Each property reads and writes a UserGroup table column
 * through the row indexer.
 */
using System;
using System.Runtime.InteropServices;
using IxtaVik;
namespace DradaVel
{
	[Guid("13E39485-D2EA-4567-A157-BB1D9136D749")]
	[ClassInterface(ClassInterfaceType.None)]
	[ComVisible(true)]
	public class UserGroup : TzDataRow, IUserGroup
	{
		public UserGroup()
			: base(TzTable.UserGroup)
		{
		}

		#region IUserGroup Members

		int IUserGroup.ID
		{
			get { return this[TzUserGroupFilter.userGroupID].IntValue; }
			set { this[TzUserGroupFilter.userGroupID].Value = value; }
		}
		public string Name
		{
			get { return this[TzUserGroupFilter.name].StringTrimValue; }
			set { this[TzUserGroupFilter.name].Value = value; }
		}
		public string Description
		{
			get { return this[TzUserGroupFilter.description].StringTrimValue; }
			set { this[TzUserGroupFilter.description].Value = value; }
		}

		public bool IsSystem
		{
			get { return this[TzUserGroupFilter.isSystem].BooleanValue; }
			set { this[TzUserGroupFilter.isSystem].Value = value; }
		}
		#endregion
	}
}

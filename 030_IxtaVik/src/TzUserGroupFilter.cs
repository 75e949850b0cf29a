using System;

namespace IxtaVik {
	[TzSetupTable(TzTable.UserGroup)]
	public enum TzUserGroupFilter {
		[TzField("userGroupID", TzFieldType.Integer1m)]
		userGroupID = 0,
		[TzField("name", TzFieldType.String, 1, 20)]
		[TzCoincedenceField]
		name = 1,
		[TzField("isSystem", TzFieldType.False)]
		isSystem = 2,
		[TzField("sar", TzFieldType.String)]
		sar = 3,
		[TzField("description", TzFieldType.String, 0, 128)]
		description = 4,
		[TzField("syncTime", TzFieldType.SqlDateMin)]
		syncTime = 5,

		#region Aliasnamen (009_JalraRex)
		// Namen, unter denen 009_JalraRex die Spalten anspricht
		Name = name,
		UserGroupID = userGroupID,
		SAR_val = sar,
		ID = userGroupID,
		SaR = sar,
		Description = description,
		IsSystem = isSystem,
		SAR = sar,
		UserGroup = userGroupID,
		// TzUserGroupManager: Kurzname, unter dem die Gruppe gesucht wird
		Abbreviation = name,
		#endregion
		#region Aliasnamen (026_clib)
		// Gruppenliste der Benutzerverwaltung: Systemgruppen (Vorlagen) sind nicht änderbar
		templateForbidden = isSystem,
		// Rechtemaske (TzFormRights): die Rechte der Gruppe
		Query_Access = sar,
		#endregion
	}

	[TzSetupTable(TzTable.UserGroup, true)]
	public enum TzUserGroupFrnFilter {
		[TzField("locDescription", TzFieldType.String, TzCriteriaFilter.userGroupDescription)]
		locDescription = 0,
		[TzField("licenseCode", TzFieldType.String, false)]
		licenseCode = 1,
		[TzField("dbID", TzFieldType.String, false)]
		dbID = 2,
		[TzField("syncNeeded", TzFieldType.False, false)]
		syncNeeded = 3,
		[TzField("isNew", TzFieldType.False, false)]
		isNew = 4,
		[TzField("templateGroupName", TzFieldType.String, false)]
		templateGroupName = 5,

		#region Aliasnamen (009_JalraRex)
		// Namen, unter denen 009_JalraRex die Spalten anspricht
		Description = locDescription,
		IsNew = isNew,
		DBID = dbID,
		// TzUserGroupManager: ID der Datenbank, aus der die Gruppe stammt
		FremdID = dbID,
		// bllSaveUserGroup: Gruppe, deren Rechte eine neue Gruppe übernimmt
		ClonedUserGroupName = templateGroupName,
		#endregion
		#region Aliasnamen (026_clib)
		// Gruppenliste der Benutzerverwaltung: übersetzte Beschreibung der Systemgruppen
		frn_text = locDescription,
		#endregion
	}
}

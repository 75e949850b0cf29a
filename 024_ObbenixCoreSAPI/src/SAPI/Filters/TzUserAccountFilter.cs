using ObbenixLogLib;

namespace IxtaVik
{
	/// <summary>Record-/Table filter for filtering instances of <see cref="TzRecord"/>, that are located in the database table 'db_users'.</summary><remarks>Auto-generated summary.</remarks>
	[TzSetupTable(TzTable.UserAccount)]
	public enum TzUserAccountFilter // : int
	{
		/// <summary>Filter for a 'userID' field of type 'integer'.</summary>
		[TzField("userID", TzFieldType.Integer1m)]
		userID,

		/// <summary>Filter for a 'userGroupFID' field of type 'integer'.</summary>
		[TzField("userGroupFID", TzFieldType.Integer1m)]
		[TzJoin(TzUserGroupFilter.userGroupID)]
		userGroupFID,

		/// <summary>Filter for a 'currLocLanguageFID' field of type 'integer'.</summary>
		[TzField("currLocLanguageFID", TzFieldType.Integer1m)]
		currLocLanguageFID,

		/// <summary>Filter for a 'name' field of type 'string'.</summary>
		[TzLocalization(510139, "name")]
		[TzField("name", TzFieldType.String, 1, 30)]
		name,

		/// <summary>Filter for a 'login' field of type 'string'.</summary>
		[TzCoincedenceField()]
		[TzField("login", TzFieldType.String, 1, 30)]
		login,

		/// <summary>Filter for a 'passHash' field of type 'string'.</summary>
		[TzSecurityField()]
		[TzField("passHash", TzFieldType.String, 64, 64)]
		passHash,

		/// <summary>Filter for a 'salt' field of type 'varBinary'.</summary>
		[TzSecurityField()]
		[TzField("salt", TzFieldType.VarBinary, 20, 0)]
		salt,

		/// <summary>Filter for a 'config' field of type 'array'.</summary>
		[TzSecurityField()]
		[TzField("config", TzFieldType.Array)]
		config,

		/// <summary>Filter for a 'sspi' field of type 'bool'.</summary>
		[TzField("sspi", TzFieldType.False)]
		sspi,

		/// <summary>Filter for a 'useGroupLicense' field of type 'bool'.</summary>
		[TzField("useGroupLicense", TzFieldType.False)]
		useGroupLicense,

		/// <summary>Filter for a 'isMobileUser' field of type 'bool'.</summary>
		[TzField("isMobileUser", TzFieldType.False)]
		isMobileUser,

		/// <summary>Filter for a 'isInactive' field of type 'bool'.</summary>
		[TzField("isInactive", TzFieldType.False)]
		isInactive,

		/// <summary>Filter for a 'isAutoAssign' field of type 'bool'.</summary>
		[TzField("isAutoAssign", TzFieldType.False)]
		isAutoAssign,

		/// <summary>Filter for a 'installCode' field of type 'string'.</summary>
		[TzSecurityField()]
		[TzField("installCode", TzFieldType.String, 0, 60)]
		installCode,

		/// <summary>Filter for a 'computerName' field of type 'string'.</summary>
		[TzSecurityField()]
		[TzField("computerName", TzFieldType.String, 0, 256)]
		computerName,

		/// <summary>Filter for a 'licenseKey' field of type 'string'.</summary>
		[TzSecurityField()]
		[TzField("licenseKey", TzFieldType.String, 0, 60)]
		licenseKey,

		/// <summary>Filter for a 'licenseName' field of type 'string'.</summary>
		[TzSecurityField()]
		[TzField("licenseName", TzFieldType.String, 0, 256)]
		licenseName,

		/// <summary>Filter for a 'isAPIUser' field of type 'bool'.</summary>
		[TzField("isAPIUser", TzFieldType.False)]
		isAPIUser,

		/// <summary>Filter for a 'loginTime' field of type 'sqlDateMin'.</summary>
		[TzField("loginTime", TzFieldType.SqlDateMin)]
		loginTime,

		/// <summary>Filter for a 'certThumbprint' field of type 'string'.</summary>
		[TzSecurityField()]
		[TzField("certThumbprint", TzFieldType.String)]
		certThumbprint,

		/// <summary>Filter for a 'street' field of type 'string'.</summary>
		[TzField("street", TzFieldType.String, 0, 36)]
		street,

		/// <summary>Filter for a 'zipCode' field of type 'string'.</summary>
		[TzField("zipCode", TzFieldType.String, 0, 22)]
		zipCode,

		/// <summary>Filter for a 'city' field of type 'string'.</summary>
		[TzField("city", TzFieldType.String, 0, 22)]
		city,

		/// <summary>Filter for a 'country' field of type 'string'.</summary>
		[TzField("country", TzFieldType.String, 0, 30)]
		country,

		/// <summary>Filter for a 'businessEMail' field of type 'string'.</summary>
		[TzField("businessEMail", TzFieldType.String, 0, 60)]
		businessEMail,

		/// <summary>Filter for a 'businessEMail2' field of type 'string'.</summary>
		[TzField("businessEMail2", TzFieldType.String, 0, 60)]
		businessEMail2,

		/// <summary>Filter for a 'privateEMail' field of type 'string'.</summary>
		[TzField("privateEMail", TzFieldType.String, 0, 60)]
		privateEMail,

		/// <summary>Filter for a 'businessPhone' field of type 'string'.</summary>
		[TzField("businessPhone", TzFieldType.String, 0, 24)]
		businessPhone,

		/// <summary>Filter for a 'mobilePhone' field of type 'string'.</summary>
		[TzField("mobilePhone", TzFieldType.String, 0, 24)]
		mobilePhone,

		/// <summary>Filter for a 'customUserSettings' field of type 'string'.</summary>
		[TzSecurityField()]
		[TzField("customUserSettings", TzFieldType.String)]
		customUserSettings,

		/// <summary>Filter for a 'syncTime' field of type 'sqlDateMin'.</summary>
		[TzField("syncTime", TzFieldType.SqlDateMin)]
		syncTime,

		/// <summary>Filter for a 'isWebUser' field of type 'bool'.</summary>
		[TzField("isWebUser", TzFieldType.False)]
		isWebUser,

		/// <summary>Filter for a 'isObbenixUser' field of type 'bool'.</summary>
		[TzField("isObbenixUser", TzFieldType.True)]
		isObbenixUser,
	}

	/// <summary>Filter for combination of fields from <see cref="TzUserAccount"/> or joined or combined
	/// tables, which can be referenced only in QueryRecordTable(), ExportTable() and
	/// ReportQuery() operations.</summary><remarks>Auto-generated summary.</remarks>
	[TzSetupTable(TzTable.UserAccount, true)]
	public enum TzUserAccountFrnFilter // : int
	{
		/// <summary>Foreign key field 'sar' (of type 'integer') of the table 'db_user_groups' of referenced 
		/// record of <see cref="TzUserAccount"/>.</summary>
		[TzReference("sar", TzUserAccountFilter.userGroupFID, TzUserGroupFilter.sar)]
		sar,

		/// <summary>Foreign key field 'name' (of type 'name') of the table 'db_user_groups' of referenced 
		/// record of <see cref="TzUserAccount"/>.</summary>
		[TzReference("userGroupName", TzUserAccountFilter.userGroupFID, TzUserGroupFilter.name)]
		userGroupName,

		/// <summary>Filter for a 'locLanguage' field of type 'string'.</summary>
		[TzField("locLanguage", TzFieldType.String, false)]
		locLanguage,

		/// <summary>Filter for a 'dbID' field of type 'string'.</summary>
		[TzField("dbID", TzFieldType.String, false)]
		dbID,

		/// <summary>Filter for a 'syncNeeded' field of type 'bool'.</summary>
		[TzField("syncNeeded", TzFieldType.False, false)]
		syncNeeded,

		/// <summary>Filter for a 'lastLogin' field of type 'sqlDateMin'.</summary>
		[TzField("lastLogin", TzFieldType.SqlDateMin, false)]
		lastLogin,

		/// <summary>Filter for a 'isLogined' field of type 'bool'.</summary>
		[TzField("isLogined", TzFieldType.False, false)]
		isLogined,

		/// <summary>Filter for a 'ip' field of type 'string'.</summary>
		[TzField("ip", TzFieldType.String, false)]
		ip,

		/// <summary>Filter for a 'netClientFID' field of type 'guid'.</summary>
		[TzField("netClientFID", TzFieldType.Guid, false)]
		netClientFID,

		/// <summary>Filter for a 'isSysLogin' field of type 'bool'.</summary>
		[TzField("isSysLogin", TzFieldType.False, false)]
		isSysLogin,

		/// <summary>Filter for a 'appID' field of type 'string'.</summary>
		[TzField("appID", TzFieldType.String, false)]
		appID,

		/// <summary>Filter for a 'currCertThumbprint' field of type 'string'.</summary>
		[TzField("currCertThumbprint", TzFieldType.String, false)]
		currCertThumbprint,

		/// <summary>Filter for a 'cert' field of type 'array'.</summary>
		[TzField("cert", TzFieldType.Array, false)]
		cert,

		/// <summary>Filter for a 'passwordUser' field of type 'string'.</summary>
		[TzField("passwordUser", TzFieldType.String, false)]
		passwordUser,

		/// <summary>Filter for a 'passwordNew' field of type 'string'.</summary>
		[TzField("passwordNew", TzFieldType.String, false)]
		passwordNew,

		/// <summary>Filter for a 'passwordConfirm' field of type 'string'.</summary>
		[TzField("passwordConfirm", TzFieldType.String, false)]
		passwordConfirm,

		/// <summary>Filter for a 'changePassword' field of type 'bool'.</summary>
		[TzField("changePassword", TzFieldType.False, false)]
		changePassword,

		/// <summary>Filter for a 'currClientGUID' field of type 'guid'.</summary>
		[TzField("currClientGUID", TzFieldType.Guid, false)]
		currClientGUID,

		/// <summary>Filter for a 'useClientTime' field of type 'sqlDateMin'.</summary>
		[TzField("useClientTime", TzFieldType.SqlDateMin, false)]
		useClientTime,

		/// <summary>Filter for a 'currCmd' field of type 'integer'.</summary>
		[TzField("currCmd", TzFieldType.Integer0, false)]
		currCmd,

		/// <summary>Filter for a 'prevCmd' field of type 'integer'.</summary>
		[TzField("prevCmd", TzFieldType.Integer0, false)]
		prevCmd,

		/// <summary>Filter for a 'loginTryCount' field of type 'integer'.</summary>
		[TzField("loginTryCount", TzFieldType.Integer0, false)]
		loginTryCount,

		/// <summary>Filter for a 'loginTryTime' field of type 'sqlDateMin'.</summary>
		[TzField("loginTryTime", TzFieldType.SqlDateMin, false)]
		loginTryTime,
	}

}

/*
 * Wraps a user account row: identity, login, login time, address, mail and phone fields, read
 * trimmed and written as given. Beyond these plain columns, it maps the stored language name to a
 * numeric code and translates the group id to and from UserGroupType. It also accepts a password
 * that cannot be read back, and ToString shows the login.
 */
using System;
using System.Runtime.InteropServices;
using IxtaVik;
namespace DradaVel
{
	[Guid("7F670CD0-C330-4928-A0C6-272366903623")]
	[ClassInterface(ClassInterfaceType.None)]
	[ComVisible(true)]
	public class UserAccount : TzDataRow, IUserAccount
	{
		/// <summary>
		/// Name der Tabelle, in der der Server die Benutzerdaten erwartet
		/// </summary>
		public const string TABLE_NAME = "UserAccount";

		public UserAccount()
			: base(TzTable.UserAccount)
		{
		}

		#region IUserAccount Members

		/// <summary>
		/// The id is reachable only through IUserAccount.
		/// </summary>
		int IUserAccount.ID
		{
			get { return this[TzUserAccountFilter.userID].IntValue; }
			set { this[TzUserAccountFilter.userID].Value = value; }
		}

		public int UserGroupFID
		{
			get { return this[TzUserAccountFilter.userGroupFID].IntValue; }
			set { this[TzUserAccountFilter.userGroupFID].Value = value; }
		}
		public string Name
		{
			get { return this[TzUserAccountFilter.name].StringTrimValue; }
			set { this[TzUserAccountFilter.name].Value = value; }
		}

		public string Login
		{
			get { return this[TzUserAccountFilter.login].StringTrimValue; }
			set { this[TzUserAccountFilter.login].Value = value; }
		}

		public DateTime LoginTime
		{
			get { return this[TzUserAccountFilter.loginTime].DateTimeValue; }
			set { this[TzUserAccountFilter.loginTime].Value = value; }
		}
		public string Street
		{
			get { return this[TzUserAccountFilter.street].StringTrimValue; }
			set { this[TzUserAccountFilter.street].Value = value; }
		}
		public string ZipCode
		{
			get { return this[TzUserAccountFilter.zipCode].StringTrimValue; }
			set { this[TzUserAccountFilter.zipCode].Value = value; }
		}
		public string City
		{
			get { return this[TzUserAccountFilter.city].StringTrimValue; }
			set { this[TzUserAccountFilter.city].Value = value; }
		}
		public string Country
		{
			get { return this[TzUserAccountFilter.country].StringTrimValue; }
			set { this[TzUserAccountFilter.country].Value = value; }
		}
		public string BusinessEMail
		{
			get { return this[TzUserAccountFilter.businessEMail].StringTrimValue; }
			set { this[TzUserAccountFilter.businessEMail].Value = value; }
		}
		public string BusinessEMail2
		{
			get { return this[TzUserAccountFilter.businessEMail2].StringTrimValue; }
			set { this[TzUserAccountFilter.businessEMail2].Value = value; }
		}
		public string PrivateEMail
		{
			get { return this[TzUserAccountFilter.privateEMail].StringTrimValue; }
			set { this[TzUserAccountFilter.privateEMail].Value = value; }
		}
		public string BusinessPhone
		{
			get { return this[TzUserAccountFilter.businessPhone].StringTrimValue; }
			set { this[TzUserAccountFilter.businessPhone].Value = value; }
		}
		public string MobilePhone
		{
			get { return this[TzUserAccountFilter.mobilePhone].StringTrimValue; }
			set { this[TzUserAccountFilter.mobilePhone].Value = value; }
		}
		/// <summary>
		/// Kann von allen zur Gruppe gehörenden Usern gelesen werden.
		/// </summary>
		public string UserGroup
		{
			// Read and written through the TzUserAccountFrnFilter key set, separate from the
			// UserGroupFID column.
			get { return this[TzUserAccountFrnFilter.userGroupName].StringTrimValue; }
			set { this[TzUserAccountFrnFilter.userGroupName].Value = value; }
		}

		public int LocLanguageCode
		{
			get
			{
				// The match is exact and case-sensitive after trimming. For example, "DeutschCH"
				// gives 1031, while "Deutsch" or an empty value gives 0.
				string locLanguage = (string)this[TzUserAccountFrnFilter.locLanguage].StringTrimValue;
				switch (locLanguage)
				{
					case "English": return 1033;
					case "DeutschCH": return 1031;
					case "FrançaisCH": return 1036;
					default: return 0;
				}
			}
		}

		#endregion

		/// <summary>
		/// Das Kennwort.<br/>
		/// (Set only)
		/// </summary>
		public string Password
		{
			// Set-only: the value is written to the row, and no getter exists to read it back.
			set { this[TzUserAccountFrnFilter.passwordUser].Value = value; }
		}

		/// <summary>
		/// Der Gruppentyp
		/// </summary>
		public UserGroupType UserGroupType
		{
			get
			{
				// Ids 1 to 3 map to the three named groups; any other id, including -1, reads as
				// Unknown.
				switch (UserGroupFID)
				{
					case 1:
						return UserGroupType.Admin;
					case 2:
						return UserGroupType.PowerUser;
					case 3:
						return UserGroupType.Guest;
					default:
						return UserGroupType.Unknown;
				};
			}
			set
			{
				// Unknown is stored as -1, which reads back as Unknown. An enum value with no case
				// here leaves UserGroupFID as it was.
				switch (value)
				{
					case UserGroupType.Admin:
						UserGroupFID = 1;
						break;
					case UserGroupType.PowerUser:
						UserGroupFID = 2;
						break;
					case UserGroupType.Guest:
						UserGroupFID = 3;
						break;
					case UserGroupType.Unknown:
						UserGroupFID = -1;
						break;
				};
			}
		}

		public override string ToString()
		{
			// Shows the account by its trimmed login.
			return this.Login;
		}
	}
}

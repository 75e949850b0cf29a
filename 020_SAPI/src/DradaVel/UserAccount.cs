/*
 * Each class here wraps a TzDataRow bound to one table and exposes its columns as COM-visible
 * properties. Every property reads or writes the row through the indexer, keyed by a filter
 * constant. TzUserAccountFilter constants address the account's own columns, while
 * TzUserAccountFrnFilter constants address related columns such as group name, locale and
 * password. Two properties derive values instead of passing them through: LocLanguageCode turns
 * locale text into a language code, and UserGroupType maps UserGroupFID to and from an enum.
 */
namespace DradaVel;

using System;
using System.Runtime.InteropServices;
using IxtaVik;

[Guid("7F670CD0-C330-4928-A0C6-272366903623")]
[ClassInterface(ClassInterfaceType.None)]
[ComVisible(true)]
public class UserAccount : TzDataRow, IUserAccount
{
    /// <summary>
    /// Passes TzTable.UserAccount to the base row, and the indexer lookups below use that table's
    /// columns.
    /// </summary>
    public UserAccount() : base(TzTable.UserAccount)
    {
    }

    /// <summary>
    /// Returns the trimmed login, so lists and debug views show the login instead of the type name.
    /// </summary>
    public override string ToString()
    {
        return this.Login;
    }

    /// <summary>
    /// This is an explicit interface implementation, so ID can only be reached through an
    /// IUserAccount reference and not on UserAccount itself.
    /// </summary>
    int IUserAccount.ID
    {
        get { return this[TzUserAccountFilter.ID].IntValue; }
        set { this[TzUserAccountFilter.ID].Value = value; }
    }

    public int UserGroupFID
    {
        get { return this[TzUserAccountFilter.UserGroupFID].IntValue; }
        set { this[TzUserAccountFilter.UserGroupFID].Value = value; }
    }

    public string Name
    {
        // Text getters read StringTrimValue while setters assign Value, so a padded value that is
        // assigned reads back trimmed.
        get { return this[TzUserAccountFilter.Name].StringTrimValue; }
        set { this[TzUserAccountFilter.Name].Value = value; }
    }

    public string Login
    {
        get { return this[TzUserAccountFilter.Login].StringTrimValue; }
        set { this[TzUserAccountFilter.Login].Value = value; }
    }

    public DateTime LoginTime
    {
        get { return this[TzUserAccountFilter.LoginTime].DateTimeValue; }
        set { this[TzUserAccountFilter.LoginTime].Value = value; }
    }

    public string Street
    {
        get { return this[TzUserAccountFilter.Street].StringTrimValue; }
        set { this[TzUserAccountFilter.Street].Value = value; }
    }

    public string ZipCode
    {
        get { return this[TzUserAccountFilter.ZipCode].StringTrimValue; }
        set { this[TzUserAccountFilter.ZipCode].Value = value; }
    }

    public string City
    {
        get { return this[TzUserAccountFilter.City].StringTrimValue; }
        set { this[TzUserAccountFilter.City].Value = value; }
    }

    public string Country
    {
        get { return this[TzUserAccountFilter.Country].StringTrimValue; }
        set { this[TzUserAccountFilter.Country].Value = value; }
    }

    public string BusinessEMail
    {
        get { return this[TzUserAccountFilter.BusinessEMail].StringTrimValue; }
        set { this[TzUserAccountFilter.BusinessEMail].Value = value; }
    }

    public string BusinessEMail2
    {
        get { return this[TzUserAccountFilter.BusinessEMail2].StringTrimValue; }
        set { this[TzUserAccountFilter.BusinessEMail2].Value = value; }
    }

    public string PrivateEMail
    {
        get { return this[TzUserAccountFilter.PrivateEMail].StringTrimValue; }
        set { this[TzUserAccountFilter.PrivateEMail].Value = value; }
    }

    public string BusinessPhone
    {
        get { return this[TzUserAccountFilter.BusinessPhone].StringTrimValue; }
        set { this[TzUserAccountFilter.BusinessPhone].Value = value; }
    }

    public string MobilePhone
    {
        get { return this[TzUserAccountFilter.MobilePhone].StringTrimValue; }
        set { this[TzUserAccountFilter.MobilePhone].Value = value; }
    }

    /// <summary>
    /// Reads the group name from the related NameUGRP column. Setting it changes only that column
    /// and leaves UserGroupFID unchanged.
    /// </summary>
    public string UserGroup
    {
        get { return this[TzUserAccountFrnFilter.NameUGRP].StringTrimValue; }
        set { this[TzUserAccountFrnFilter.NameUGRP].Value = value; }
    }

    public int LocLanguageCode
    {
        get
        {
            // The comparisons are exact and case-sensitive: "English" gives 1033, "DeutschCH"
            // gives 1031, "FrançaisCH" gives 1036, and any other text, including empty, gives 0.
            string LocID = this[TzUserAccountFrnFilter.LocID].StringTrimValue;
            if (LocID == "English") return 1033;
            else if (LocID == "DeutschCH") return 1031;
            else if (LocID == "FrançaisCH") return 1036;
            else return 0;
        }
    }

    /// <summary>
    /// The property is write-only, so the password cannot be read back through this class.
    /// </summary>
    public string Password
    {
        set { this[TzUserAccountFrnFilter.Passwd].Value = value; }
    }

    public UserGroupType UserGroupType
    {
        get
        {
            // Group IDs 1, 2 and 3 map to Admin, PowerUser and Guest. Any other ID, such as 0 or
            // -1, yields Unknown.
            switch (this.UserGroupFID)
            {
                case 1:
                    return UserGroupType.Admin;
                case 2:
                    return UserGroupType.PowerUser;
                case 3:
                    return UserGroupType.Guest;
                default:
                    return UserGroupType.Unknown;
            }
        }
        set
        {
            // Unknown stores -1, which the getter maps back to Unknown. An enum value not listed
            // here leaves UserGroupFID unchanged, because the switch has no default.
            switch (value)
            {
                case UserGroupType.Admin:
                    this.UserGroupFID = 1;
                    break;
                case UserGroupType.PowerUser:
                    this.UserGroupFID = 2;
                    break;
                case UserGroupType.Guest:
                    this.UserGroupFID = 3;
                    break;
                case UserGroupType.Unknown:
                    this.UserGroupFID = -1;
                    break;
            }
        }
    }
}

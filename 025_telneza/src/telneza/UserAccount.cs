/*
 * Describes a user account row exposed to COM, with each mapped property bound to a column of the
 * UserAccount table. Two unmapped properties derive their values: a numeric language code from the
 * internal language name, and a group type from the group foreign key.
 */
namespace TelneZa
{
    using System;
    using System.Runtime.InteropServices;

    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    [Guid("3D9FB7C4-290B-4ED0-9DA6-D9C4EAC8656E")]
    [Map("UserAccount")]
    public class UserAccount : TzDataRow<int>, IUserAccount
    {
        [Map("userID")]
        public override int ID
        {
            get => base.ID;
            set => base.ID = value;
        }

        [Map("userGroupFID")]
        public int UserGroupFID { get; set; }

        [Map("name")]
        public string Name { get; set; }

        [Map("login")]
        public string Login { get; set; }

        /// <summary>
        /// Like UserGroup, this can be set only inside this assembly; other callers can only read
        /// it.
        /// </summary>
        [Map("loginTime")]
        public DateTime LoginTime { get; internal set; }

        [Map("street")]
        public string Street { get; set; }

        [Map("zipCode")]
        public string ZipCode { get; set; }

        [Map("city")]
        public string City { get; set; }

        [Map("country")]
        public string Country { get; set; }

        [Map("businessEMail")]
        public string BusinessEMail { get; set; }

        [Map("businessEMail2")]
        public string BusinessEMail2 { get; set; }

        [Map("privateEMail")]
        public string PrivateEMail { get; set; }

        [Map("businessPhone")]
        public string BusinessPhone { get; set; }

        [Map("mobilePhone")]
        public string MobilePhone { get; set; }

        [Map("userGroup")]
        public string UserGroup { get; internal set; }

        /// <summary>
        /// Compares locLanguage exactly and case-sensitively against three names; any other value,
        /// including null, yields 0. Example: "DeutschCH" gives 1031, but "deutschch" gives 0.
        /// </summary>
        [MapHide]
        public int LocLanguageCode
        {
            get
            {
                if (this.locLanguage == "English")
                {
                    return 1033;
                }
                if (this.locLanguage == "DeutschCH")
                {
                    return 1031;
                }
                if (this.locLanguage == "FrançaisCH")
                {
                    return 1036;
                }
                return 0;
            }
        }

        /// <summary>
        /// The setter is public and the getter internal, so outside code can assign a password but
        /// cannot read it back.
        /// </summary>
        [Map("passwordUser")]
        public string Password { internal get; set; }

        internal string locLanguage { get; set; }

        [MapHide]
        public UserGroupType UserGroupType
        {
            get
            {
                // IDs 1 to 3 map to the three known groups; any other ID, including -1, reads as
                // Unknown.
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
                // Unknown stores -1, which reads back as Unknown. An enum value outside these four
                // cases leaves UserGroupFID unchanged.
                switch (value)
                {
                    case UserGroupType.Admin:
                        this.UserGroupFID = 1;
                        return;

                    case UserGroupType.PowerUser:
                        this.UserGroupFID = 2;
                        return;

                    case UserGroupType.Guest:
                        this.UserGroupFID = 3;
                        return;

                    case UserGroupType.Unknown:
                        this.UserGroupFID = -1;
                        return;
                }
            }
        }

        internal int currLocLanguageFID { get; set; }

        internal bool isAPIUser { get; set; }

        internal bool useGroupLicense { get; set; }

        internal bool sspi { get; set; }

        internal bool isInactive { get; set; }

        internal bool isAutoAssign { get; set; }

        internal string licenseName { get; set; }

        /// <summary>
        /// Returns Login, which is null until it has been set.
        /// </summary>
        public override string ToString() => this.Login;
    }
}

/*
 * Describes a company license: names and a code as strings, user counts, a date pair and an
 * isActive flag. Combo boxes show it by its trimmed licenseName, and no identifier field is set.
 */
using System;

namespace IxtaVik
{
	/// <summary>
	/// Summary description for TzCompanyLicense.
    /// </summary>
    public class TzCompanyLicenseInfo : TzInfo
    {
        #region Constructors
        public TzCompanyLicenseInfo()
        { }
        #endregion

        #region InitFields
        protected override void InitFields()
        {
            base.InitFields();
            AddField("licenseName", typeof(string), string.Empty);
            AddField("companyName", typeof(string), string.Empty);
            AddField("licenseCode", typeof(string), string.Empty);
            // The three user counts default to -1 rather than 0.
            AddField("usersCount", typeof(int), -1);
            AddField("usedUsers", typeof(int), -1);
            AddField("freeUsers", typeof(int), -1);
            // DateTime.Today gives midnight of the current day, so both dates start equal.
            AddField("date" , typeof(DateTime), DateTime.Today);
            AddField("expirationDate" , typeof(DateTime), DateTime.Today);
            AddField("isActive" , typeof(bool), true);
        }
        #endregion

        /// <summary>
        /// Тostring is for populating combo box
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            return this["licenseName"].StringTrimValue;
        }
    }
}

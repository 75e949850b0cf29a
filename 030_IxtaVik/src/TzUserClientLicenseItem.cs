/*
 * Counts licensed clients for a license name from user-client link rows, counting only links held
 * by active users.
 */
using System.Collections.Generic;
using System;
using System.Linq;

namespace IxtaVik
{
    public class TzUserClientLicenseItem : TzClientLicenseItem
    {
        protected override bool OnGetCopyMainRestriction()
        {
            return false;
        }

        public int GetCount(string licenseName, IEnumerable<TzDataRow> userClients, IEnumerable<TzDataRow> users)
        {
            // Logins of users not flagged inactive, trimmed and compared ignoring case.
            var hashUsers = new HashSet<string>(users.Where(u => !u[TzUserAccountFilter.isInactive].BooleanValue).Select(u => u[TzUserAccountFilter.login].StringTrimValue).ToList(), StringComparer.OrdinalIgnoreCase);
            // For a named license, holds the distinct client GUIDs linked under that license by an
            // active user; for an empty name it is null, so the other branch runs.
            var hashClients = licenseName != string.Empty ? new HashSet<Guid>(userClients.Where(dr => TzIxtaVikHelper.EqualNoCase(dr[TzUserClientFrnFilter.licenseName].StringTrimValue, licenseName, false) && hashUsers.Contains(dr[TzUserClientFrnFilter.userLogin].StringTrimValue)).Select(dr => dr[TzUserClientFrnFilter.clientGUID].GuidValue).Distinct().ToList()) : null;
            // For an empty name, holds the clients that appear under any license in any row, which
            // the count below excludes.
            var clientInLicense = hashClients == null ? new HashSet<Guid>(userClients.Where(dr => dr[TzUserClientFrnFilter.licenseName].StringTrimValue != string.Empty).Select(dr => dr[TzUserClientFrnFilter.clientGUID].GuidValue).Distinct().ToList()) : null;
            // Example: client A is linked with no license by u1 and under license X by u2, and
            // client B is linked with no license by u1; an empty name counts only B, giving 1.
            return hashClients == null ? 
                userClients.Where(dr => dr[TzUserClientFrnFilter.licenseName].StringTrimValue == string.Empty && hashUsers.Contains(dr[TzUserClientFrnFilter.userLogin].StringTrimValue) && !clientInLicense.Contains(dr[TzUserClientFrnFilter.clientGUID].GuidValue)).Select(dr => dr[TzUserClientFrnFilter.clientGUID].GuidValue).Distinct().Count() : hashClients.Count;
        }
    }
}

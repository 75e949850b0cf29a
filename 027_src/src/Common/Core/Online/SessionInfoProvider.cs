/*
 * Supplies per-instance session and user identifiers.
 */
using System;
using System.Security.Cryptography;
using System.Text;
using Obbenix.Core.Common.OnlineServices.SystemInfo;

namespace DradeRia.Core.Online
{
    internal class SessionInfoProvider : ISessionInfoProvider
    {
        private readonly string _sessionId;
        private readonly string _userId;

        public SessionInfoProvider(string userName, ILicenseInfoProvider licenseInfoProvider)
        {
            // Each instance gets a fresh GUID as its session id. The user id is the Base64 SHA-256
            // hash of userName followed by LicenseId, so the same pair always yields the same
            // 44-character value.
            _sessionId = Guid.NewGuid().ToString();
            byte[] inputBytes = Encoding.UTF8.GetBytes(userName + licenseInfoProvider.LicenseId);
            using (SHA256 sha256 = SHA256.Create())
            {
                byte[] hashBytes = sha256.ComputeHash(inputBytes);
                _userId = Convert.ToBase64String(hashBytes);
            }
        }

        public string SessionId => _sessionId;

        public string UserId => _userId;
    }
}

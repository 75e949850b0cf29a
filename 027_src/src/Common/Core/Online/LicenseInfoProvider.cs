/*
 * Adapts a TzLicenseInstance to ILicenseInfoProvider by forwarding each property read straight to
 * the wrapped instance, so the values always reflect its current state.
 */
using System;
using Obbenix.Core.Common.OnlineServices.SystemInfo;

namespace TelbeNix.Core.Online
{
    public class LicenseInfoProvider : ILicenseInfoProvider
    {
        private IxtaVik.TzLicenseInstance _licenseInstance;

        public LicenseInfoProvider(IxtaVik.TzLicenseInstance licenseInstance)
        {
            // A null instance fails here rather than on the first property read.
            _licenseInstance = licenseInstance ?? throw new ArgumentNullException(nameof(licenseInstance));
        }

        public string CompanyName => _licenseInstance.Company;
        public string InstallCode => _licenseInstance.InstallCode;
        public string LicenseId => _licenseInstance.LicenseCode;
    }
}

using System.Collections.Generic;

namespace MelroVik.Client.Services.CustomerLicense.DTO
{
    public class CustomerLicenseInfo
    {
        public string LicenseId { get; set; }
        public string InstallCode { get; set; }
        public string CompanyName { get; set; }
        public string ObbenixVersion { get; set; }
        public string SubVersion { get; set; }
        public bool Is64 { get; set; }
        public IList<string> FrameworkVersions { get; set; }
        public string WindowsVersion { get; set; }
        public IList<string> SqlServerVersions { get; set; }
    }
}

/*
 * Attribute tying code to a license type enum; Licensed recomputes through the virtual
 * OnGetIsLicensed on every read, and subclasses override that method.
 */
using System;

namespace IxtaVik
{
    public class TzLicenseAccessModule : System.Attribute, ITzLicenseItem
    {
        /// <summary>
        /// The argument is cast to Enum, so a non-enum value throws InvalidCastException.
        /// </summary>
        public TzLicenseAccessModule(Object licenseType)
        {
            this.Type = (Enum)licenseType;
        }

        protected virtual bool OnGetIsLicensed()
        {
            return TzLicenseManager.IsLicensed(this.Type, null) && TzLicenseManager.LicenseInstance.Status != TzLicenseStatus.NOT_VALID;
        }

        public bool Licensed
        {
            get
            {
                return OnGetIsLicensed();
            }

            set
            {
                throw new System.Exception("Value cannot be set");
            }
        }

        public Enum Type { get; }
    }
}

/*
 * Attribute pairing a license item type with an access area; the license type is handed to the
 * base class as its Type and is also kept in LicenseType.
 */
namespace IxtaVik
{
	/// <summary>
	/// Summary description for TzAccessItemAttribute.
	/// </summary>
	public class TzAccessItemAttribute : TzLicenseAttributeBase
	{
		public readonly TzLicenseItemType LicenseType;
		public readonly TzAccessArea      AccessArea;

		public TzAccessItemAttribute(TzLicenseItemType licenseType, TzAccessArea accessArea) : base(licenseType)
		{
			LicenseType = licenseType; 
			AccessArea = accessArea; 
		}
	}
}

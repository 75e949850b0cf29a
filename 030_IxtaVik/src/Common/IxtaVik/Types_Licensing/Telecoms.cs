/*
 * Defines the APIUsers license item, which always reports a restriction.
 */
namespace IxtaVik {
	public class TzApiUser : TzMiscLicenseItem {
		public TzApiUser() : base("9010", TzLicenseItemType.APIUsers) { }
		protected override bool OnGetIsRestriction() {
			return true;
		}
	}
}

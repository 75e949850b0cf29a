/*
 * The upper-case aliases equal the three localized states, so NEVER is 0, WHENCHANGED is 1 and
 * ALWAYS is 2.
 */
namespace IxtaVik {
	public enum TzXMLBackupState {
		[TzLocalization(3441, "No", null)]
		Never = 0,
		[TzLocalization(3442, "Only when data changed", null)]
		WhenChanged = 1,
		[TzLocalization(3443, "Always", null)]
		Always = 2,
		// Namen der Mandanteneigenschaften (015 TzFormClientDetail)
		NEVER = Never,
		WHENCHANGED = WhenChanged,
		ALWAYS = Always,
	}
}

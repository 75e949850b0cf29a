namespace IxtaVik
{
	// don't change default values - used in DB
	public enum TzCopyPartyFreeNumStatus : byte
	{
		/// <summary>
		/// Numerical value - ok
		/// </summary>
		OK = 0,
		/// <summary>
		/// Numerical value is invalid
		/// </summary>
		[TzLocalization(534770, "Invalid free#", null)]
		INVALID_PARTY_FREE_NUM = 1,
		/// <summary>
		/// Numerical value is allready used
		/// </summary>
		[TzLocalization(534771, "Free# is not unique", null)]
		FREE_NUM_NOT_UNIQUE = 2,
		/// <summary>
		/// Numerical value is allready exist
		/// </summary>
		[TzLocalization(534772, "Party# already exists", null)]
		NUM_ALREADY_EXISTS = 4
	}
}

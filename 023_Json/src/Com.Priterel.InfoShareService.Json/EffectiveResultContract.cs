namespace Com.Priterel.InfoShareService.Json
{
	/// <summary>
	/// Holds the effective access rights as an array, one entry per subject.
	/// </summary>
	public class EffectiveResultContract
	{
	
		public EffectiveAccesRightsContract[] EffectiveAccessRights;
	}
}

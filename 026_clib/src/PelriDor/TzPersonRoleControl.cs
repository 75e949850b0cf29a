/*
 * Supplies a person-role filter control in place of the base grid editor's one.
 */
namespace PelriDor
{
	public class TzPersonRoleControl: TzGridEdit
	{
		protected override TzFilterControl OnCreateFilterControl()
		{
			return new TzFilterPersonRole();
		}
	}
}

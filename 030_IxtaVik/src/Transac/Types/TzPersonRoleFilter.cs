/*
 * Maps the PersonRole table's key column (value 0) and its name column through attributes.
 */
namespace IxtaVik
{
	using Attributes;
	using Enums;

	[TzSetupTable(TzTable.PersonRole)]
	public enum TzPersonRoleFilter
	{
		[TzField("personRoleID", TzFieldType.Integer1m)]
		personRoleID=0,

		[TzField("name", TzFieldType.String, 1, 24)]
		[TzCoincedenceField]
		name
	}
}

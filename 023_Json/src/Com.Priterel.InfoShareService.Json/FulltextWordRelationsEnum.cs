/*
 * Full-text word joining, with AND (0) being the default of an unset field.
 */
namespace Com.Priterel.InfoShareService.Json {
	public enum FulltextWordRelationsEnum
	{
		AND = 0,
		OR = 1,
	}
}

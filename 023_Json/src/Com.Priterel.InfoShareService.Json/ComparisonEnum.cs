/*
 * Thirteen comparison operators numbered 0 to 12; an unset field reads Equals, not None (10).
 */
namespace Com.Priterel.InfoShareService.Json {
	public enum ComparisonEnum
	{
		Equals = 0,
		NotEquals = 1,
		Greater = 2,
		GreaterEquals = 3,
		Less = 4,
		LessEquals = 5,
		Like = 6,
		Contains = 7,
		EqualsUndefined = 8,
		In = 9,
		None = 10,
		Soundex = 11,
		NotIn = 12,
	}
}

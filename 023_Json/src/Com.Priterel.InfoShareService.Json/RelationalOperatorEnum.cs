/*
 * Relational operators, including NotLike; Equals (0) is the default of an unset field.
 */
namespace Com.Priterel.InfoShareService.Json {
	public enum RelationalOperatorEnum
	{
		Equals = 0,
		NotEquals = 1,
		Greater = 2,
		GreaterEquals = 3,
		Less = 4,
		LessEquals = 5,
		Like = 6,
		NotLike = 7,
	}
}

/*
 * One where-clause condition; the operator, escape and logical join fields are strings, not enums.
 */
namespace Com.Priterel.InfoShareService.Json {
	public class WhereClauseElementContract
	{
		public string ColumnName;
		public string RelationalOperator;
		public string Value;
		public string EscapeCharacter;
		public string LogicalOperator;
	}
}

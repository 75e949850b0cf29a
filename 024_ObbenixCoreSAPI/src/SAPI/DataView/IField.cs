/*
 * Lists the data-view filter operators, each tagged with a FilterOperation attribute carrying its
 * text token, and defines a field interface with only a name. The upper-case and mixed-case
 * members are aliases holding the same values as the lower-case ones. Each alias therefore
 * compares equal to its original, and ToString or Enum.GetName on such a value may return any of
 * the names that share it.
 */
using System.Runtime.InteropServices;

namespace IxtaVik.DataView
{
	[ComVisible(false)]
	public enum FilterOperation
	{
		/// <summary>
		/// Tokens are symbolic for comparisons and word-like for starts-with, ends-with, in and
		/// empty.
		/// </summary>
		[FilterOperation("=")]
		equals,

		[FilterOperation("!=")]
		notEquals,

		[FilterOperation("<")]
		lessThan,

		[FilterOperation("<=")]
		lessThanEquals,

		[FilterOperation(">")]
		greaterThan,

		[FilterOperation(">=")]
		greaterThanEquals,

		[FilterOperation("starts-with")]
		startsWith,

		[FilterOperation("ends-with")]
		endsWith,

		[FilterOperation("in")]
		@in,

		[FilterOperation("empty")]
		empty,

		// Namen der Aufrufer: 028 ModelOperationResolver, 015 PartyDataViewSearchService
		[FilterOperation("=")] EQUAL = equals,
		/// <summary>
		/// EQUAL and Equal both alias equals, so three names share one value.
		/// </summary>
		[FilterOperation("=")] Equal = equals,
		[FilterOperation("!=")] NOT_EQUAL = notEquals,
		[FilterOperation("<")] LESS_THEN = lessThan,
		[FilterOperation("<=")] LESS_THEN_OR_EQUAL = lessThanEquals,
		[FilterOperation(">")] GREATER_THEN = greaterThan,
		[FilterOperation(">=")] GREATER_THEN_OR_EQUAL = greaterThanEquals,
		[FilterOperation("starts-with")] STARTS_WITH = startsWith,
		[FilterOperation("ends-with")] ENDS_WITH = endsWith,
		[FilterOperation("in")] IN = @in,
		[FilterOperation("empty")] EMPTY = empty
	}

	/// <summary>
	/// The only member of a field is a readable and writable Name.
	/// </summary>
	[ComVisible(false)]
	public interface IField
	{
		string Name 
		{
			get;
			set;
		}
	}
}

using System.Runtime.InteropServices;

namespace DradaVel.DataView
{
	[ComVisible(false)]
	public enum FilterOperation
	{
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
		greaterThanEquals
	}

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

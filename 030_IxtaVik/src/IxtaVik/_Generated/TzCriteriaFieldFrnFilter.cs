/*
 * Declares two extra CriteriaField columns, with TzSetupTable's second argument set to true,
 * unlike TzCriteriaFieldFilter.
 */
using System;

namespace IxtaVik
{


#pragma warning disable 618



	[TzSetupTable(TzTable.CriteriaField,true)]
	public enum TzCriteriaFieldFrnFilter
	{
		[TzField("groupID", TzFieldType.Integer1m, false)]

		groupID = 0,

		[TzField("multipleValues", TzFieldType.String)]

		multipleValues = 1,
	}
}

/*
 * Fourteen parameter data types numbered 0 to 13; BigInt (0) is the default, not Varchar.
 */
using System;

namespace Com.Priterel.InfoShareService.Json {
	public enum ParameterDataTypeEnum
	{
		BigInt = 0,
		Bit = 1,
		Char = 2,
		Decimal = 3,
		Int = 4,
		NChar = 5,
		Numeric = 6,
		NVarchar = 7,
		NVarchar2 = 8,
		SmallInt = 9,
		TinyInt = 10,
		UniqueIdentifier = 11,
		Varchar = 12,
		Varchar2 = 13,
	}
}

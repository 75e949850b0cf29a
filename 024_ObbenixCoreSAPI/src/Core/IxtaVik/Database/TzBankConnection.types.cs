using System;

namespace IxtaVik
{
	/// <summary>
	/// Enumerator <c>BankConnectionFilter</c> фильтр списка Типов Банковских связей.
	/// </summary>
	[TzSetupTable(TzTable.BankConnection)]
	public enum BankConnectionFilter
	{
		/// <summary>Id.</summary>
		[TzField("Id", TzFieldType.Integer1m)]
		Id,

		/// <summary>Name.</summary>
		[TzField("Name", TzFieldType.String, 1, 0)]
		Name,

		/// <summary>Description.</summary>
		[TzField("Description", TzFieldType.String, 1, 0)]
		Description,

		/// <summary>BankSettingsType.</summary>
		[TzField("BankSettingsType", TzFieldType.Integer0)]
		BankSettingsType,
	}
}

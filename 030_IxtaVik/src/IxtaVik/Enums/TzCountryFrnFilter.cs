using System;
using System.Linq;

namespace IxtaVik
{
	[TzSetupTable(TzTable.Country, true)]
	public enum TzCountryFrnFilter
	{
		/// <summary>
		/// Currency default country filter
		/// </summary>
		[TzField("defCountryFID", TzFieldType.False, TzCriteriaFilter.defCountryFID)]
		defCountryFID = 0,

		/// <summary>
		/// Only default countries
		/// </summary>
		[TzField("isDefault", TzFieldType.False, TzCriteriaFilter.isDefaultCountry)]
		isDefault = 1,

		/// <summary>
		/// Converted country code from XML
		/// </summary>
		[TzLocalization(533113, "Code before convertion", null)]
		[TzField("convertedCode", TzFieldType.String, 1, 3, false)]
		convertedCode = 2,

		// Namen aus den Stammdaten-Listen und dem Parteifenster (015)
		cyIsDefault = isDefault,

		// TzCountryManager (009): der Code vor der Umwandlung
		isoCode = convertedCode,
    }
}

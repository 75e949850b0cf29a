/*
 * Describes the zip code table in TzZipCodeFilter and a data view over it in TzZipCodeDataView,
 * whose members point to filter members through TzItem. The two enums number their members
 * differently: zip is 1 in the view but 2 in the filter, and country is 3 in the view but 1 in the
 * filter. Values must therefore not be cast from one enum to the other.
 */
using System;

namespace IxtaVik {
	public enum TzZipCodeDataView {
		[TzItem(TzZipCodeFilter.zipcodeID)]
		[TzSelectField(true, false, -1)]
		zipcodeID = 0,
		[TzItem(TzZipCodeFilter.zip)]
		[TzSelectField(true, 0)]
		[TzTextCriteria(TzFilterDependentType.Client)]
		[TzOrderField]
		zip = 1,
		[TzItem(TzZipCodeFilter.city)]
		[TzSelectField(true, 1)]
		[TzTextCriteria(TzFilterDependentType.Client)]
		[TzOrderField]
		city = 2,
		[TzItem(TzZipCodeFilter.country)]
		[TzSelectField(true, 2)]
		[TzCriteriaField(TzFilterDependentType.Client)]
		[TzOrderField]
		country = 3,

		// Namen aus den Stammdaten-Listen und dem Parteifenster (015)
		City = city,
		Country = country,
		ZIP = zip,
	}

	[TzSetupTable(TzTable.ZipCode)]
	public enum TzZipCodeFilter {
		[TzField("zipcodeID", TzFieldType.Integer1m)]
		zipcodeID = 0,
		/// <summary>
		/// All three text fields are marked TzCoincedenceField, while zipcodeID is not.
		/// </summary>
		[TzField("country", TzFieldType.String, 1, 3)]
		[TzCoincedenceField]
		country = 1,
		[TzField("zip", TzFieldType.String, 1, 16)]
		[TzCoincedenceField]
		zip = 2,
		[TzField("city", TzFieldType.String, 1, 35)]
		[TzCoincedenceField]
		city = 3,

		#region Aliasnamen (009_JalraRex)
		// Namen, unter denen 009_JalraRex die Spalten anspricht
		Code = zip,
		ZipCode = zip,
		Autonumber = zipcodeID,
		City = city,
		ID = zipcodeID,
		#endregion,

		// Namen aus den Stammdaten-Listen und dem Parteifenster (015)
		Country = country,
		ZIP = zip,
	}
}

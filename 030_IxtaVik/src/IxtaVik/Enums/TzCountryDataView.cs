/*
 * Lists the country view columns, each mapped by TzItem to a country column or to the isDefault
 * extra field; code, name and isDefault are also client-dependent criteria and order fields.
 */
namespace IxtaVik
{
    public enum TzCountryDataView
    {
        [TzItem(TzCountryFilter.countryID)]
        [TzSelectField(true, false, -1)]
        countryID = 0,

        [TzItem(TzCountryFilter.clientFID)]
        clientFID = 1,

        [TzItem(TzCountryFilter.code)]
        [TzSelectField(true, 0)]
        [TzTextCriteria(TzFilterDependentType.Client)]
        [TzOrderField]
        code = 2,

        [TzItem(TzCountryFilter.name)]
        [TzSelectField(true, 1)]
        [TzTextCriteria(TzFilterDependentType.Client)]
        [TzOrderField]
        name = 3,

        [TzItem(TzCountryFrnFilter.isDefault)]
        [TzSelectField(true, 2)]
        [TzCriteriaField(TzFilterDependentType.Client)]
        [TzOrderField]
        isDefault = 4,

        // Namen aus den Stammdaten-Listen und dem Parteifenster (015)
        dvCountry_Code = code,
        /// <summary>
        /// The dvCountry names are synonyms for values 2 to 4.
        /// </summary>
        dvCountry_Name = name,
        dvCountry_IsDefault = isDefault,
    }
}

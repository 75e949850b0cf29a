/*
 * Defines the bank selection list. Each member points through TzItem at a column of TzBankFilter,
 * or of TzBankFrnFilter for country, and marks it with TzSelectField, search-criteria and ordering
 * attributes.
 */
using System.Windows.Forms;
namespace IxtaVik
{
    /// <summary>
    /// TzBankDataView - select list of bank
    /// </summary>
    public enum TzBankDataView
    {

        /// <summary>
        /// bankID and countryFID use TzSelectField(true, false, -1) and no criteria or order
        /// attributes, unlike the text columns. clientFID has no TzSelectField at all.
        /// </summary>
        [TzItem(TzBankFilter.bankID)]
        [TzSelectField(true, false, -1)]
        bankID,

        [TzItem(TzBankFilter.clientFID)]
        clientFID,


        /// <summary>
        /// The second TzSelectField numbers run code 0, name 1, zipCode 2, city 3, address 4,
        /// postAddress 5, country 6, bankPC 7 and swift 8. That is not the declaration order, and
        /// reordering the members leaves these explicit numbers unchanged.
        /// </summary>
        [TzItem(TzBankFilter.code)]
        [TzSelectField(true, 0)]
        [TzTextCriteria(TzFilterDependentType.Client)]
        [TzOrderField]
        code,

        [TzItem(TzBankFilter.name)]
        [TzSelectField(true, 1)]
        [TzTextCriteria(TzFilterDependentType.Client)]
        [TzOrderField]
        name,

        [TzItem(TzBankFilter.address)]
        [TzSelectField(true, 4)]
        [TzTextCriteria(TzFilterDependentType.Client)]
        [TzOrderField]
        address,

        [TzItem(TzBankFilter.postAddress)]
        [TzSelectField(true, 5)]
        [TzTextCriteria(TzFilterDependentType.Client)]
        [TzOrderField]
        postAddress,

        [TzItem(TzBankFilter.zipCode)]
        [TzSelectField(true, 2)]
        [TzTextCriteria(TzFilterDependentType.Client)]
        [TzOrderField]
        zipCode,

        [TzItem(TzBankFilter.city)]
        [TzSelectField(true, 3)]
        [TzTextCriteria(TzFilterDependentType.Client)]
        [TzOrderField]
        city,
        
        /// <summary>
        /// country and bankPC use TzCriteriaField, while the other searchable columns use
        /// TzTextCriteria. country is the only item taken from TzBankFrnFilter.
        /// </summary>
        [TzItem(TzBankFrnFilter.countryCode)]
        [TzSelectField(true, 6)]
        [TzCriteriaField(TzFilterDependentType.Client)]
        [TzOrderField]
        country,

        [TzItem(TzBankFilter.bankPC)]
        [TzSelectField(true, 7)]
        [TzCriteriaField(TzFilterDependentType.Client)]
        [TzOrderField]
        bankPC,
        
        [TzItem(TzBankFilter.swift)]
        [TzSelectField(true, 8)]
        [TzTextCriteria(TzFilterDependentType.Client)]
        [TzOrderField]
        swift,

        [TzItem(TzBankFilter.countryFID)]
        [TzSelectField(true, false, -1)]
        countryFID,

        // Namen aus den Stammdaten-Listen und dem Parteifenster (015)
        dvBank_Code = code,
        dvBank_Name = name,
        dvBank_Address = address,
        dvBank_City = city,
        dvBank_SWIFT = swift,
        dvBank_ZipCode = zipCode,
        dvBank_Country = country,
    }
}

/*
 * Maps a bank record onto a TzDataRow. Each property reads or writes one column through the row
 * indexer, keyed by a TzBankFilter member, except CountryCode, which uses a TzBankFrnFilter
 * member. The class is exposed to COM with no generated class interface, so callers work through
 * IBank. No property validates or converts beyond the typed accessor it calls.
 */
namespace DradaVel
{
    using System.Runtime.InteropServices;
    using IxtaVik;

    /// <summary>
    /// Class Bank
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [Guid(CGuid.Bank)]
    [ComVisible(true)]
    public class Bank : TzDataRow, IBank
    {
        /// <summary>
        /// Constructor Bank
        /// </summary>
        public Bank():base(TzTable.Bank)
        {
        }

        public override string ToString()
        {
            // Joins code and name with a spaced hyphen, so code "0815" and name "Main" give "0815
            // - Main". An empty code still leaves the leading " - ".
            return this.Code + " - " + this.Name;
        }

        #region  /* frList filters properties */

        /// <summary>
        /// Property Code
        /// <para>External database code</para>
        /// </summary>     
        public string Code
        {
            get { return this[TzBankFilter.code].StringValue; }
            set { this[TzBankFilter.code].Value = value; }
        }

        /// <summary>
        /// Property Name
        /// <para>External database name</para>
        /// </summary> 
        public string Name
        {
            get { return this[TzBankFilter.name].StringValue; }
            set { this[TzBankFilter.name].Value = value; }
        }

        /// <summary>
        /// Property Address
        /// </summary>
        public string Address
        {
            get { return this[TzBankFilter.address].StringValue; }
            set { this[TzBankFilter.address].Value = value; }
        }

        /// <summary>
        /// Property SWIFT-PC
        /// </summary>
        public string BankPC
        {
            get { return this[TzBankFilter.bankPC].StringValue; }
            set { this[TzBankFilter.bankPC].Value = value; }
        }

        /// <summary>
        /// Property City
        /// </summary>
        public string City
        {
            get { return this[TzBankFilter.city].StringValue; }
            set { this[TzBankFilter.city].Value = value; }
        }

        /// <summary>
        /// Property PostAddress
        /// </summary>
        public string PostAddress
        {
            get { return this[TzBankFilter.postAddress].StringValue; }
            set { this[TzBankFilter.postAddress].Value = value; }
        }

        /// <summary>
        /// Property SWIFT
        /// </summary>
        public string Swift
        {
            get { return this[TzBankFilter.swift].StringValue; }
            set { this[TzBankFilter.swift].Value = value; }
        }

        /// <summary>
        /// Property ZipCode
        /// </summary>
        public string ZipCode
        {
            get { return this[TzBankFilter.zipCode].StringValue; }
            set { this[TzBankFilter.zipCode].Value = value; }
        }

        /// <summary>
        /// Property CountryCode
        /// </summary>
        public string CountryCode
        {
            // Reads a column keyed by TzBankFrnFilter, not TzBankFilter like the other properties.
            // Writing it does not touch CountryFID, so the two can disagree until one is updated
            // to match.
            get { return this[TzBankFrnFilter.countryCode].StringValue; }
            set { this[TzBankFrnFilter.countryCode].Value = value; }
        }

        /// <summary>
        /// Property CountryFID
        /// </summary>
        public int CountryFID
        {
            // Stored and read as an integer via IntValue. Nothing here resolves it to a country
            // row or to CountryCode.
            get { return this[TzBankFilter.countryFID].IntValue; }
            set { this[TzBankFilter.countryFID].Value = value; }
        }

        #endregion
    }
}

/*
 * Declares index enums for account fields, address fields, account flags and account types. Each
 * field member carries a TAFFieldAttribute with its .NET type, and many also carry a column filter
 * constant. Values count from zero in declaration order, so inserting or moving a member shifts
 * every later index.
 */
using System;
using IxtaVik;

// Account TAF
namespace ATM
{
	#region Account related declarations
    /// <summary>
    /// Account TAF data field indices.
    /// </summary>
    public enum TAFAccEnum
    {  /// <summary>
       /// Chart of acounts ID
       /// </summary>
        [TAFFieldAttribute(IxtaVik.TzAccountFrnFilter.AccID, typeof(string))]
        AccId = 0,
        /// <summary>
        /// Account code.
        /// </summary>
        [TAFFieldAttribute(typeof(string))]
        Code,
        /// <summary>
        /// Customer/vendor ID.
        /// </summary>
        [TAFFieldAttribute(IxtaVik.TzAccountFrnFilter.CstID, typeof(string))]
        CstId,
        /// <summary>
        /// Index 3, a string tied to the CurID filter.
        /// </summary>
        [TAFFieldAttribute(IxtaVik.TzAccountFrnFilter.CurID, typeof(string))]
        CurId,
        /// <summary>
        /// Index 4, a decimal tied to CreditFC.
        /// </summary>
        [TAFFieldAttribute(IxtaVik.TzAccountFrnFilter.CreditFC, typeof(decimal))]
        FCdt,
        /// <summary>
        /// Index 5, a decimal tied to DebitFC.
        /// </summary>
        [TAFFieldAttribute(IxtaVik.TzAccountFrnFilter.DebitFC, typeof(decimal))]
        FDbt,
        /// <summary>
        /// Index 6, tied to BalanceRolloverFC from TzAccountFilter rather than the Frn filter.
        /// </summary>
        [TAFFieldAttribute(IxtaVik.TzAccountFilter.BalanceRolloverFC, typeof(decimal))]
        FFwd,
        /// <summary>
        /// 0x0001 - YesNo - bucht nur gegen sich selbst(BitMaske)
        /// 0x0002 - Kostenstelle Forced(BitMaske)
        /// </summary>
        [TAFFieldAttribute(typeof(int))]
        Flags,
		/// <summary>
		/// Index 8, a decimal tied to MonthBudgetFC.
		/// </summary>
		[TAFFieldAttribute(IxtaVik.TzAccountFrnFilter.MonthBudgetFC, typeof(decimal))]
		MBdg,
		/// <summary>
		/// Index 9, tied to MonthBudget2FC.
		/// </summary>
		[TAFFieldAttribute(IxtaVik.TzAccountFrnFilter.MonthBudget2FC, typeof(decimal))]
		MBdg2,
		/// <summary>
		/// Index 10, with a type but no filter.
		/// </summary>
		[TAFFieldAttribute(typeof(decimal))]
		MCdt,
		/// <summary>
		/// Index 11, with a type but no filter.
		/// </summary>
		[TAFFieldAttribute(typeof(decimal))]
		MDbt,
		/// <summary>
		/// Index 12, with a type but no filter.
		/// </summary>
		[TAFFieldAttribute(typeof(decimal))]
		MFwd,
		/// <summary>
		/// Index 13, tied to PrvBalanceMonthFC.
		/// </summary>
		[TAFFieldAttribute(IxtaVik.TzAccountFrnFilter.PrvBalanceMonthFC, typeof(decimal))]
		MPrv,
		/// <summary>
		/// Index 14, an int tied to CreditCounter.
		/// </summary>
		[TAFFieldAttribute(IxtaVik.TzAccountFrnFilter.CreditCounter, typeof(int))]
        NCdt,
		/// <summary>
		/// Index 15, an int tied to DebitCounter.
		/// </summary>
		[TAFFieldAttribute(IxtaVik.TzAccountFrnFilter.DebitCounter, typeof(int))]
        NDbt,
		/// <summary>
		/// Index 16, a string tied to the TaxID filter.
		/// </summary>
		[TAFFieldAttribute(IxtaVik.TzAccountFrnFilter.TaxID, typeof(string))]
		TaxId,
		/// <summary>
		/// Index 17, tied to Text1, so Text2 through Text4 and Type take indices 18 to 21.
		/// </summary>
		[TAFFieldAttribute(IxtaVik.TzAccountFrnFilter.Text1, typeof(string))]
		Text,   
        /// <summary>
        /// Text field 2.
        /// </summary>
        [TAFFieldAttribute(IxtaVik.TzAccountFrnFilter.Text2, typeof(string))]
        Text2,
        /// <summary>
        /// Text field 3.
        /// </summary>
        [TAFFieldAttribute(typeof(string))]
        Text3,
        /// <summary>
        ///  Text field 4.
        /// </summary>
        [TAFFieldAttribute(typeof(string))] 
        Text4,
        /// <summary>
        /// Account type. Calculated by IN-parser MappingAccType method
        /// using KontoKlasse and KontoTyp parameters.
        /// </summary>
        [TAFFieldAttribute(typeof(int))]
        Type
    }

	/// <summary>
	/// Account flags enumeration
	/// </summary>
	public enum TAFAccFlags { CertainDetails = 0x0001, ForsedCostCentre = 0x0002 };

	/// <summary>
	/// Account types
	/// </summary>
	public enum TAFAccType	{ Active, Passive, Expense, Revenue, DebitCostCentre, CreditCostCentre };

	#endregion
    /// <summary>
    ///  Business Partner address TAF data fields.
    /// </summary>
    public enum TAFAdrEnum	{   [TAFFieldAttribute(typeof(string))]
		                        ACode = 0,
                      		    /// <summary>
                      		    /// Primary key.
                      		    /// </summary>
                                [TAFFieldAttribute(IxtaVik.TzPartyFilter.ID, typeof(string))]
		                        AdrId,
                                /// <summary>
                                /// Address index 2, a string tied to the CountryID filter.
                                /// </summary>
                                [TAFFieldAttribute(IxtaVik.TzPartyFrnFilter.CountryID, typeof(string))]
		                        CCode,
                                /// <summary>
                                /// Index 3, tied to City.
                                /// </summary>
                                [TAFFieldAttribute(IxtaVik.TzPartyFilter.City, typeof(string))]
		                        City,
                      		    /// <summary>
                      		    /// Unique key.
                      		    /// </summary>
                                [TAFFieldAttribute(IxtaVik.TzPartyFilter.Code, typeof(string), "remarks")]
		                        Code,
                                /// <summary>
                                /// Index 5, tied to Corp.
                                /// </summary>
                                [TAFFieldAttribute(IxtaVik.TzPartyFilter.Corp, typeof(string))]
		                        Corp,
                                /// <summary>
                                /// Index 6, a long with no filter.
                                /// </summary>
                                [TAFFieldAttribute(typeof(long))]
		                        DefPK,
                                /// <summary>
                                /// Index 7, tied to Email.
                                /// </summary>
                                [TAFFieldAttribute(IxtaVik.TzPartyFilter.Email, typeof(string))]
		                        Email,
                                /// <summary>
                                /// Index 8, tied to the LanguageID filter.
                                /// </summary>
                                [TAFFieldAttribute(IxtaVik.TzPartyFrnFilter.LanguageID, typeof(string))]
                                Lang,
                                /// <summary>
                                /// Index 9, tied to Line1.
                                /// </summary>
                                [TAFFieldAttribute(IxtaVik.TzPartyFilter.Line1, typeof(string))]
		                        Line1,
                                /// <summary>
                                /// Index 10, tied to Line2.
                                /// </summary>
                                [TAFFieldAttribute(IxtaVik.TzPartyFilter.Line2, typeof(string))]
		                        Line2,
                                /// <summary>
                                /// Index 11, an int with no filter.
                                /// </summary>
                                [TAFFieldAttribute(typeof(int))]
		                        PCode,
                                /// <summary>
                                /// Index 12, a bool that also carries the extra string "isPrivate".
                                /// </summary>
                                [TAFFieldAttribute(IxtaVik.TzPartyFilter.Private, typeof(bool), "isPrivate")]
		                        Private,
                                /// <summary>
                                /// Index 13, tied to Road.
                                /// </summary>
                                [TAFFieldAttribute(IxtaVik.TzPartyFilter.Road, typeof(string))]
		                        Road,
                                /// <summary>
                                /// Index 14, which also carries the extra string "Adresse2".
                                /// </summary>
                                [TAFFieldAttribute(IxtaVik.TzPartyFilter.Road2, typeof(string), "Adresse2")]
                                Road2,
                                /// <summary>
                                /// Index 15, tied to the Frn filter's Salut.
                                /// </summary>
                                [TAFFieldAttribute(IxtaVik.TzPartyFrnFilter.Salut, typeof(string))]
		                        Salut,
                                /// <summary>
                                /// Index 16, tied to Sort.
                                /// </summary>
                                [TAFFieldAttribute(IxtaVik.TzPartyFilter.Sort, typeof(string))]
		                        Sort,
                                /// <summary>
                                /// Index 17, tied to TelB.
                                /// </summary>
                                [TAFFieldAttribute(IxtaVik.TzPartyFilter.TelB, typeof(string))]
		                        TelB,
                                /// <summary>
                                /// Index 18, tied to TelF.
                                /// </summary>
                                [TAFFieldAttribute(IxtaVik.TzPartyFilter.TelF, typeof(string))]
		                        TelF,
                                /// <summary>
                                /// Index 19, tied to the Frn filter's TelN.
                                /// </summary>
                                [TAFFieldAttribute(IxtaVik.TzPartyFrnFilter.TelN, typeof(string))]
		                        TelN,
                                /// <summary>
                                /// Index 20, tied to the Frn filter's TelP.
                                /// </summary>
                                [TAFFieldAttribute(IxtaVik.TzPartyFrnFilter.TelP, typeof(string))]
		                        TelP,
                                /// <summary>
                                /// Index 21, tied to the Frn filter's Title.
                                /// </summary>
                                [TAFFieldAttribute(IxtaVik.TzPartyFrnFilter.Title, typeof(string))]
		                        Title,
                                /// <summary>
                                /// Index 22, tied to Web.
                                /// </summary>
                                [TAFFieldAttribute(IxtaVik.TzPartyFilter.Web, typeof(string))]
		                        Web,
                                /// <summary>
                                /// Last index, 23, an int with no filter.
                                /// </summary>
                                [TAFFieldAttribute(typeof(int))]
		                        WrnLk  
	};
}

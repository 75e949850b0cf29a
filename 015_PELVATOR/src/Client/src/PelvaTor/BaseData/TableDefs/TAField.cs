/*
 * Declares field-ID enums for nine of the tables in TAFTable, whose attribute on each table names
 * the matching enum here. Every enum numbers its members from 0 with no gaps, so the last ID plus
 * one is the field count: 44 plus 1 gives the 45 fields of OPd. Each member's TAFField attribute
 * pairs the field with a filter constant, or null when none is given, and with the CLR type its
 * values take. IDs are local to one enum: Ref is 34 in OPd but 29 in PKd, so an ID means nothing
 * without its table.
 */
using System;

using IxtaVik;

namespace ATM
{
#region pre-defined field enums

#region Enum TAFKontEnum
    #pragma warning disable 1591
    /// <summary>
    /// Enum with all table field IDs for table Kont
    /// </summary>
    public enum TAFKontEnum
    {
        /// <summary>
        /// KonId heads the Kont fields with no filter constant. AdrId, next, is the only Kont field
        /// tied to a TzPersonFrnFilter constant; the other mapped fields use TzPersonFilter.
        /// </summary>
        [TAFField(null, typeof(string))]
        KonId =  0,
        [TAFField(TzPersonFrnFilter.Adr_ID, typeof(string))]
        AdrId =  1,
        [TAFField(TzPersonFilter.PERSON_FAMILY_NAME, typeof(string))]
        Name =  2,
        [TAFField(TzPersonFilter.PERSON_FIRST_NAME, typeof(string))]
        VName =  3,
        [TAFField(TzPersonFilter.PERSON_FORM_OF_ADDRESS, typeof(string))]
        Anr =  4,
        [TAFField(TzPersonFilter.PERSON_ACADEMIC_DEGREE, typeof(string))]
        Titel =  5,
        [TAFField(TzPersonFilter.PERSON_FUNCTION, typeof(string))]
        Funk =  6,
        /// <summary>
        /// Abt, Kuerz and GebDt carry null, so no filter constant stands beside them.
        /// </summary>
        [TAFField(null, typeof(string))]
        Abt =  7,
        [TAFField(null, typeof(string))]
        Kuerz =  8,
        /// <summary>
        /// GebDt is typed string, not DateTime like the date fields of OPd and OPk.
        /// </summary>
        [TAFField(null, typeof(string))]
        GebDt =  9,
        /// <summary>
        /// Type is the only int field in Kont; each of the other sixteen is a string.
        /// </summary>
        [TAFField(TzPersonFilter.Type, typeof(int))]
        Type =  10,
        /// <summary>
        /// TelP and TelN carry Prv_Zus and Bill_Zus from TzPersonFilter.
        /// </summary>
        [TAFField(TzPersonFilter.Prv_Zus, typeof(string))]
        TelP =  11,
        [TAFField(TzPersonFilter.Bill_Zus, typeof(string))]
        TelN =  12,
        [TAFField(TzPersonFilter.PERSON_EMAIL, typeof(string))]
        email =  13,
        [TAFField(TzPersonFilter.idSalutation, typeof(string))]
        Salut =  14,
        /// <summary>
        /// Zust and IsDef close the enum unmapped; IsDef at 16 makes 17 Kont fields.
        /// </summary>
        [TAFField(null, typeof(string))]
        Zust =  15,
        [TAFField(null, typeof(string))]
        IsDef =  16,
    } // TAFKontEnum
    #pragma warning restore 1591
#endregion

#region Enum TAFOPdEnum
    #pragma warning disable 1591
    /// <summary>
    /// Enum with all table field IDs for table OPd
    /// </summary>
    public enum TAFOPdEnum
    {
        /// <summary>
        /// AdrId and OpId (29) both carry an Invoice_Cust_ID constant, AdrId from
        /// TzInvoiceFrnFilter and OpId from TzInvoiceFilter, so two field IDs share that constant
        /// name.
        /// </summary>
        [TAFField(TzInvoiceFrnFilter.Invoice_Cust_ID, typeof(string))]
        AdrId =  0,
        [TAFField(null, typeof(int))]
        Batch =  1,
        [TAFField(null, typeof(string))]
        BnkAc =  2,
        [TAFField(null, typeof(string))]
        BnkId =  3,
        [TAFField(null, typeof(string))]
        BnkNr =  4,
        [TAFField(null, typeof(string))]
        Code =  5,
        /// <summary>
        /// Of the five DateTime fields, 6 to 10, only DateD and DateO carry constants:
        /// Invoice_Cust_PaymentDueDate and Invoice_Cust_InvoiceDate.
        /// </summary>
        [TAFField(TzInvoiceFilter.Invoice_Cust_PaymentDueDate, typeof(DateTime))]
        DateD =  6,
        [TAFField(null, typeof(DateTime))]
        DateF =  7,
        [TAFField(TzInvoiceFilter.Invoice_Cust_InvoiceDate, typeof(DateTime))]
        DateO =  8,
        [TAFField(null, typeof(DateTime))]
        DateP =  9,
        [TAFField(null, typeof(DateTime))]
        DateW =  10,
        /// <summary>
        /// FCdt, FDbt and FFwd are unmapped decimals; among all the decimal fields only FVal (15)
        /// and MVal (24) carry filter constants.
        /// </summary>
        [TAFField(null, typeof(decimal))]
        FCdt =  11,
        [TAFField(null, typeof(decimal))]
        FDbt =  12,
        [TAFField(null, typeof(decimal))]
        FFwd =  13,
        [TAFField(null, typeof(int))]
        Flags =  14,
        /// <summary>
        /// FVal carries Invoice_Cust_ForeignValue, while MVal further down carries
        /// Invoice_Cust_Amount.
        /// </summary>
        [TAFField(TzInvoiceFilter.Invoice_Cust_ForeignValue, typeof(decimal))]
        FVal =  15,
        [TAFField(null, typeof(int))]
        GFNr =  16,
        [TAFField(null, typeof(string))]
        IBAN =  17,
        [TAFField(null, typeof(string))]
        Kont =  18,
        [TAFField(null, typeof(decimal))]
        LpVal =  19,
        [TAFField(null, typeof(decimal))]
        LpDis =  20,
        [TAFField(null, typeof(decimal))]
        MCdt =  21,
        [TAFField(null, typeof(decimal))]
        MDbt =  22,
        [TAFField(null, typeof(decimal))]
        MFwd =  23,
        [TAFField(TzInvoiceFilter.Invoice_Cust_Amount, typeof(decimal))]
        MVal =  24,
        /// <summary>
        /// MTD to NPay (25–28) are int and unmapped.
        /// </summary>
        [TAFField(null, typeof(int))]
        MTD =  25,
        [TAFField(null, typeof(int))]
        NCdt =  26,
        [TAFField(null, typeof(int))]
        NDbt =  27,
        [TAFField(null, typeof(int))]
        NPay =  28,
        [TAFField(TzInvoiceFilter.Invoice_Cust_ID, typeof(string))]
        OpId =  29,
        [TAFField(null, typeof(int))]
        OpTyp =  30,
        [TAFField(null, typeof(string))]
        Payit =  31,
        /// <summary>
        /// PkKey is the only long field here, as it is in OPk, PKd and PKk.
        /// </summary>
        [TAFField(null, typeof(long))]
        PkKey =  32,
        [TAFField(null, typeof(string))]
        PkRef =  33,
        /// <summary>
        /// Ref carries Invoice_Cust_InvoiceNumber, and Text, at 37, carries
        /// Invoice_Cust_Description.
        /// </summary>
        [TAFField(TzInvoiceFilter.Invoice_Cust_InvoiceNumber, typeof(string))]
        Ref =  34,
        [TAFField(null, typeof(int))]
        State =  35,
        [TAFField(null, typeof(string))]
        TaxId =  36,
        [TAFField(TzInvoiceFilter.Invoice_Cust_Description, typeof(string))]
        Text =  37,
        [TAFField(null, typeof(string))]
        Text2 =  38,
        [TAFField(null, typeof(int))]
        Warn =  39,
        /// <summary>
        /// ZabId carries TzInvoiceFrnFilter.Invoice_Cust_PayMethod. TAFZabEnum has a member of the
        /// same name, mapped to PayTermID.
        /// </summary>
        [TAFField(TzInvoiceFrnFilter.Invoice_Cust_PayMethod, typeof(string))]
        ZabId =  40,
        /// <summary>
        /// ZlGrA to ZlGrD (41–44) are unmapped strings and end the enum at 44.
        /// </summary>
        [TAFField(null, typeof(string))]
        ZlGrA =  41,
        [TAFField(null, typeof(string))]
        ZlGrB =  42,
        [TAFField(null, typeof(string))]
        ZlGrC =  43,
        [TAFField(null, typeof(string))]
        ZlGrD =  44,
    } // TAFOPdEnum
    #pragma warning restore 1591
#endregion

#region Enum TAFOPkEnum
    #pragma warning disable 1591
    /// <summary>
    /// Enum with all table field IDs for table OPk
    /// </summary>
    public enum TAFOPkEnum
    {
        /// <summary>
        /// Matches TAFOPdEnum member for member: same names, IDs 0–44, types and filter constants,
        /// including the TzInvoice Invoice_Cust ones. Being a separate type, a change to either
        /// enum leaves the other as it was.
        /// </summary>
        [TAFField(TzInvoiceFrnFilter.Invoice_Cust_ID, typeof(string))]
        AdrId =  0,
        [TAFField(null, typeof(int))]
        Batch =  1,
        [TAFField(null, typeof(string))]
        BnkAc =  2,
        [TAFField(null, typeof(string))]
        BnkId =  3,
        [TAFField(null, typeof(string))]
        BnkNr =  4,
        [TAFField(null, typeof(string))]
        Code =  5,
        /// <summary>
        /// As in OPd, only DateD and DateO among the DateTime fields carry constants.
        /// </summary>
        [TAFField(TzInvoiceFilter.Invoice_Cust_PaymentDueDate, typeof(DateTime))]
        DateD =  6,
        [TAFField(null, typeof(DateTime))]
        DateF =  7,
        [TAFField(TzInvoiceFilter.Invoice_Cust_InvoiceDate, typeof(DateTime))]
        DateO =  8,
        [TAFField(null, typeof(DateTime))]
        DateP =  9,
        [TAFField(null, typeof(DateTime))]
        DateW =  10,
        [TAFField(null, typeof(decimal))]
        FCdt =  11,
        [TAFField(null, typeof(decimal))]
        FDbt =  12,
        [TAFField(null, typeof(decimal))]
        FFwd =  13,
        [TAFField(null, typeof(int))]
        Flags =  14,
        [TAFField(TzInvoiceFilter.Invoice_Cust_ForeignValue, typeof(decimal))]
        FVal =  15,
        [TAFField(null, typeof(int))]
        GFNr =  16,
        [TAFField(null, typeof(string))]
        IBAN =  17,
        [TAFField(null, typeof(string))]
        Kont =  18,
        [TAFField(null, typeof(decimal))]
        LpVal =  19,
        [TAFField(null, typeof(decimal))]
        LpDis =  20,
        [TAFField(null, typeof(decimal))]
        MCdt =  21,
        [TAFField(null, typeof(decimal))]
        MDbt =  22,
        [TAFField(null, typeof(decimal))]
        MFwd =  23,
        /// <summary>
        /// MVal carries Invoice_Cust_Amount, and FVal above carries Invoice_Cust_ForeignValue.
        /// </summary>
        [TAFField(TzInvoiceFilter.Invoice_Cust_Amount, typeof(decimal))]
        MVal =  24,
        [TAFField(null, typeof(int))]
        MTD =  25,
        [TAFField(null, typeof(int))]
        NCdt =  26,
        [TAFField(null, typeof(int))]
        NDbt =  27,
        [TAFField(null, typeof(int))]
        NPay =  28,
        [TAFField(TzInvoiceFilter.Invoice_Cust_ID, typeof(string))]
        OpId =  29,
        [TAFField(null, typeof(int))]
        OpTyp =  30,
        [TAFField(null, typeof(string))]
        Payit =  31,
        /// <summary>
        /// PkKey, at 32, is the only long field, as in OPd.
        /// </summary>
        [TAFField(null, typeof(long))]
        PkKey =  32,
        [TAFField(null, typeof(string))]
        PkRef =  33,
        [TAFField(TzInvoiceFilter.Invoice_Cust_InvoiceNumber, typeof(string))]
        Ref =  34,
        [TAFField(null, typeof(int))]
        State =  35,
        [TAFField(null, typeof(string))]
        TaxId =  36,
        [TAFField(TzInvoiceFilter.Invoice_Cust_Description, typeof(string))]
        Text =  37,
        [TAFField(null, typeof(string))]
        Text2 =  38,
        [TAFField(null, typeof(int))]
        Warn =  39,
        /// <summary>
        /// ZabId again carries Invoice_Cust_PayMethod from TzInvoiceFrnFilter.
        /// </summary>
        [TAFField(TzInvoiceFrnFilter.Invoice_Cust_PayMethod, typeof(string))]
        ZabId =  40,
        [TAFField(null, typeof(string))]
        ZlGrA =  41,
        [TAFField(null, typeof(string))]
        ZlGrB =  42,
        [TAFField(null, typeof(string))]
        ZlGrC =  43,
        [TAFField(null, typeof(string))]
        ZlGrD =  44,
    } // TAFOPkEnum
    #pragma warning restore 1591
#endregion

#region Enum TAFPKdEnum
    #pragma warning disable 1591
    /// <summary>
    /// Enum with all table field IDs for table PKd
    /// </summary>
    public enum TAFPKdEnum
    {
        /// <summary>
        /// AccId and AdrId lead with TzDebtorFrnFilter constants, and every mapped PKd field uses
        /// that class. CusNr and Text stay unmapped here, though PKk maps them.
        /// </summary>
        [TAFField(TzDebtorFrnFilter.Acc_ID, typeof(string))]
        AccId =  0,
        [TAFField(TzDebtorFrnFilter.Adr_ID, typeof(string))]
        AdrId =  1,
        /// <summary>
        /// BnkAc carries Pay_Account, as IBAN at 15 does, so two PKd fields share one filter
        /// constant.
        /// </summary>
        [TAFField(TzDebtorFrnFilter.Pay_Account, typeof(string))]
        BnkAc =  2,
        /// <summary>
        /// BnkId carries Pay_Bank; BnkNr, next, is unmapped.
        /// </summary>
        [TAFField(TzDebtorFrnFilter.Pay_Bank, typeof(string))]
        BnkId =  3,
        [TAFField(null, typeof(string))]
        BnkNr =  4,
        [TAFField(null, typeof(string))]
        CallN =  5,
        [TAFField(null, typeof(string))]
        CallT =  6,
        [TAFField(null, typeof(string))]
        Code =  7,
        [TAFField(null, typeof(string))]
        CusNr =  8,
        [TAFField(null, typeof(string))]
        EBPP =  9,
        /// <summary>
        /// FCdt to FFwd (10–12) are unmapped decimals, and Flags after them is int.
        /// </summary>
        [TAFField(null, typeof(decimal))]
        FCdt =  10,
        [TAFField(null, typeof(decimal))]
        FDbt =  11,
        [TAFField(null, typeof(decimal))]
        FFwd =  12,
        [TAFField(null, typeof(int))]
        Flags =  13,
        /// <summary>
        /// GAcc carries GL_Account, the same constant name that the Tax table's AccId takes from
        /// TzVATFrnFilter.
        /// </summary>
        [TAFField(TzDebtorFrnFilter.GL_Account, typeof(string))]
        GAcc =  14,
        [TAFField(TzDebtorFrnFilter.Pay_Account, typeof(string))]
        IBAN =  15,
        /// <summary>
        /// Limit through MTot2 (16–23) are unmapped decimals, followed by the int fields NCdt, NDbt
        /// and NOp.
        /// </summary>
        [TAFField(null, typeof(decimal))]
        Limit =  16,
        [TAFField(null, typeof(decimal))]
        MBdg =  17,
        [TAFField(null, typeof(decimal))]
        MCdt =  18,
        [TAFField(null, typeof(decimal))]
        MDbt =  19,
        [TAFField(null, typeof(decimal))]
        MFwd =  20,
        [TAFField(null, typeof(decimal))]
        MTot =  21,
        [TAFField(null, typeof(decimal))]
        MTot1 =  22,
        [TAFField(null, typeof(decimal))]
        MTot2 =  23,
        [TAFField(null, typeof(int))]
        NCdt =  24,
        [TAFField(null, typeof(int))]
        NDbt =  25,
        [TAFField(null, typeof(int))]
        NOp =  26,
        [TAFField(null, typeof(string))]
        Payit =  27,
        [TAFField(null, typeof(string))]
        PCode =  28,
        /// <summary>
        /// Here Ref (29) comes before PkKey (30), the reverse of OPd, where PkKey is 32 and Ref is
        /// 34.
        /// </summary>
        [TAFField(null, typeof(string))]
        Ref =  29,
        [TAFField(null, typeof(long))]
        PkKey =  30,
        [TAFField(null, typeof(string))]
        Sort =  31,
        [TAFField(null, typeof(string))]
        Text =  32,
        [TAFField(null, typeof(string))]
        VAcc =  33,
        [TAFField(null, typeof(int))]
        WrnLk =  34,
        /// <summary>
        /// ZabId is unmapped here, unlike OPd and OPk, where it carries Invoice_Cust_PayMethod.
        /// </summary>
        [TAFField(null, typeof(string))]
        ZabId =  35,
    } // TAFPKdEnum
    #pragma warning restore 1591
#endregion

#region Enum TAFPKkEnum
    #pragma warning disable 1591
    /// <summary>
    /// Enum with all table field IDs for table PKk
    /// </summary>
    public enum TAFPKkEnum
    {
        /// <summary>
        /// Shares PKd's names, IDs 0–35 and types, but maps fields with TzCreditorFrnFilter and
        /// TzCreditorFilter and differs in which fields it maps.
        /// </summary>
        [TAFField(TzCreditorFrnFilter.Acc_ID, typeof(string))]
        AccId =  0,
        [TAFField(TzCreditorFrnFilter.Adr_ID, typeof(string))]
        AdrId =  1,
        /// <summary>
        /// BnkAc is unmapped here, so Pay_Account reaches only IBAN, unlike PKd, where BnkAc also
        /// carries it.
        /// </summary>
        [TAFField(null, typeof(string))]
        BnkAc =  2,
        [TAFField(TzCreditorFrnFilter.Pay_Bank, typeof(string))]
        BnkId =  3,
        [TAFField(null, typeof(string))]
        BnkNr =  4,
        [TAFField(null, typeof(string))]
        CallN =  5,
        [TAFField(null, typeof(string))]
        CallT =  6,
        [TAFField(null, typeof(string))]
        Code =  7,
        /// <summary>
        /// CusNr carries TzCreditorFilter.Creditor_VARef, which PKd leaves unmapped.
        /// </summary>
        [TAFField(TzCreditorFilter.Creditor_VARef, typeof(string))]
        CusNr =  8,
        [TAFField(null, typeof(string))]
        EBPP =  9,
        [TAFField(null, typeof(decimal))]
        FCdt =  10,
        [TAFField(null, typeof(decimal))]
        FDbt =  11,
        [TAFField(null, typeof(decimal))]
        FFwd =  12,
        [TAFField(null, typeof(int))]
        Flags =  13,
        [TAFField(TzCreditorFrnFilter.GL_Account, typeof(string))]
        GAcc =  14,
        /// <summary>
        /// IBAN carries Pay_Account and GAcc above carries GL_Account, both from
        /// TzCreditorFrnFilter.
        /// </summary>
        [TAFField(TzCreditorFrnFilter.Pay_Account, typeof(string))]
        IBAN =  15,
        [TAFField(null, typeof(decimal))]
        Limit =  16,
        [TAFField(null, typeof(decimal))]
        MBdg =  17,
        [TAFField(null, typeof(decimal))]
        MCdt =  18,
        [TAFField(null, typeof(decimal))]
        MDbt =  19,
        [TAFField(null, typeof(decimal))]
        MFwd =  20,
        [TAFField(null, typeof(decimal))]
        MTot =  21,
        [TAFField(null, typeof(decimal))]
        MTot1 =  22,
        [TAFField(null, typeof(decimal))]
        MTot2 =  23,
        [TAFField(null, typeof(int))]
        NCdt =  24,
        [TAFField(null, typeof(int))]
        NDbt =  25,
        [TAFField(null, typeof(int))]
        NOp =  26,
        [TAFField(null, typeof(string))]
        Payit =  27,
        [TAFField(null, typeof(string))]
        PCode =  28,
        [TAFField(null, typeof(string))]
        Ref =  29,
        [TAFField(null, typeof(long))]
        PkKey =  30,
        [TAFField(null, typeof(string))]
        Sort =  31,
        /// <summary>
        /// Text carries Creditor_VATIDNumber, so this string field is mapped in PKk but not in PKd.
        /// </summary>
        [TAFField(TzCreditorFilter.Creditor_VATIDNumber, typeof(string))]
        Text =  32,
        [TAFField(null, typeof(string))]
        VAcc =  33,
        [TAFField(null, typeof(int))]
        WrnLk =  34,
        /// <summary>
        /// ZabId stays unmapped, as in PKd.
        /// </summary>
        [TAFField(null, typeof(string))]
        ZabId =  35,
    } // TAFPKkEnum
    #pragma warning restore 1591
#endregion

#region Enum TAFPlanEnum
    #pragma warning disable 1591
    /// <summary>
    /// Enum with all table field IDs for table Plan
    /// </summary>
    public enum TAFPlanEnum
    {
        /// <summary>
        /// Only KeyId, Text and Text2 carry constants, all from TzCOATreeViewFilter; the other
        /// thirty fields are null-mapped.
        /// </summary>
        [TAFField(null, typeof(decimal))]
        FCdt =  0,
        [TAFField(null, typeof(decimal))]
        FDbt =  1,
        [TAFField(null, typeof(decimal))]
        FFwd =  2,
        [TAFField(null, typeof(string))]
        Flag2 =  3,
        [TAFField(null, typeof(int))]
        Flags =  4,
        [TAFField(null, typeof(string))]
        IdCmp =  5,
        [TAFField(null, typeof(string))]
        IdLng =  6,
        [TAFField(null, typeof(string))]
        IdT1 =  7,
        [TAFField(null, typeof(string))]
        IdT2 =  8,
        [TAFField(null, typeof(string))]
        InsBr =  9,
        [TAFField(null, typeof(string))]
        InsSn =  10,
        /// <summary>
        /// KeyId sits at 11 and carries COATreeView_Account, so the key is not field 0 in this
        /// table.
        /// </summary>
        [TAFField(TzCOATreeViewFilter.COATreeView_Account, typeof(string))]
        KeyId =  11,
        [TAFField(null, typeof(int))]
        Level =  12,
        [TAFField(null, typeof(decimal))]
        MBdg =  13,
        [TAFField(null, typeof(decimal))]
        MBdg2 =  14,
        [TAFField(null, typeof(decimal))]
        MCdt =  15,
        [TAFField(null, typeof(decimal))]
        MDbt =  16,
        [TAFField(null, typeof(decimal))]
        MFwd =  17,
        [TAFField(null, typeof(decimal))]
        MPrv =  18,
        [TAFField(null, typeof(int))]
        NCdt =  19,
        [TAFField(null, typeof(int))]
        NDbt =  20,
        /// <summary>
        /// Text and Text2 carry COATreeView_AccountText and COATreeView_AccountText2.
        /// </summary>
        [TAFField(TzCOATreeViewFilter.COATreeView_AccountText, typeof(string))]
        Text =  21,
        [TAFField(TzCOATreeViewFilter.COATreeView_AccountText2, typeof(string))]
        Text2 =  22,
        [TAFField(null, typeof(int))]
        Type =  23,
        [TAFField(null, typeof(int))]
        Type2 =  24,
        /// <summary>
        /// User1 to User4 (25–28) are decimal.
        /// </summary>
        [TAFField(null, typeof(decimal))]
        User1 =  25,
        [TAFField(null, typeof(decimal))]
        User2 =  26,
        [TAFField(null, typeof(decimal))]
        User3 =  27,
        [TAFField(null, typeof(decimal))]
        User4 =  28,
        /// <summary>
        /// UserFl is byte, the only byte field in these enums, while UsrFl at 32, a near-identical
        /// name, is int; the two are separate IDs.
        /// </summary>
        [TAFField(null, typeof(byte))]
        UserFl =  29,
        /// <summary>
        /// HgtA, HgtB and UsrFl (30–32) are int and close the enum.
        /// </summary>
        [TAFField(null, typeof(int))]
        HgtA =  30,
        [TAFField(null, typeof(int))]
        HgtB =  31,
        [TAFField(null, typeof(int))]
        UsrFl =  32,
    } // TAFPlanEnum
    #pragma warning restore 1591
#endregion

#region Enum TAFSysEnum
    #pragma warning disable 1591
    /// <summary>
    /// Enum with all table field IDs for table Sys
    /// </summary>
    public enum TAFSysEnum
    {
        /// <summary>
        /// Four unmapped fields, 0–3, where MType is the only int and the rest are strings.
        /// TAFTable.Sys also passes null for its TzTable.
        /// </summary>
        [TAFField(null, typeof(string))]
        Chars =  0,
        [TAFField(null, typeof(string))]
        FmtD =  1,
        [TAFField(null, typeof(string))]
        MName =  2,
        [TAFField(null, typeof(int))]
        MType =  3,
    } // TAFSysEnum
    #pragma warning restore 1591
#endregion

#region Enum TAFTaxEnum
    #pragma warning disable 1591
    /// <summary>
    /// Enum with all table field IDs for table Tax
    /// </summary>
    public enum TAFTaxEnum
    {
        /// <summary>
        /// AccId carries TzVATFrnFilter.GL_Account; EwAcc is unmapped.
        /// </summary>
        [TAFField(TzVATFrnFilter.GL_Account, typeof(string))]
        AccId =  0,
        [TAFField(null, typeof(string))]
        EwAcc =  1,
        /// <summary>
        /// NetIn is typed bool, the only bool field in these enums.
        /// </summary>
        [TAFField(null, typeof(bool))]
        NetIn =  2,
        /// <summary>
        /// Rate carries VAT_Rate and Quote, at 7, carries VAT_Percentage. RateS at 4 is an unmapped
        /// decimal.
        /// </summary>
        [TAFField(TzVATFrnFilter.VAT_Rate, typeof(decimal))]
        Rate =  3,
        [TAFField(null, typeof(decimal))]
        RateS =  4,
        // TaxId der TAF-Datei ist der Steuercode ("UStn"), nicht die Zahl vatID, die VATID bei 009 meint
        [TAFField(TzVATFilter.TaxID, typeof(string))]
        TaxId =  5,
        /// <summary>
        /// Text is unmapped, and Quote ends the enum at 7, giving eight Tax fields.
        /// </summary>
        [TAFField(null, typeof(string))]
        Text =  6,
        [TAFField(TzVATFrnFilter.VAT_Percentage, typeof(decimal))]
        Quote =  7,
    } // TAFTaxEnum
    #pragma warning restore 1591
#endregion

#region Enum TAFZabEnum
    #pragma warning disable 1591
    /// <summary>
    /// Enum with all table field IDs for table Zab
    /// </summary>
    public enum TAFZabEnum
    {
        /// <summary>
        /// Days carries PayTerm_NetPaymentDays; Days1, Days2, Dis1 and Dis2 are unmapped.
        /// </summary>
        [TAFField(TzPayTermFilter.PayTerm_NetPaymentDays, typeof(int))]
        Days =  0,
        [TAFField(null, typeof(int))]
        Days1 =  1,
        [TAFField(null, typeof(int))]
        Days2 =  2,
        [TAFField(null, typeof(decimal))]
        Dis1 =  3,
        [TAFField(null, typeof(decimal))]
        Dis2 =  4,
        /// <summary>
        /// Duty1 to Duty4 (5–8) are unmapped strings, and LimF and LimW after them are decimal.
        /// </summary>
        [TAFField(null, typeof(string))]
        Duty1 =  5,
        [TAFField(null, typeof(string))]
        Duty2 =  6,
        [TAFField(null, typeof(string))]
        Duty3 =  7,
        [TAFField(null, typeof(string))]
        Duty4 =  8,
        [TAFField(null, typeof(decimal))]
        LimF =  9,
        [TAFField(null, typeof(decimal))]
        LimW =  10,
        /// <summary>
        /// Text carries PayTerm_NetPayment; the Warn1–Warn4 int fields after it are unmapped.
        /// </summary>
        [TAFField(TzPayTermFilter.PayTerm_NetPayment, typeof(string))]
        Text =  11,
        [TAFField(null, typeof(int))]
        Warn1 =  12,
        [TAFField(null, typeof(int))]
        Warn2 =  13,
        [TAFField(null, typeof(int))]
        Warn3 =  14,
        [TAFField(null, typeof(int))]
        Warn4 =  15,
        /// <summary>
        /// ZabId, the last ID at 16, carries PayTermID, so Zab has 17 fields with ZabId placed
        /// last.
        /// </summary>
        [TAFField(TzPayTermFilter.PayTermID, typeof(string))]
        ZabId =  16,
    } // TAFZabEnum
    #pragma warning restore 1591
#endregion
#endregion
}

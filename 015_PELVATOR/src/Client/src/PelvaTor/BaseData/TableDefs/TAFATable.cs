using System;

using IxtaVik;

namespace ATM
{
    #pragma warning disable 1591
    public enum TzConversionType { Import, Export, Convert };

    public enum TAFParserSource { TAF, CSV };

    public delegate void TzParserNeedDataEventHandler(TzParserEventArgs e);
    #pragma warning restore 1591

#region pre-defined tables (also as enum)
    
    /// <summary>
    /// predefined table enum
    /// </summary>
    [Serializable]
    public enum TAFTable
    {
      /// <summary>
      /// table BText - Bank Products
      /// </summary>
      [TAFTable(typeof(TAFBTextObject), typeof(TAFBTextEnum), "sfbtext.csv", null)]
      BText = 1,
      /// <summary>
      /// table Acc - GL balance sheet
      /// </summary>
      [TAFTable(typeof(TAFAccObject), typeof(TAFAccEnum), "sfbkto.csv", TzTable.Acc)]
      Acc = 2,
      /// <summary>
      /// table Plan - Chart of Accounts
      /// </summary>
      [TAFTable(typeof(TAFPlanObject), typeof(TAFPlanEnum), "sfbkpl00.csv", TzTable.Plan)]
      Plan = 3,
      /// <summary>
      /// table FCur - Currency Codes
      /// </summary>
      [TAFTable(typeof(TAFFCurObject), typeof(TAFFCurEnum), "sfbfw.csv", TzTable.FCur)]
      FCur = 4,
      /// <summary>
      /// table Tax - Tax Rates
      /// </summary>
      [TAFTable(typeof(TAFTaxObject), typeof(TAFTaxEnum), "sfbtax.csv", TzTable.Tax)]
      Tax = 5,
      /// <summary>
      /// table Zab - Payment Terms
      /// </summary>
      [TAFTable(typeof(TAFZabObject), typeof(TAFZabEnum), "sfbzab.csv", TzTable.Zab)]
      Zab = 6,
      /// <summary>
      /// table BAcc - Banking Acc.
      /// </summary>
      [TAFTable(typeof(TAFBAccObject), typeof(TAFBAccEnum), "sfbbank.csv", TzTable.BAcc)]
      BAcc = 7,
      /// <summary>
      /// table Adr - Address File
      /// </summary>
      [TAFTable(typeof(TAFAdrObject), typeof(TAFAdrEnum), "sfbadr.csv", TzTable.Adr)]
      Adr = 8,
      /// <summary>
      /// table Kont - Contacts
      /// </summary>
      [TAFTable(typeof(TAFKontObject), typeof(TAFKontEnum), null, TzTable.Kont)]
      Kont = 9,
      /// <summary>
      /// table PKd - Debtor Master
      /// </summary>
      [TAFTable(typeof(TAFPKdObject), typeof(TAFPKdEnum), "sfbpkd.csv", TzTable.PKd)]
      PKd = 10,
      /// <summary>
      /// table PKk - Creditor Master
      /// </summary>
      [TAFTable(typeof(TAFPKkObject), typeof(TAFPKkEnum), "sfbpkk.csv", TzTable.PKk)]
      PKk = 11,
      /// <summary>
      /// table OPd - Customer
      /// </summary>
      [TAFTable(typeof(TAFOPdObject), typeof(TAFOPdEnum), "sfbopd.csv", TzTable.OPk)]
      OPd = 12,
      /// <summary>
      /// table OPk - Supplier
      /// </summary>
      [TAFTable(typeof(TAFOPkObject), typeof(TAFOPkEnum), "sfbopk.csv", TzTable.OPk)]
      OPk = 13,
      /// <summary>
      /// table Bk - invoice registers Sales
      /// </summary>
      [TAFTable(typeof(TAFBkObject), typeof(TAFBkEnum), "sfbbuch.csv", TzTable.Bk)]
      Bk = 14,
      /// <summary>
      /// table Blg - Posting Records
      /// </summary>
      [TAFTable(typeof(TAFBlgObject), typeof(TAFBlgEnum), null, TzTable.Blg)]
      Blg = 15,
      /// <summary>
      /// table Sys - System Settings.
      /// </summary>
      [TAFTable(typeof(TAFSysObject), typeof(TAFSysEnum), null, null)]
      Sys = 16,
    } // TAFTable
#endregion
}

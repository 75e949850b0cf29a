/*
 * Wraps a VAT table row for COM clients. Code, description and the inclusive flag come from the
 * row's own columns. The account, period, rate and quote come from related columns reached through
 * TzVATFrnFilter. IsInputTax and AccountCode are read-only here.
 */
namespace DradaVel;

using System;
using System.Runtime.InteropServices;
using IxtaVik;

[Guid("AEF90F39-74AF-45b0-895E-048C4EB250F4")]
[ClassInterface(ClassInterfaceType.None)]
[ComVisible(true)]
public class VAT : TzDataRow, IVAT
{
    public VAT()
        : base(TzTable.VAT)
    {
    }

    public override string ToString()
    {
        return this.Code;
    }

    public int AccountFID
    {
        get { return this[TzVATFrnFilter.IntfAcc_Acc].IntValue; }
        set { this[TzVATFrnFilter.IntfAcc_Acc].Value = value; }
    }

    public string Code
    {
        // Unlike the user classes, these text getters use StringValue, so padding is not trimmed.
        get { return this[TzVATFilter.Code].StringValue; }
        set { this[TzVATFilter.Code].Value = value; }
    }

    public string Description
    {
        get { return this[TzVATFilter.Descript].StringValue; }
        set { this[TzVATFilter.Descript].Value = value; }
    }

    public bool IsInclusive
    {
        get { return this[TzVATFilter.Inclusive].BooleanValue; }
        set { this[TzVATFilter.Inclusive].Value = value; }
    }

    public bool IsInputTax
    {
        get { return this[TzVATFrnFilter.IsInputTax].BooleanValue; }
    }

    public decimal Quote
    {
        // Quote and Rate are read from columns of the linked VAT period, which VatPeriodFID
        // identifies.
        get { return this[TzVATFrnFilter.IntfPeri_ID_IntfVATQuote].DecimalValue; }
        set { this[TzVATFrnFilter.IntfPeri_ID_IntfVATQuote].Value = value; }
    }

    public decimal Rate
    {
        get { return this[TzVATFrnFilter.IntfPeri_ID_IntfVATRate].DecimalValue; }
        set { this[TzVATFrnFilter.IntfPeri_ID_IntfVATRate].Value = value; }
    }

    public int VatPeriodFID
    {
        get { return this[TzVATFrnFilter.IntfPeri_ID].IntValue; }
        set { this[TzVATFrnFilter.IntfPeri_ID].Value = value; }
    }

    /// <summary>
    /// Read-only: the account code is shown next to AccountFID but can only change through the
    /// account link.
    /// </summary>
    public string AccountCode
    {
        get { return this[TzVATFrnFilter.IntfAcc_Code].StringValue; }
    }

    int IVAT.ID
    {
        // The interface ID delegates to the base row's ID instead of a filter column.
        get { return base.ID; }
        set { base.ID = value; }
    }
}

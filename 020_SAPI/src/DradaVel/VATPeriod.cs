/*
 * Wraps a VAT period row for COM clients. Its start date also serves as its display text.
 */
namespace DradaVel;

using System;
using System.Data;
using System.Runtime.InteropServices;
using IxtaVik;

[Guid("E64490BB-21BE-45d6-A58B-7DBCDABAD334")]
[ClassInterface(ClassInterfaceType.None)]
[ComVisible(true)]
public class VATPeriod : TzDataRow, IVATPeriod
{
    public VATPeriod()
        : base(TzTable.VATPeriod)
    {
    }

    /// <summary>
    /// Internal, so COM clients and other assemblies cannot reach this table.
    /// </summary>
    internal DataTable TableVAT { get; set; }

    public override string ToString()
    {
        // ToShortDateString formats with the current culture, so the text differs between locales.
        return this.DateFrom.ToShortDateString();
    }

    public DateTime DateFrom
    {
        get { return this[TzVATPeriodFilter.DateFrom].DateValue; }
        set { this[TzVATPeriodFilter.DateFrom].Value = value; }
    }

    int IVATPeriod.ID
    {
        get { return base.ID; }
        set { base.ID = value; }
    }
}

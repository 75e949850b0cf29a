/*
 * Defines a COM-exposed data row for one VAT entry, keyed by an int, whose class and properties
 * carry Map names tying them to stored fields.
 */
namespace TelneZa
{
    using System;
    using System.Runtime.InteropServices;

    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    [Guid("08E0AB3C-59B8-4B97-BB68-2F6A8A319A69")]
    [Map("VAT")]
    public class VAT : TzDataRow<int>, IVAT
    {
        /// <summary>
        /// Overrides only to attach the vatID Map name; get and set pass straight through to the
        /// base ID.
        /// </summary>
        [Map("vatID")]
        public override int ID
        {
            get => base.ID;
            set => base.ID = value;
        }

        [Map("accountFID")]
        public int AccountFID { get; internal set; }

        [Map("code")]
        public string Code { get; set; }

        [Map("description")]
        public string Description { get; set; }

        [Map("isInclusive")]
        public bool IsInclusive { get; set; }

        [Map("isInputTax")]
        public bool IsInputTax { get; internal set; }

        [Map("quote")]
        public decimal Quote { get; set; }

        [Map("rate")]
        public decimal Rate { get; set; }

        [Map("vatPeriodFID")]
        public int VatPeriodFID { get; set; }

        [Map("accountCode")]
        public string AccountCode { get; internal set; }

        /// <summary>
        /// Returns Code as is, so a row with no code yields null.
        /// </summary>
        public override string ToString() => this.Code;
    }
}

/*
 * Wraps an open-item object whose amounts, dates, bank data, payment terms and dunning level are
 * read-only and fetched on every access, with enumeration inherited from the base class.
 * LoadByOPNr loads one item, and AlibabaMandant.GetOP turns a non-zero result into null.
 */
using System;

namespace ATM.AlibabaData
{
	internal class AlibabaOP : AlibabaEnumerableObject
	{
        internal AlibabaOP(object _obj) : base(_obj) {}

        /// <summary>
        /// The C# name differs from the late-bound property name: AdressId reads "AdrId".
        /// </summary>
        internal string AdressId => (string)this.GetProperty("AdrId");

        public override string ObjectName => "OP";

        internal string BankId => (string) this.GetProperty("BankId");

        internal string BankKto => (string)this.GetProperty("BankKto");

        internal string BankNr => (string)this.GetProperty("BankNr");

        internal decimal BetragFaktura => (decimal)this.GetProperty("BetragFaktura");

        internal decimal Saldo => (decimal)this.GetProperty("Saldo");

        internal decimal SaldoFW => (decimal)this.GetProperty("SaldoFW");

        internal decimal BetragFakturaFW => (decimal)this.GetProperty("BetragFakturaFW");

        internal DateTime Datum => (DateTime)this.GetProperty("Datum");

        internal DateTime Faellig => (DateTime)this.GetProperty("Faellig");

        internal bool IstKredi => (bool)this.GetProperty("IstKredi");

        internal string OPNr => (string)this.GetProperty("OPNr");

        internal int PKNr => (int)this.GetProperty("PKNr");

        internal string Referenz => (string)this.GetProperty("Referenz");

        internal string SteuerID => (string)this.GetProperty("SteuerID");

        internal string Text => (string)this.GetProperty("Text");

        internal decimal Vortrag => (decimal)this.GetProperty("Vortrag");

        internal decimal VortragFW => (decimal)this.GetProperty("VortragFW");

        internal short Zahlungsart => (short)this.GetProperty("Zahlungsart");

        internal string ZbID => (string)this.GetProperty("ZbID");

        internal short MahnStufe => (short)this.GetProperty("MahnStufe");

        internal short LoadByOPNr(string OPNumber)
        {
            // Returns the raw Lesen result. 0 is treated as found by AlibabaMandant.GetOP.
            return (short)this.InvokeMethod("Lesen", new object[] {OPNumber});
        }
	}
}

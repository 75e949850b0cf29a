/*
 * Exposes the fields of a late-bound posting object, reads records one after another through the
 * base class, and loads a single posting by voucher number and index with LoadByBelegNr. Most
 * getters unbox the returned value directly to the declared type, so the late-bound object must
 * return exactly that type or the cast throws InvalidCastException. Gruppe and TypTrans are read
 * differently to cope with the type that actually comes back.
 */
using System;

namespace ATM.AlibabaData
{
	internal class AlibabaBuchung : AlibabaEnumerableObject
	{
		internal AlibabaBuchung(object _obj) : base(_obj) {}

        internal int BelegNr => (int)GetProperty("BelegNr");

        public override string ObjectName => "Buchung";

        internal short BelegIndex => (short)this.GetProperty("BelegIndex");

        internal decimal Betrag => (decimal)this.GetProperty("Betrag");

        internal decimal BetragSteuer => (decimal)this.GetProperty("BetragSteuer");

        internal decimal BetragFW => (decimal)this.GetProperty("BetragFW");

        internal string Code => (string) this.GetProperty("Code");

        internal DateTime Datum => (DateTime) this.GetProperty("Datum");

        /// <summary>
        /// A boxed short cannot be unboxed straight to char, so it is unboxed to short first and
        /// then converted. For example, a Gruppe value of 65 becomes 'A'.
        /// </summary>
        internal char Gruppe => (char) (short) GetProperty("Gruppe");

        internal bool IstHaben => (bool) this.GetProperty("IstHaben");

        internal string KontoNr => (string)this.GetProperty("KontoNr");
		
		internal string GKontoNr => (string) this.GetProperty("GKontoNr");

        internal short KstIndex => (short)this.GetProperty("KstIndex");
		
		internal string OPNr => (string)this.GetProperty("OPNr");
		
		internal int TypTrans
		{
			get
			{
                var retval = this.GetProperty("TypTrans");
                // Convert.ToInt32 accepts any numeric box, such as short, byte or int, whereas a
                // plain (int) cast would throw unless the box held an int.
                return Convert.ToInt32(retval);
			}
		}
		
		internal int PKNr => (int)this.GetProperty("PKNr");

        internal string SteuerID => (string)this.GetProperty("SteuerID");

        internal short SteuerIndex => (short)this.GetProperty("SteuerIndex");
		
		internal string Text => (string)this.GetProperty("Text");
		
		internal short Typ => (short)this.GetProperty("Typ");

        internal bool IstErsteBOP => (bool) this.GetProperty("IstErsteBOP");
		
		internal short Ursprung => (short)this.GetProperty("Ursprung");

        /// <summary>
        /// Calls the late-bound Lesen with the voucher number and index and returns its result.
        /// AlibabaMandant.GetBuchung treats 0 as success.
        /// </summary>
        internal short LoadByBelegNr(int _nr, short _index)
		{
			return (short)this.InvokeMethod("Lesen", new object[] { _nr, _index });
		}
	}
}

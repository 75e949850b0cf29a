/*
 * Wraps a voucher object whose posting methods forward their arguments positionally to the
 * same-named late-bound methods and return the object's short result code unchanged. The code does
 * not check that result, so callers must. Lesen loads an existing voucher and SetBelegNr and
 * SetGrpCode set its header. Leeren resets it, and Ersetzen passes the mandant object to the
 * method of that name.
 */
namespace ATM.AlibabaData
{
	internal class AlibabaBeleg : AlibabaObject
	{
		internal AlibabaBeleg(object _obj) : base(_obj) {}

        internal int AnzBuchungen => (int)GetProperty("AnzBuchungen");

        internal bool IstLeer => (bool)GetProperty("IstLeer");

        internal float Bilanz => (float)GetProperty("Bilanz");

        public override string ObjectName => "Beleg";

        /// <summary>
        /// The array is passed to InvokeMember in this exact order, so the order of Datum,
        /// IstHaben, KtoID, Text and Betrag must match the late-bound method's parameter list.
        /// Reordering it would bind values to the wrong parameters.
        /// </summary>
        internal short Buchen(object Datum, bool IstHaben, string KtoID, string Text, object Betrag)
		{
			return (short)this.InvokeMethod("Buchen", new object[] { Datum, IstHaben, KtoID, Text, Betrag });
		}
		
		/// <summary>
		/// Like Buchen, but with a KstID before Text and a foreign-currency amount BetragFW after
		/// Betrag, both in fixed positions.
		/// </summary>
		internal short Buchen2(object Datum, bool IstHaben, string KtoID, string KstID, string Text, object Betrag, object BetragFW)
		{
			return (short)this.InvokeMethod("Buchen2", new object[] { Datum, IstHaben, KtoID, KstID, Text, Betrag, BetragFW });
		}
		
		internal short BuchenSt(object Datum, bool IstHaben, string KtoID, string KstID, string Text, object Betrag, object BetragFW, object Steuerbetrag, object Steuer)
		{
			return (short)this.InvokeMethod("BuchenSt", new object[] { Datum, IstHaben, KtoID, KstID, Text, Betrag, BetragFW, Steuerbetrag, Steuer });
		}
		
		internal short BuchungAufOP(object mandant, string OPNr, bool ErsteBOP)
		{
			return (short)this.InvokeMethod("BuchungAufOP", new object[] { mandant, OPNr, ErsteBOP });
		}
		
		/// <summary>
		/// Returns the raw result of Lesen. Unlike the Get methods in AlibabaMandant, this does not
		/// turn a non-zero result into null.
		/// </summary>
		internal short Lesen(int BelegNr, object mandant)
		{
			return (short)this.InvokeMethod("Lesen", new object[] { BelegNr, mandant });
		}
		
		internal void Leeren()
		{
			this.InvokeMethod("Leeren");
		}

		internal short Ersetzen(object mandant)
		{
			return (short)this.InvokeMethod("Ersetzen", new object[] { mandant });
		}

        internal void SetBelegNr(int belegNr)
        {
            this.InvokeMethod("SetBelegNr", new object[] {belegNr});
        }

        internal void SetGrpCode(int GrpCode)
        {
            this.InvokeMethod("SetGrpCode", new object[] { GrpCode });
        }
	}
}

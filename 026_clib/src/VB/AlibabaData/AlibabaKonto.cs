/*
 * Wraps an account object whose number, descriptions and type can be both read and written, while
 * its other fields are read-only. LoadByKontoNr loads one account. Einfugen and Schreiben call
 * insert and write methods that take no arguments on the late-bound object, so the property values
 * must be set before either is called, as AlibabaMandant.AddNewKonto does. Each method returns the
 * raw short result.
 */
namespace ATM.AlibabaData
{
	internal class AlibabaKonto : AlibabaEnumerableObject
	{
		internal AlibabaKonto(object _obj) : base(_obj) {}

        internal string Bezeichnung
        {
            // The setter writes straight to the late-bound object through SetProperty. Nothing is
            // stored in this wrapper.
            get => (string)this.GetProperty("Bezeichnung");
            set => this.SetProperty("Bezeichnung", value);
        }

        public override string ObjectName => "Konto";

        internal string Bezeichnung2
        {
            get => (string)this.GetProperty("Bezeichnung2");
            set => this.SetProperty("Bezeichnung2", value);
        }
		
		internal decimal Budget => (decimal)this.GetProperty("Budget");

        internal string Code => (string)this.GetProperty("Code");

        internal bool FlagKeineLeeren => (bool)this.GetProperty("FlagKeineLeeren");
		
		internal string FwID => (string)this.GetProperty("FwID");
		
		internal bool IstGeheim => (bool)this.GetProperty("IstGeheim");
		
		internal bool IstKstZwingend => (bool)this.GetProperty("IstKstZwingend");
		
		internal string KontoNr
        {
            get => (string)this.GetProperty("KontoNr");
            set => this.SetProperty("KontoNr", value);
        }

        internal string KostenStelle => (string)this.GetProperty("KostenStelle");
		
		internal string SteuerID => (string)this.GetProperty("SteuerID");

        internal short Typ
        {
            get => (short)this.GetProperty("Typ");
            // The value is passed boxed as a short, the same type the getter unboxes to.
            set => this.SetProperty("Typ", value);
        }
		
		internal decimal Vortrag => (decimal)this.GetProperty("Vortrag");
		
		internal decimal VortragFW => (decimal)this.GetProperty("VortragFW");

        /// <summary>
        /// Calls the late-bound Lesen with the account number. AlibabaMandant.GetKonto returns the
        /// wrapper only when this returns 0.
        /// </summary>
        internal short LoadByKontoNr(string _kontoNr)
		{
			return (short)this.InvokeMethod("Lesen", new object[] { _kontoNr });
		}

		internal short Einfugen(object mandant)
		{
			// Reflection's "[DISPID=n]" name form makes InvokeMember call the COM member by its
			// dispatch ID rather than by name.
			return (short)this.InvokeMethod("[DISPID=31]", new object[]{});
		}
		
		internal short Schreiben(object mandant)
		{
			return (short)this.InvokeMethod("Schreiben", new object[]{});
		}

	}
}

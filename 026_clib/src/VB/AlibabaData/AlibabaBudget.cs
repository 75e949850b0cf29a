/*
 * Wraps a budget object. Lesen selects a budget by account and cost-centre number, Initialisieren
 * passes a code through, and GetMonat and GetQuartal return decimal amounts for the code they are
 * given. Every call returns whatever the late-bound method returns, cast to short or decimal.
 */
namespace ATM.AlibabaData
{
	internal class AlibabaBudget : AlibabaEnumerableObject
	{
		internal AlibabaBudget(object _obj) : base(_obj) {}

        public override string ObjectName => "Budget";

        internal string KontoNr => (string)this.GetProperty("KontoNr");

        internal string KstNr => (string)this.GetProperty("KstNr");

        internal decimal GetMonat(int monthCode)
		{
			return (decimal)this.InvokeMethod("GetMonat", new object[]{monthCode});
		}
		
		internal decimal GetQuartal(int quartalCode)
		{
			return (decimal)this.InvokeMethod("GetQuartal", new object[]{quartalCode});
		}
		
		internal short Lesen(string KontoNr, string KstNr)
		{
			return (short)this.InvokeMethod("Lesen", new object[]{KontoNr, KstNr});
		}
		
		internal short Initialisieren(int code)
		{
			return (short)this.InvokeMethod("Initialisieren", new object[]{code});
		}
	}
}

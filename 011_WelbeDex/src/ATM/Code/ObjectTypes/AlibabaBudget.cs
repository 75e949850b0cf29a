/*
 * Typed view of a Budget object. String properties fetch named values, and methods call named
 * methods through InvokeMethod. GetMonat and GetQuartal return decimal amounts for a given code.
 * Lesen loads a budget by KontoNr and KstNr, and Initialisieren takes a code; both return a short
 * status.
 */
using LORRADEX;
using System.Runtime.Serialization;

namespace ATM;

[DataContract]
public class AlibabaBudget : AlibabaEnumerableObject, IAlibabaBudget
{
    public override string ObjectName => "Budget";

    public string KontoNr => (string)base.GetProperty("KontoNr");

    public string KstNr => (string)base.GetProperty("KstNr");

    public string BudgetListe => (string)base.GetProperty("BudgetListe");

    public string BudgetNameListe => (string)base.GetProperty("BudgetNameListe");

    public AlibabaBudget(object _obj)
        : base(_obj)
    {
    }

    public decimal GetMonat(int monthCode)
    {
        // The result must be a boxed decimal, or the cast throws.
        return (decimal)InvokeMethod("GetMonat", monthCode);
    }

    public decimal GetQuartal(int quartalCode)
    {
        return (decimal)InvokeMethod("GetQuartal", quartalCode);
    }

    public short Lesen(string KontoNr, string KstNr)
    {
        return (short)InvokeMethod("Lesen", KontoNr, KstNr);
    }

    public short Initialisieren(int code)
    {
        return (short)InvokeMethod("Initialisieren", code);
    }
}

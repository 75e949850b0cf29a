/*
 * Typed view of a Konto object, read by name through GetProperty. Bezeichnung, Bezeichnung2,
 * KontoNr and Typ also write through SetProperty. The amount properties unbox to decimal and the
 * flags unbox to bool, so the stored types must match exactly. LoadByKontoNr, Einfugen and
 * Schreiben call named methods through InvokeMethod and return the short status unchanged. Its
 * ObjectName "Konto" appears in the LesenRel error text from the base class.
 */
using LORRADEX;
using System.Runtime.Serialization;

namespace ATM;

[DataContract]
public class AlibabaKonto : AlibabaEnumerableObject, IAlibabaKonto
{
    /// <summary>
    /// Saldo and SaldoFW are read-only; a decimal value is needed or the cast throws.
    /// </summary>
    public decimal Saldo => (decimal)base.GetProperty("Saldo");

    public decimal SaldoFW => (decimal)base.GetProperty("SaldoFW");

    public string Bezeichnung
    {
        get
        {
            return (string)base.GetProperty("Bezeichnung");
        }
        set
        {
            // Writes by name through SetProperty; a later Bezeichnung read returns the value the
            // base object holds.
            SetProperty("Bezeichnung", value);
        }
    }

    public override string ObjectName => "Konto";

    public string Bezeichnung2
    {
        get
        {
            return (string)base.GetProperty("Bezeichnung2");
        }
        set
        {
            SetProperty("Bezeichnung2", value);
        }
    }

    public decimal Budget => (decimal)base.GetProperty("Budget");

    public string Code => (string)base.GetProperty("Code");

    public bool FlagKeineLeeren => (bool)base.GetProperty("FlagKeineLeeren");

    public string FwID => (string)base.GetProperty("FwID");

    public bool IstGeheim => (bool)base.GetProperty("IstGeheim");

    public bool IstKstZwingend => (bool)base.GetProperty("IstKstZwingend");

    public string KontoNr
    {
        get
        {
            return (string)base.GetProperty("KontoNr");
        }
        set
        {
            SetProperty("KontoNr", value);
        }
    }

    public string KostenStelle => (string)base.GetProperty("KostenStelle");

    public string SteuerID => (string)base.GetProperty("SteuerID");

    public short Typ
    {
        get
        {
            return (short)base.GetProperty("Typ");
        }
        set
        {
            // The value is boxed as a short, which matches the short cast in the getter.
            SetProperty("Typ", value);
        }
    }

    public decimal Vortrag => (decimal)base.GetProperty("Vortrag");

    public decimal VortragFW => (decimal)base.GetProperty("VortragFW");

    public AlibabaKonto(object _obj)
        : base(_obj)
    {
    }

    /// <summary>
    /// Forwards to the wrapped Lesen method with the account number and returns its status.
    /// </summary>
    public short LoadByKontoNr(string _kontoNr)
    {
        return (short)InvokeMethod("Lesen", _kontoNr);
    }

    public short Einfugen(object mandant)
    {
        return (short)InvokeMethod("[DISPID=31]");
    }

    public short Schreiben(object mandant)
    {
        return (short)InvokeMethod("Schreiben");
    }
}

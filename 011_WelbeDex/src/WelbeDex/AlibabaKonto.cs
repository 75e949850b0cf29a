/*
 * Wraps a Konto object whose properties read their values by name through GetProperty; the two
 * Bezeichnung properties also write back through SetProperty. LoadByKontoNr, Einfugen and
 * Schreiben call the underlying Lesen, Einfuegen and Schreiben and return their short status.
 * AlibabaMandant.GetKonto treats any status but 0 as failure.
 */
using ATM;
using System.Runtime.Serialization;
using System.ServiceModel;

namespace LORRADEX
{
  [DataContract]
  public class AlibabaKonto : AlibabaEnumerableObject, IAlibabaKonto
  {
    public AlibabaKonto(object mandant) : base(mandant) { }

    public override string ObjectName => "Konto";

    public string Bezeichnung
    {
      get => (string)GetProperty(nameof(Bezeichnung));
      set => SetProperty(nameof(Bezeichnung), value);
    }

    public string  Bezeichnung2
    {
      get => (string)GetProperty(nameof(Bezeichnung2));
      set => SetProperty(nameof(Bezeichnung2), value);
    }

    public decimal Budget => (decimal)GetProperty(nameof(Budget));

    public string Code => (string)GetProperty(nameof(Code));

    public bool FlagKeineLeeren => (bool)GetProperty(nameof(FlagKeineLeeren));

    public string FwID => (string)GetProperty(nameof(FwID));

    public bool IstGeheim => (bool)GetProperty(nameof(IstGeheim));

    public bool IstKstZwingend => (bool)GetProperty(nameof(IstKstZwingend));

    public string KontoNr => (string)GetProperty(nameof(KontoNr));

    public string KostenStelle => (string)GetProperty(nameof(KostenStelle));

    public string SteuerID => (string)GetProperty(nameof(SteuerID));

    public short Typ => (short)GetProperty(nameof(Typ));

    public decimal Vortrag => (decimal)GetProperty(nameof(Vortrag));

    public decimal VortragFW => (decimal)GetProperty(nameof(VortragFW));

    public decimal Saldo => (decimal)GetProperty(nameof(Saldo));

    public decimal SaldoFW => (decimal)GetProperty(nameof(SaldoFW));


    /// <summary>
    /// The unboxing cast needs the call to return a boxed short; a status of another numeric type
    /// throws InvalidCastException.
    /// </summary>
    public short LoadByKontoNr(string kontoNr)
    {
      return (short)this.InvokeMethod("Lesen", new object[] { kontoNr });
    }

    /// <summary>
    /// Sends no arguments, so the underlying call acts on this wrapped object as it currently is.
    /// </summary>
    public short Einfugen(object mandant)
    {
      return (short)InvokeMethod("Einfuegen", null);
    }

    public short Schreiben(object mandant)
    {
      return (short)InvokeMethod("Schreiben", null);
    }

  }

}

/*
 * Contract implemented by AlibabaKonto: the two Bezeichnung properties are writable and everything
 * else is read-only.
 */
using ATM;
using System.ServiceModel;

namespace LORRADEX
{
  public interface IAlibabaKonto
  {
    string Bezeichnung { get; set; }
    string Bezeichnung2 { get; set; }
    decimal Budget { get; }
    string Code { get; } // ENUM_TDBKONTOCODE
    bool FlagKeineLeeren { get; }
    string FwID { get; }
    bool IstGeheim { get; }
    bool IstKstZwingend { get; }
    string KontoNr { get; }
    string KostenStelle { get; }
    string SteuerID { get; }
    short Typ { get; } // ENUM_TDBKONTOTYP
    decimal Vortrag { get; }
    decimal VortragFW { get; }
    decimal Saldo { get; }
    decimal SaldoFW { get; }
    /// <summary>
    /// Returns the raw status; AlibabaMandant.GetKonto is the caller that checks it for 0.
    /// </summary>
    short LoadByKontoNr(string kontoNr);
    short Einfugen(object mandant);
    short Schreiben(object mandant);
  }
}

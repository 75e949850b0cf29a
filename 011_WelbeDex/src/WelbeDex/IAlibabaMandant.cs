/*
 * Contract that AlibabaMandant fulfils and that AlibabaProxyClient.CreateMandant returns. It
 * extends IAlibabaObject, so a Mandant can travel through the proxy and be resolved by its ID.
 */
using ATM;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ServiceModel;

namespace LORRADEX
{
  public interface IAlibabaMandant : IAlibabaObject
  {
    string Passwort { get; }
    string Name { get; }
    string ZipAndCity { get; }
    string Street { get; }
    string Number { get; }

    DateTime DatumAnfang { get; }
    DateTime DatumEnde { get; }

    string Currency { get; }
    string ResultAccountCode { get; }
    void Login(string path, AccessType accessType, string password);
    void Logout();
    bool Opened { get; }
    int LetzteBlgNrLesen(string numRangeCode);

    // великое множество методов GetXXX()

    IEnumerable<IAlibabaWaehrung> GetWaehrungs();
    IEnumerable<IAlibabaNummernkreis> GetNummernkreises();
    IEnumerable<IAlibabaBankstamm> GetBankstamms();
    IEnumerable<IAlibabaBank> GetBanks();
    IEnumerable<IAlibabaCoa> GetCoas();
    /// <summary>
    /// The result depends on the chart id, and only the list for the id asked for last is cached.
    /// </summary>
    IEnumerable<IAlibabaStruktur> GetStrukturs(int _coaId);
    IAlibabaStruktur GetStruktur(); // Ermittelt die aktuell verwendete Kontenstruktur.
    IEnumerable<IAlibabaZahlbed> GetZahlbeds();
    IEnumerable<IAlibabaBuchung> GetBuchungs();
    IEnumerable<IAlibabaPK> GetPKs();
    IEnumerable<IAlibabaAdresse> GetAdresses(); 
    /// <summary>
    /// Throws AlibabaErrorException when the record cannot be loaded, instead of returning a
    /// status.
    /// </summary>
    IAlibabaBuchung GetBuchung(int belegNr, short belegIndex);
    IEnumerable<IAlibabaSteuer> GetSteuers();
    /// <summary>
    /// Passing null returns an unloaded Konto without calling Lesen.
    /// </summary>
    IAlibabaKonto GetKonto(string _kontoNr);
    IEnumerable<IAlibabaOP> GetOPs();
    IEnumerable<IAlibabaBudget> GetBudgets();

  }
}

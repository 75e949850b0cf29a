/*
 * Read-only view of one Buchung record, as returned by AlibabaMandant.GetBuchungs and GetBuchung.
 */
using ATM;
using System;
using System.ServiceModel;

namespace LORRADEX
{
  public interface IAlibabaBuchung
  {
    int BelegNr { get; }
    short BelegIndex { get; }
    decimal Betrag { get; }
    decimal BetragSteuer { get; }
    decimal BetragFW { get; }
    string Code { get; }
    DateTime Datum { get; }
    char Gruppe { get; }
    bool IstHaben { get; }
    string KontoNr { get; }
    string GKontoNr { get; } // Gegenkonto
    short KstIndex { get; }
    string OPNr { get; }
    int TypTrans { get; }
    int PKNr { get; }
    string SteuerID { get; }
    short SteuerIndex { get; }
    string Text { get; }
    short Typ { get; } // ENUM_BUCHUNGSTYP
    bool IstErsteBOP { get; }
    short Ursprung { get; } // ENUM_BUCHUNGAUFWAND
    string LastUserChanged { get; }
    /// <summary>
    /// Returns a short status; AlibabaMandant.GetBuchung throws on any nonzero value.
    /// </summary>
    short LoadByBelegNr(int _nr, short _index);
  }

}

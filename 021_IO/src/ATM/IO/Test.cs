/*
 * Opens two sessions on the same data file, one with Fibu access and one with Kredi access, and
 * reads the period start and end dates. It then drains a series of enumerators into typed lists:
 * addresses, banks, bank masters, accounts, taxes, currencies and bookings come from the Fibu
 * session, while payment terms, open items and personal accounts come from the Kredi session.
 * Structures are read once for each id that GetCoas yields and gathered into one list. Both
 * sessions are logged out once every read is done.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows;

namespace ATM
{
    /// <summary>
    /// Static holder whose only member is Run.
    /// </summary>
    public static class Test
    {
        /// <summary>
        /// Runs login, loading and logout in sequence. Any exception is passed on to the caller.
        /// </summary>
        public static void Run()
        {
            // Parameter
            string filename = @"C:\ProgramData\Sage\Data\Rewe\Nordwerk.m03";

            // Try-Catch
            try
            {
                /* -------------------------------------------------------------------
                 *
                 *  DATENZUGRIFF AUFBAUEN
                 *
                ------------------------------------------------------------------- */

                // Datenzugriff für Finanzbuchhaltung aufbauen
                AlibabaMandant xFibuMd = new AlibabaMandant(true);
                // Logs in with AccessType.Fibu. The same file is opened a second time below with a
                // different access type, because each session supplies a different set of reads.
                xFibuMd.Login(filename, AccessType.Fibu, "");

                // Datenzugriff für kaufmännische und Finanzbuchhaltung aufbauen
                AlibabaMandant xKrediMd = new AlibabaMandant(true);
                // This Kredi session is the source for payment terms, open items and personal
                // accounts further down.
                xKrediMd.Login(filename, AccessType.Kredi, "");


                /* -------------------------------------------------------------------
                 *
                 *  DATEN FIBU
                 *
                ------------------------------------------------------------------- */

                // Hole Datum von und bis
                AlibabaDatum zDatumVon = xFibuMd.GetProperty("DatumAnfang");
                // Both dates are read by property key from the Fibu session and are assigned to
                // AlibabaDatum.
                AlibabaDatum zDatumBis = xFibuMd.GetProperty("DatumEnde");

                // Hole Adressen
                var adressen = new List<AlibabaAdresse>();
                // Each collection follows the same pattern: MoveNext must be called before Current
                // is read. Current is cast to the concrete type, and a wrong item type raises
                // InvalidCastException, which ends in the catch below.
                AlibabaObjectEnumerator adresenEnumerator = xFibuMd.GetAdresses();
                while (adresenEnumerator.MoveNext())
                {
                    AlibabaAdresse adresse = (AlibabaAdresse)adresenEnumerator.Current;
                    adressen.Add(adresse);
                }

                // Hole Banken
                var banks = new List<AlibabaBank>();
                AlibabaObjectEnumerator banksEnumerator = xFibuMd.GetBanks();
                while (banksEnumerator.MoveNext())
                {
                    AlibabaBank bank = (AlibabaBank)banksEnumerator.Current;
                    banks.Add(bank);
                }

                // Hole Bankstämme
                var bankstamms = new List<AlibabaBankstamm>();
                AlibabaObjectEnumerator bankstammsEnumerator = xFibuMd.GetBankstamms();
                while (bankstammsEnumerator.MoveNext())
                {
                    AlibabaBankstamm bankstamm = (AlibabaBankstamm)bankstammsEnumerator.Current;
                    bankstamms.Add(bankstamm);
                }

                // Hole Konten
                var konto = new List<AlibabaKonto>();
                AlibabaObjectEnumerator kontoEnumerator = xFibuMd.GetKontos();
                while (kontoEnumerator.MoveNext())
                {
                    AlibabaKonto konte = (AlibabaKonto)kontoEnumerator.Current;
                    konto.Add(konte);
                }

                // Hole Steuern
                var steuers = new List<AlibabaSteuer>();
                AlibabaObjectEnumerator steuersEnumerator = xFibuMd.GetSteuers();
                while (steuersEnumerator.MoveNext())
                {
                    AlibabaSteuer steuer = (AlibabaSteuer)steuersEnumerator.Current;
                    steuers.Add(steuer);
                }

                // Hole Währungen
                var waehrungs = new List<AlibabaWaehrung>();
                AlibabaObjectEnumerator waehrungsEnumerator = xFibuMd.GetWaehrungs();
                while (waehrungsEnumerator.MoveNext())
                {
                    AlibabaWaehrung waehrung = (AlibabaWaehrung)waehrungsEnumerator.Current;
                    waehrungs.Add(waehrung);
                }

                // Hole Zahlungsbedingungen
                var zahlbeds = new List<AlibabaZahlbed>();
                // Unlike the lists above, payment terms come from the Kredi session.
                AlibabaObjectEnumerator zahlbedsEnumerator = xKrediMd.GetZahlbeds();
                while (zahlbedsEnumerator.MoveNext())
                {
                    AlibabaZahlbed zahlbed = (AlibabaZahlbed)zahlbedsEnumerator.Current;
                    zahlbeds.Add(zahlbed);
                }

                // Hole Buchungen
                var buchungs = new List<AlibabaBuchung>();
                AlibabaObjectEnumerator buchungsEnumerator = xFibuMd.GetBuchungs();
                while (buchungsEnumerator.MoveNext())
                {
                    AlibabaBuchung buchung = (AlibabaBuchung)buchungsEnumerator.Current;
                    buchungs.Add(buchung);
                }

                // Hole offene Posten
                var ops = new List<AlibabaOP>();
                // Open items are read through the Kredi session.
                AlibabaObjectEnumerator opsEnumerator = xKrediMd.GetOPs();
                while (opsEnumerator.MoveNext())
                {
                    AlibabaOP op = (AlibabaOP)opsEnumerator.Current;
                    ops.Add(op);
                }

                // Hole Personenkonten
                var pks = new List<AlibabaPK>();
                // Personal accounts are also read through the Kredi session.
                AlibabaObjectEnumerator pksEnumerator = xKrediMd.GetPKs();
                while (pksEnumerator.MoveNext())
                {
                    AlibabaPK pk = (AlibabaPK)pksEnumerator.Current;
                    pks.Add(pk);
                }

                // Hole Strukturen
                var strukturen = new List<AlibabaStruktur>();
                // GetCoas returns a non-generic IList. Each item is cast to AlibabaCoa, and only
                // its Id is used.
                IList coaIds = xFibuMd.GetCoas();
                // The count is read once into v. An empty list skips the loop, which leaves
                // strukturen empty.
                for (int i = 0, v = coaIds.Count; i < v; i++)
                {
                    int coaId = ((AlibabaCoa)coaIds[i]).Id;
                    // Structures are fetched per id and appended to one flat list in id order. For
                    // example, two ids with 3 and 4 structures give 7 entries.
                    AlibabaObjectEnumerator struktursEnumerator = xFibuMd.GetStrukturs(coaId);
                    while (struktursEnumerator.MoveNext())
                    {
                        AlibabaStruktur struktur = (AlibabaStruktur)struktursEnumerator.Current;
                        strukturen.Add(struktur);
                    }
                }

                // The Fibu session is logged out first, then the Kredi session, after every read
                // has finished.
                xFibuMd.Logout();
                xKrediMd.Logout();
            }
            catch (Exception ex)
            {
                // Rethrows the caught exception to the caller.
                throw ex;
            }
        }
    }
}

/*
 * Opens one data file through the ATM library as two sessions, one with Fibu access and one with
 * Kredi access, then reads each kind of record those sessions expose into local lists. Addresses,
 * banks, bank master data, accounts, taxes, currencies, bookings and structures come from the Fibu
 * session, while Zahlbeds, OPs and PKs come from the Kredi session. Each reader is an
 * AlibabaObjectEnumerator drained with MoveNext and Current and cast to its concrete type. Both
 * sessions are logged out at the end of the try block.
 */
using ATM;
using System;
using System.Collections;
using System.Collections.Generic;

namespace LORRADEX
{
    #pragma warning disable CS0105  // Hinzugefügt, um Compilerwarnung zu unterdrücken
    #pragma warning disable CS1591  // Hinzugefügt, um Compilerwarnung zu unterdrücken

    public static class Test
    {
        /// <summary>
        /// Run takes no input and returns nothing, and the lists it fills stay local, so its only
        /// visible outcome is whether every call against the file succeeds or throws.
        /// </summary>
        public static void Run()
        {
            string pfad = @"C:\ProgramData\Sage\Data\Rewe\Demofirma.m03";

            try
            {
                AlibabaMandant mandantF = new AlibabaMandant(true);
                // Each session must be logged in before its Get calls run, and both use the same
                // path.
                mandantF.Login(pfad, AccessType.Fibu, "");

                AlibabaMandant mandantK = new AlibabaMandant(true);
                // GetZahlbeds, GetOPs and GetPKs below are called on this Kredi session, so moving
                // them to mandantF would change which access type serves those reads.
                mandantK.Login(pfad, AccessType.Kredi, "");

                // The returned values are not stored.
                mandantF.GetProperty("DatumAnfang");
                mandantF.GetProperty("DatumEnde");

                List<AlibabaAdresse> aa = new List<AlibabaAdresse>();
                AlibabaObjectEnumerator aoeAdressen = mandantF.GetAdresses();
                while (aoeAdressen.MoveNext())
                {
                    // The cast assumes the enumerator yields only AlibabaAdresse items, and any
                    // other item throws InvalidCastException, which goes to the catch block.
                    AlibabaAdresse a = (AlibabaAdresse)aoeAdressen.Current;
                    aa.Add(a);
                }

                List<AlibabaBank> ab = new List<AlibabaBank>();
                AlibabaObjectEnumerator aoeBanken = mandantF.GetBanks();
                while (aoeBanken.MoveNext())
                {
                    AlibabaBank b = (AlibabaBank)aoeBanken.Current;
                    ab.Add(b);
                }

                List<AlibabaBankstamm> ac = new List<AlibabaBankstamm>();
                AlibabaObjectEnumerator aoeBankstamms = mandantF.GetBankstamms();
                while (aoeBankstamms.MoveNext())
                {
                    AlibabaBankstamm c = (AlibabaBankstamm)aoeBankstamms.Current;
                    ac.Add(c);
                }

                List<AlibabaKonto> ad = new List<AlibabaKonto>();
                AlibabaObjectEnumerator aoeKontos = mandantF.GetKontos();
                while (aoeKontos.MoveNext())
                {
                    AlibabaKonto d = (AlibabaKonto)aoeKontos.Current;
                    ad.Add(d);
                }

                List<AlibabaSteuer> ae = new List<AlibabaSteuer>();
                AlibabaObjectEnumerator aoeSteuers = mandantF.GetSteuers();
                while (aoeSteuers.MoveNext())
                {
                    AlibabaSteuer e = (AlibabaSteuer)aoeSteuers.Current;
                    ae.Add(e);
                }

                List<AlibabaWaehrung> af = new List<AlibabaWaehrung>();
                AlibabaObjectEnumerator aoeWaehrungs = mandantF.GetWaehrungs();
                while (aoeWaehrungs.MoveNext())
                {
                    AlibabaWaehrung f = (AlibabaWaehrung)aoeWaehrungs.Current;
                    af.Add(f);
                }

                List<AlibabaZahlbed> ag = new List<AlibabaZahlbed>();
                AlibabaObjectEnumerator aoeZahlbeds = mandantK.GetZahlbeds();
                while (aoeZahlbeds.MoveNext())
                {
                    AlibabaZahlbed g = (AlibabaZahlbed)aoeZahlbeds.Current;
                    ag.Add(g);
                }

                List<AlibabaBuchung> ah = new List<AlibabaBuchung>();
                AlibabaObjectEnumerator aoeBuchungs = mandantF.GetBuchungs();
                while (aoeBuchungs.MoveNext())
                {
                    AlibabaBuchung h = (AlibabaBuchung)aoeBuchungs.Current;
                    ah.Add(h);
                }

                List<AlibabaOP> ai = new List<AlibabaOP>();
                AlibabaObjectEnumerator aoeOPs = mandantK.GetOPs();
                while (aoeOPs.MoveNext())
                {
                    AlibabaOP i = (AlibabaOP)aoeOPs.Current;
                    ai.Add(i);
                }

                List<AlibabaPK> aj = new List<AlibabaPK>();
                AlibabaObjectEnumerator aoePKs = mandantK.GetPKs();
                while (aoePKs.MoveNext())
                {
                    AlibabaPK j = (AlibabaPK)aoePKs.Current;
                    aj.Add(j);
                }

                List<AlibabaStruktur> ak = new List<AlibabaStruktur>();
                // Structures are fetched per GetCoas entry by its Id, so ak collects the Strukturs
                // of all entries in list order, and an empty list leaves ak empty.
                IList ail = mandantF.GetCoas();
                // index caches Count once, so the loop bound is fixed before the first pass.
                for (int i2 = 0, index = ail.Count; i2 < index; i2++)
                {
                    int iD = ((AlibabaCoa)ail[i2]).Id;
                    AlibabaObjectEnumerator aoeStrukturs = mandantF.GetStrukturs(iD);
                    while (aoeStrukturs.MoveNext())
                    {
                        AlibabaStruktur k = (AlibabaStruktur)aoeStrukturs.Current;
                        ak.Add(k);
                    }
                }

                // Logout runs only if every read above succeeded, because an exception jumps
                // straight to the catch and skips both calls.
                mandantF.Logout();
                mandantK.Logout();
            }
            catch (Exception exc)
            {
                // The exception is handed to the caller of Run, so Run does not handle failures
                // itself.
                throw exc;
            }
        }
    }
}

using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using IxtaVik;

namespace JalraRex
{
    /// <summary>
    /// Parteien (Adressen) des globalen Mandanten für die SAPI (024 TzClientManager) und TelneZa (025): speichern
    /// (CMD_PARTY_SAVE), lesen (CMD_PARTY_GET), über die Nummer finden (CMD_PARTY_FIND), über die freie Nummer finden
    /// (CMD_PARTY_FIND_FREE), alle lesen (CMD_PARTIES_GET).
    /// Die Antwort einer einzelnen Partei trägt die Tabellen, die der Client liest (FillPartyData): Party, PartyPerson,
    /// Debtor, DebtorPerson, Creditor, CreditorPerson, PayMethod.
    /// </summary>
    public partial class TzNetClient
    {
        #region Parteien

        /// <summary>
        /// Speichert die Partei aus der Tabelle Party (neu ohne partyID) mit ihrer Person (Tabelle Person oder
        /// PartyPerson); eine neue Partei ohne Nummer bekommt die nächste freie Nummer des Mandanten.
        /// </summary>
        internal TzCommandError bllSaveParty()
        {
            if (ClientID <= 0)
                return TzCommandError.GLOBAL_SET_CLIENT_CANT_FIND_CLIENT;

            DataTable partyIn = GetDataTableIn("Party");
            if (partyIn == null || partyIn.Rows.Count != 1)
                return TzCommandError.INVALID_INPUT_PARAMETR;
            var party = new TzDataRow(TzTable.Party);
            party.Import(partyIn.Rows[0], false);
            if (party[TzPartyFilter.name].StringTrimValue.Length == 0)
                return TzCommandError.INVALID_INPUT_PARAMETR;

            party[TzPartyFilter.clientFID].Value = ClientID;
            party[TzPartyFilter.userFID].Value = UserID;
            party[TzPartyFilter.modifyDate].Value = DateTime.Now;

            TzCommandError e;
            int partyID = party.ID;
            if (partyID > 0)
            {
                // vorhandene Partei: nur eine des globalen Mandanten, ihre Nummer bleibt
                TzDataRow old;
                if ((e = SelectParty(TzPartyFilter.partyID, partyID, out old)) != TzCommandError.OK)
                    return e;
                if (old == null)
                    return TzCommandError.PARTY_NOT_FOUND;
                party[TzPartyFilter.partyNum].Value = old[TzPartyFilter.partyNum].Value;

                var dbm = new TzDBManager(this, party);
                dbm.UpdFlt = dbm.UpdFlt.All ^ TzPartyFilter.partyID;
                dbm.Criteria.Add(TzPartyFilter.partyID, TzSQLOperator.Equal, partyID);
                if ((e = dbm.dbUpdate()) != TzCommandError.OK)
                    return e;
            }
            else
            {
                int partyNum = party[TzPartyFilter.partyNum].IntValue;
                if (partyNum <= 0)
                {
                    if ((e = NextPartyNum(out partyNum)) != TzCommandError.OK)
                        return e;
                    party[TzPartyFilter.partyNum].Value = partyNum;
                }
                else
                {
                    // die Nummer ist je Mandant eindeutig
                    TzDataRow same;
                    if ((e = SelectParty(TzPartyFilter.partyNum, partyNum, out same)) != TzCommandError.OK)
                        return e;
                    if (same != null)
                        return TzCommandError.INVALID_INPUT_PARAMETR;
                }

                var dbm = new TzDBManager(this, party);
                if ((e = dbm.dbInsert()) != TzCommandError.OK)
                    return e;
                partyID = dbm.DataRow.ID;
            }

            if ((e = SavePartyPerson(partyID)) != TzCommandError.OK)
                return e;
            if ((e = SavePartyDebtor(partyID)) != TzCommandError.OK)
                return e;

            return AddPartyOut(partyID);
        }

        /// <summary>
        /// Liest eine Partei über ihre ID (Tabelle Party, Spalte partyID)
        /// </summary>
        internal TzCommandError bllGetParty()
        {
            DataTable partyIn = GetDataTableIn("Party");
            if (partyIn == null || partyIn.Rows.Count != 1 || !partyIn.Columns.Contains("partyID"))
                return TzCommandError.INVALID_INPUT_PARAMETR;

            TzDataRow party;
            int partyID = Convert.ToInt32(partyIn.Rows[0]["partyID"]);
            TzCommandError e = SelectParty(TzPartyFilter.partyID, partyID, out party);
            if (e != TzCommandError.OK)
                return e;
            // partyID -1: eine neue Partei (015 TzFormParty.NewParty) mit der nächsten Nummer und leerer Person
            if (party == null && partyID != -1)
                return TzCommandError.PARTY_NOT_FOUND;
            if ((e = AddPartyOut(partyID)) != TzCommandError.OK)
                return e;
            if (partyID == -1)
            {
                int partyNum;
                if ((e = NextPartyNum(out partyNum)) != TzCommandError.OK)
                    return e;
                DataRow row = ds_out.Tables["Party"].Rows.Add();
                row["partyID"] = -1;
                row["partyNum"] = partyNum;
                ds_out.Tables["PartyPerson"].Rows.Add()["personID"] = -1;
            }
            return AddPartyWindowData();
        }

        /// <summary>
        /// Mit Settings.withAdditionalData (015 TzFormParty beim ersten Lesen): was das Parteifenster zur Auswahl braucht,
        /// die Vorgaben (IsDefault), Zahlungsarten, -bedingungen, Konten, Banken, Bankkonten, Länder, Sprachen und
        /// Mahngebühren des Mandanten.
        /// </summary>
        TzCommandError AddPartyWindowData()
        {
            DataTable settings = GetDataTableIn("Settings");
            if (settings == null || settings.Rows.Count == 0 || !settings.Columns.Contains("withAdditionalData") || settings.Rows[0].IsNull("withAdditionalData") || !Convert.ToBoolean(settings.Rows[0]["withAdditionalData"]))
                return TzCommandError.OK;
            var tables = new[]
            {
                Tuple.Create(TzTable.IsDefault, (Enum)TzIsDefaultFilter.clientFID, "IsDefault"), Tuple.Create(TzTable.PayType, (Enum)null, "PayType"),
                Tuple.Create(TzTable.PayTerm, (Enum)TzPayTermFilter.clientFID, "PayTerm"), Tuple.Create(TzTable.Account, (Enum)TzAccountFrnFilter.clientFID, "Account"),
                Tuple.Create(TzTable.Bank, (Enum)TzBankFilter.clientFID, "Bank"), Tuple.Create(TzTable.BankAccount, (Enum)TzBankAccountFilter.clientFID, "BankAccount"),
                Tuple.Create(TzTable.Country, (Enum)TzCountryFilter.clientFID, "Country"), Tuple.Create(TzTable.Language, (Enum)TzLanguageFilter.clientFID, "Language"),
                Tuple.Create(TzTable.ReminderFee, (Enum)TzReminderFeeFilter.clientFID, "ReminderFee"),
            };
            foreach (var table in tables)
            {
                var dbm = new TzDBManager(this, table.Item1);
                dbm.SelFlt = dbm.SelFlt.All;
                if (table.Item2 != null)
                    dbm.Criteria.Add(table.Item2, TzSQLOperator.Equal, ClientID);
                DataTable dt;
                TzCommandError e = dbm.dbSelect(out dt);
                if (e != TzCommandError.OK)
                    return e;
                dt.TableName = table.Item3;
                // ein Mandant ohne Vorgaben: eine leere Zeile, das Fenster liest sie immer
                if (table.Item1 == TzTable.IsDefault && dt.Rows.Count == 0)
                    dt.Rows.Add();
                AddOutTable(dt);
            }
            return TzCommandError.OK;
        }

        /// <summary>
        /// Findet eine Partei des globalen Mandanten über ihre Nummer (Tabelle Party, Spalte partyNum)
        /// </summary>
        internal TzCommandError bllFindParty()
        {
            DataTable partyIn = GetDataTableIn("Party");
            if (partyIn == null || partyIn.Rows.Count != 1 || !partyIn.Columns.Contains("partyNum"))
                return TzCommandError.INVALID_INPUT_PARAMETR;

            TzDataRow party;
            TzCommandError e = SelectParty(TzPartyFilter.partyNum, Convert.ToInt32(partyIn.Rows[0]["partyNum"]), out party);
            if (e != TzCommandError.OK)
                return e;
            if (party == null)
                return TzCommandError.PARTY_NOT_FOUND;
            return AddPartyOut(party.ID);
        }

        /// <summary>
        /// Findet eine Partei des globalen Mandanten über ihre freie, vom Benutzer vergebene Nummer (CMD_PARTY_FIND_FREE:
        /// 024 TzClientManager.FindFreeParty, 028 FenvaVikManager.GetPartyByFreePartyNum; Tabelle Party, Spalte freePartyNum);
        /// die Antwort wie bei CMD_PARTY_FIND, ohne Treffer PARTY_NOT_FOUND
        /// </summary>
        internal TzCommandError bllFindFreeParty()
        {
            DataTable partyIn = GetDataTableIn("Party");
            if (partyIn == null || partyIn.Rows.Count != 1 || !partyIn.Columns.Contains("freePartyNum"))
                return TzCommandError.INVALID_INPUT_PARAMETR;
            string freePartyNum = Convert.ToString(partyIn.Rows[0]["freePartyNum"]).Trim();
            if (freePartyNum.Length == 0)
                return TzCommandError.INVALID_INPUT_PARAMETR;

            TzDataRow party;
            TzCommandError e = SelectParty(TzPartyFilter.freePartyNum, freePartyNum, out party);
            if (e != TzCommandError.OK)
                return e;
            if (party == null)
                return TzCommandError.PARTY_NOT_FOUND;
            return AddPartyOut(party.ID);
        }

        /// <summary>
        /// Löscht Parteien des globalen Mandanten (CMD_PARTY_DELETE: Tabelle Party mit partyID, von 015 PartyDVManager über
        /// TzClient.DeleteParties und 025 TzClientManager.DeleteParty). Der TzRemover löscht die abhängigen Zeilen (Debitor,
        /// Kreditor, Zahlungswege, Produkte) mit und lehnt ab, wo eine Zeile die Partei noch braucht (Rechnungen, Zahlungen);
        /// sein Protokoll geht mit der Antwort zurück.
        /// </summary>
        internal TzCommandError bllDeleteParty()
        {
            if (ClientID <= 0)
                return TzCommandError.GLOBAL_SET_CLIENT_CANT_FIND_CLIENT;

            TzCommandError e = TzDataManager.CheckInputValues(this, TzTable.Party, -1, TzFilter.EmptyFilter | TzPartyFilter.partyID);
            if (e != TzCommandError.OK)
                return e;
            DataTable partyIn = GetDataTableIn("Party");

            // nur Parteien des globalen Mandanten
            foreach (DataRow row in partyIn.Rows)
            {
                TzDataRow party;
                if ((e = SelectParty(TzPartyFilter.partyID, Convert.ToInt32(row["partyID"]), out party)) != TzCommandError.OK)
                    return e;
                if (party == null)
                    return TzCommandError.PARTY_NOT_FOUND;
            }

            return new TzRemover(partyIn).Remove(this, ds_out);
        }

        /// <summary>
        /// Alle Parteien des globalen Mandanten, nach Nummer (Tabelle Party)
        /// </summary>
        internal TzCommandError bllGetParties()
        {
            if (ClientID <= 0)
                return TzCommandError.GLOBAL_SET_CLIENT_CANT_FIND_CLIENT;

            var dbm = new TzDBManager(this, TzTable.Party);
            dbm.SelFlt = dbm.SelFlt.All;
            dbm.Criteria.Add(TzPartyFilter.clientFID, TzSQLOperator.Equal, ClientID);
            // Anfrage der Datenansicht (015 TzPartyDVManager, Seite Party Address): Antwort über den Datenansicht-Manager der verlangten Ansicht (Party/Debtor/Creditor)
            if (ds_in != null && ds_in.Tables.Contains("DataView") && ds_in.Tables["DataView"].Rows.Count > 0)
            {
                TzDBDataViewManager dvm = null;
                TzCommandError dvError = TzDBDataViewManager.GetInstance(this, (TzDataViewEnum)Convert.ToInt32(ds_in.Tables["DataView"].Rows[0]["dataViewEnumFID"]), ref dvm);
                if (dvError != TzCommandError.OK)
                    return dvError;
                dvm.FillDBManager(dbm, true);
                DataTable view = null;
                if ((dvError = dvm.FillDBTable(dbm, ref view)) == TzCommandError.OK)
                    AddOutTable(view);
                return dvError;
            }
            dbm.Order.Add(TzPartyFilter.partyNum);
            DataTable parties;
            TzCommandError e = dbm.dbSelect(out parties);
            if (e != TzCommandError.OK)
                return e;
            parties.TableName = "Party";
            AddOutTable(parties);

            // mit Settings.withPayMethods: die Zahlungswege aller Parteien des Mandanten (015 PartyButtonEdit, Tabelle Paymethod)
            DataTable settings = ds_in == null ? null : ds_in.Tables["Settings"];
            if (settings == null || settings.Rows.Count == 0 || !settings.Columns.Contains("withPayMethods") || !bool.TrueString.Equals(Convert.ToString(settings.Rows[0]["withPayMethods"]), StringComparison.OrdinalIgnoreCase))
                return TzCommandError.OK;
            var pm = new TzDBManager(this, TzTable.PayMethod);
            pm.SelFlt = pm.SelFlt.All;
            pm.FrnFlt = pm.FrnFlt.Empty | TzPayMethodFrnFilter.partyNum | TzPayMethodFrnFilter.partyName | TzPayMethodFrnFilter.currencyCode | TzPayMethodFrnFilter.isDefault;
            pm.Criteria.Add(TzPayMethodFrnFilter.ClientFID, TzSQLOperator.EQ, ClientID, true);
            DataTable payMethods;
            e = pm.dbSelect(out payMethods);
            if (e != TzCommandError.OK)
                return e;
            payMethods.TableName = "Paymethod";
            AddOutTable(payMethods);
            return TzCommandError.OK;
        }

        /// <summary>
        /// Die Partei des globalen Mandanten mit diesem Wert in der Spalte; null, wenn es sie nicht gibt
        /// </summary>
        TzCommandError SelectParty(TzPartyFilter column, object value, out TzDataRow party)
        {
            party = null;
            var dbm = new TzDBManager(this, TzTable.Party);
            dbm.SelFlt = dbm.SelFlt.All;
            dbm.Criteria.Add(TzPartyFilter.clientFID, TzSQLOperator.Equal, ClientID);
            dbm.Criteria.Add(column, TzSQLOperator.Equal, value);
            TzDataTable found;
            TzCommandError e = dbm.dbSelect(out found);
            if (e == TzCommandError.OK && found.Rows.Count > 0)
                party = found.Rows[0];
            return e;
        }

        /// <summary>
        /// Nächste freie Parteinummer des Mandanten (höchste + 1)
        /// </summary>
        TzCommandError NextPartyNum(out int partyNum)
        {
            partyNum = 1;
            var dbm = new TzDBManager(this, TzTable.Party);
            dbm.SelFlt = dbm.SelFlt.Empty | TzPartyFilter.partyNum;
            dbm.Criteria.Add(TzPartyFilter.clientFID, TzSQLOperator.Equal, ClientID);
            DataTable nums;
            TzCommandError e = dbm.dbSelect(out nums);
            if (e != TzCommandError.OK)
                return e;
            foreach (DataRow row in nums.Rows)
            {
                if (!row.IsNull(0) && Convert.ToInt32(row[0]) >= partyNum)
                    partyNum = Convert.ToInt32(row[0]) + 1;
            }
            return TzCommandError.OK;
        }

        /// <summary>
        /// Speichert die Person der Partei (Rolle PartyPerson) aus der Eingabe; ohne Eingabe bekommt eine neue Partei
        /// eine leere Person, wie der Client sie erwartet.
        /// </summary>
        TzCommandError SavePartyPerson(int partyID)
        {
            DataTable personIn = GetDataTableIn("Person") ?? GetDataTableIn("PartyPerson");
            var person = new TzDataRow(TzTable.Person);
            if (personIn != null && personIn.Rows.Count > 0)
                person.Import(personIn.Rows[0], false);
            person[TzPersonFilter.partyFID].Value = partyID;
            person[TzPersonFilter.personRoleFID].Value = (int)TzPersonRole.PartyPerson;

            TzDataRow old;
            TzCommandError e = SelectPartyPerson(partyID, out old);
            if (e != TzCommandError.OK)
                return e;

            var dbm = new TzDBManager(this, person);
            if (old != null)
            {
                if (personIn == null || personIn.Rows.Count == 0)
                    return TzCommandError.OK;
                dbm.UpdFlt = dbm.UpdFlt.All ^ TzPersonFilter.personID;
                dbm.Criteria.Add(TzPersonFilter.personID, TzSQLOperator.Equal, old.ID);
                return dbm.dbUpdate();
            }
            return dbm.dbInsert();
        }

        TzCommandError SelectPartyPerson(int partyID, out TzDataRow person)
        {
            person = null;
            var dbm = new TzDBManager(this, TzTable.Person);
            dbm.SelFlt = dbm.SelFlt.All;
            dbm.Criteria.Add(TzPersonFilter.partyFID, TzSQLOperator.Equal, partyID);
            dbm.Criteria.Add(TzPersonFilter.personRoleFID, TzSQLOperator.Equal, (int)TzPersonRole.PartyPerson);
            TzDataTable found;
            TzCommandError e = dbm.dbSelect(out found);
            if (e == TzCommandError.OK && found.Rows.Count > 0)
                person = found.Rows[0];
            return e;
        }

        /// <summary>
        /// Die Partei mit ihrer Person, Debitor und Kreditor (mit deren Personen) und Zahlungswegen in die Antwort
        /// </summary>
        TzCommandError AddPartyOut(int partyID)
        {
            TzCommandError e;
            DataTable party = SelectByParty(TzTable.Party, TzPartyFilter.partyID, partyID, "Party", out e);
            if (e != TzCommandError.OK)
                return e;
            DataTable debtor = SelectByParty(TzTable.Debtor, TzDebtorFilter.partyFID, partyID, "Debtor", out e);
            if (e != TzCommandError.OK)
                return e;
            DataTable creditor = SelectByParty(TzTable.Creditor, TzCreditorFilter.partyFID, partyID, "Creditor", out e);
            if (e != TzCommandError.OK)
                return e;

            // Spalten der Fremdfilter, die der Client liest (Party.IsHaveDebtor/IsHaveCreditor)
            party.Columns.Add("isHaveDebtor", typeof(bool));
            party.Columns.Add("isHaveCreditor", typeof(bool));
            foreach (DataRow row in party.Rows)
            {
                row["isHaveDebtor"] = debtor.Rows.Count > 0;
                row["isHaveCreditor"] = creditor.Rows.Count > 0;
            }

            AddOutTable(party);
            foreach (var role in new[] { TzPersonRole.PartyPerson, TzPersonRole.DebtorPerson, TzPersonRole.CreditorPerson })
            {
                var dbm = new TzDBManager(this, TzTable.Person);
                dbm.SelFlt = dbm.SelFlt.All;
                dbm.Criteria.Add(TzPersonFilter.partyFID, TzSQLOperator.Equal, partyID);
                dbm.Criteria.Add(TzPersonFilter.personRoleFID, TzSQLOperator.Equal, (int)role);
                DataTable persons;
                if ((e = dbm.dbSelect(out persons)) != TzCommandError.OK)
                    return e;
                persons.TableName = role == TzPersonRole.PartyPerson ? "PartyPerson" : role == TzPersonRole.DebtorPerson ? "DebtorPerson" : "CreditorPerson";
                AddOutTable(persons);
            }
            AddOutTable(debtor);
            AddOutTable(creditor);
            DataTable payMethods = SelectByParty(TzTable.PayMethod, TzPayMethodFilter.partyFID, partyID, "PayMethod", out e);
            if (e != TzCommandError.OK)
                return e;
            AddOutTable(payMethods);
            return TzCommandError.OK;
        }

        /// <summary>
        /// Speichert den Debitor der Partei aus der Tabelle Debtor der Eingabe (BizBus "Kunde speichern"): die
        /// Zahlungsbedingung über ihren Code (Spalte payTermCode) unter denen des Mandanten, dazu die Zahlungswege der
        /// Debitorenrolle aus der Tabelle PayMethod, die die bisherigen der Partei ersetzen. Ohne Tabelle Debtor bleibt
        /// der Debitor, wie er ist; ohne Zahlungsbedingung wird die Partei kein Debitor (die Kartendaten eines Debitors,
        /// CMD_PARTY_GET_DETAIL, tragen immer seine Zahlungsbedingung).
        /// </summary>
        TzCommandError SavePartyDebtor(int partyID)
        {
            DataTable debtorIn = GetDataTableIn("Debtor");
            if (debtorIn == null || debtorIn.Rows.Count == 0)
                return TzCommandError.OK;
            string payTermCode = debtorIn.Columns.Contains("payTermCode") ? Convert.ToString(debtorIn.Rows[0]["payTermCode"]).Trim() : string.Empty;
            if (payTermCode.Length == 0)
                return TzCommandError.OK;

            TzCommandError e;
            int payTermFID;
            {
                var dbmTerm = new TzDBManager(this, TzTable.PayTerm);
                dbmTerm.SelFlt = dbmTerm.SelFlt.All;
                dbmTerm.Criteria.Add(TzPayTermFilter.clientFID, TzSQLOperator.Equal, ClientID);
                dbmTerm.Criteria.Add(TzPayTermFilter.code, TzSQLOperator.Equal, payTermCode);
                TzDataTable terms;
                if ((e = dbmTerm.dbSelect(out terms)) != TzCommandError.OK)
                    return e;
                // eine unbekannte Zahlungsbedingung wird nicht stillschweigend leer gespeichert
                if (terms.Rows.Count == 0)
                    return TzCommandError.INVALID_INPUT_PARAMETR;
                payTermFID = terms.Rows[0].ID;
            }

            DataTable old = SelectByParty(TzTable.Debtor, TzDebtorFilter.partyFID, partyID, "Debtor", out e);
            if (e != TzCommandError.OK)
                return e;
            var debtor = new TzDataRow(TzTable.Debtor);
            debtor[TzDebtorFilter.partyFID].Value = partyID;
            debtor[TzDebtorFilter.payTermFID].Value = payTermFID;
            debtor[TzDebtorFilter.userFID].Value = UserID;
            debtor[TzDebtorFilter.modifyDate].Value = DateTime.Now;
            var dbm = new TzDBManager(this, debtor);
            if (old.Rows.Count > 0)
            {
                dbm.UpdFlt = dbm.UpdFlt.Empty | TzDebtorFilter.payTermFID | TzDebtorFilter.userFID | TzDebtorFilter.modifyDate;
                dbm.Criteria.Add(TzDebtorFilter.debtorID, TzSQLOperator.Equal, Convert.ToInt32(old.Rows[0]["debtorID"]));
                e = dbm.dbUpdate();
            }
            else
            {
                e = dbm.dbInsert();
            }
            if (e != TzCommandError.OK)
                return e;

            DataTable payMethodsIn = GetDataTableIn("PayMethod");
            if (payMethodsIn == null)
                return TzCommandError.OK;
            var dbmDelete = new TzDBManager(this, TzTable.PayMethod);
            dbmDelete.Criteria.Add(TzPayMethodFilter.partyFID, TzSQLOperator.Equal, partyID);
            dbmDelete.Criteria.Add(TzPayMethodFilter.personRole, TzSQLOperator.Equal, (int)TzPersonRole.DebtorPerson);
            if ((e = dbmDelete.dbDelete()) != TzCommandError.OK)
                return e;
            foreach (DataRow row in payMethodsIn.Rows)
            {
                var payMethod = new TzDataRow(TzTable.PayMethod);
                payMethod[TzPayMethodFilter.partyFID].Value = partyID;
                payMethod[TzPayMethodFilter.personRole].Value = (int)TzPersonRole.DebtorPerson;
                if (payMethodsIn.Columns.Contains("name"))
                    payMethod[TzPayMethodFilter.name].Value = row["name"];
                if (payMethodsIn.Columns.Contains("payTypeFID"))
                    payMethod[TzPayMethodFilter.payTypeFID].Value = row["payTypeFID"];
                if (payMethodsIn.Columns.Contains("accountNum"))
                    payMethod[TzPayMethodFilter.accountNum].Value = row["accountNum"];
                if ((e = new TzDBManager(this, payMethod).dbInsert()) != TzCommandError.OK)
                    return e;
            }
            return TzCommandError.OK;
        }

        /// <summary>
        /// Die Parteien des Mandanten in der Rolle aus Settings.personRoleFID (Debitor oder Kreditor) mit den Daten
        /// ihrer Karte (CMD_PARTY_GET_DETAIL, BizBus-Abfragen der Kunden und Lieferanten): Party und Debtor bzw. Creditor,
        /// nach den Schaltern withPayterms die Zahlungsbedingungen des Mandanten (PayTerm), withPayMethods die
        /// Zahlungswege der Rolle (PayMethod), withPerson die Personen der Partei und der Rolle (Person).
        /// </summary>
        internal TzCommandError bllGetPartyDetail()
        {
            if (ClientID <= 0)
                return TzCommandError.GLOBAL_SET_CLIENT_CANT_FIND_CLIENT;
            DataTable settingsIn = GetDataTableIn("Settings");
            if (settingsIn == null || settingsIn.Rows.Count != 1 || !settingsIn.Columns.Contains("personRoleFID"))
                return TzCommandError.INVALID_INPUT_PARAMETR;
            DataRow settings = settingsIn.Rows[0];
            var role = (TzPersonRole)Convert.ToInt32(settings["personRoleFID"]);
            if (role != TzPersonRole.DebtorPerson && role != TzPersonRole.CreditorPerson)
                return TzCommandError.INVALID_INPUT_PARAMETR;
            Func<string, bool> with = name => settingsIn.Columns.Contains(name) && !settings.IsNull(name) && Convert.ToBoolean(settings[name]);

            TzCommandError e;
            var dbm = new TzDBManager(this, TzTable.Party);
            dbm.SelFlt = dbm.SelFlt.All;
            dbm.Criteria.Add(TzPartyFilter.clientFID, TzSQLOperator.Equal, ClientID);
            dbm.Order.Add(TzPartyFilter.partyNum);
            DataTable parties;
            if ((e = dbm.dbSelect(out parties)) != TzCommandError.OK)
                return e;

            // die Zeilen der Rolle (Debtor bzw. Creditor); nur Parteien mit dieser Rolle kommen in die Antwort
            bool debtors = role == TzPersonRole.DebtorPerson;
            DataTable roleRows = SelectOfParties(debtors ? TzTable.Debtor : TzTable.Creditor, null, debtors ? "Debtor" : "Creditor", parties, out e);
            if (e != TzCommandError.OK)
                return e;
            var withRole = new HashSet<int>(roleRows.Rows.Cast<DataRow>().Select(r => Convert.ToInt32(r["partyFID"])));
            foreach (DataRow row in parties.Rows.Cast<DataRow>().ToList())
            {
                if (!withRole.Contains(Convert.ToInt32(row["partyID"])))
                    parties.Rows.Remove(row);
            }
            parties.TableName = "Party";
            AddOutTable(parties);
            if (with("withDebtorCreditor"))
                AddOutTable(roleRows);

            if (with("withPayterms"))
            {
                var dbmTerm = new TzDBManager(this, TzTable.PayTerm);
                dbmTerm.SelFlt = dbmTerm.SelFlt.All;
                dbmTerm.Criteria.Add(TzPayTermFilter.clientFID, TzSQLOperator.Equal, ClientID);
                DataTable terms;
                if ((e = dbmTerm.dbSelect(out terms)) != TzCommandError.OK)
                    return e;
                terms.TableName = "PayTerm";
                AddOutTable(terms);
            }
            if (with("withPayMethods"))
            {
                DataTable payMethods = SelectOfParties(TzTable.PayMethod, r => Convert.ToInt32(r["personRole"]) == (int)role, "PayMethod", parties, out e);
                if (e != TzCommandError.OK)
                    return e;
                AddOutTable(payMethods);
            }
            if (with("withPerson"))
            {
                DataTable persons = SelectOfParties(TzTable.Person, r =>
                    Convert.ToInt32(r["personRoleFID"]) == (int)TzPersonRole.PartyPerson || Convert.ToInt32(r["personRoleFID"]) == (int)role, "Person", parties, out e);
                if (e != TzCommandError.OK)
                    return e;
                AddOutTable(persons);
            }
            return TzCommandError.OK;
        }

        /// <summary>
        /// Die Zeilen der Tabelle (Spalte partyFID), die zu den Parteien gehören und die Bedingung erfüllen
        /// </summary>
        DataTable SelectOfParties(TzTable table, Func<DataRow, bool> condition, string name, DataTable parties, out TzCommandError e)
        {
            var partyIDs = new HashSet<int>(parties.Rows.Cast<DataRow>().Select(r => Convert.ToInt32(r["partyID"])));
            var dbm = new TzDBManager(this, table);
            dbm.SelFlt = dbm.SelFlt.All;
            DataTable dt;
            e = dbm.dbSelect(out dt);
            if (e != TzCommandError.OK)
                return null;
            foreach (DataRow row in dt.Rows.Cast<DataRow>().ToList())
            {
                if (row.IsNull("partyFID") || !partyIDs.Contains(Convert.ToInt32(row["partyFID"])) || (condition != null && !condition(row)))
                    dt.Rows.Remove(row);
            }
            dt.TableName = name;
            return dt;
        }

        DataTable SelectByParty(TzTable table, Enum partyColumn, int partyID, string name, out TzCommandError e)
        {
            var dbm = new TzDBManager(this, table);
            dbm.SelFlt = dbm.SelFlt.All;
            dbm.Criteria.Add(partyColumn, TzSQLOperator.Equal, partyID);
            DataTable dt;
            e = dbm.dbSelect(out dt);
            if (dt != null)
                dt.TableName = name;
            return dt;
        }

        #endregion
    }
}

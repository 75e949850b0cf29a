using System;
using System.Data;
using IxtaVik;

namespace JalraRex
{
    /// <summary>
    /// Parteien (Adressen) des globalen Mandanten für die SAPI (024 TzClientManager) und TelneZa (025): speichern
    /// (CMD_PARTY_SAVE), lesen (CMD_PARTY_GET), über die Nummer finden (CMD_PARTY_FIND), alle lesen (CMD_PARTIES_GET).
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
            TzCommandError e = SelectParty(TzPartyFilter.partyID, Convert.ToInt32(partyIn.Rows[0]["partyID"]), out party);
            if (e != TzCommandError.OK)
                return e;
            if (party == null)
                return TzCommandError.PARTY_NOT_FOUND;
            return AddPartyOut(party.ID);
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
        /// Alle Parteien des globalen Mandanten, nach Nummer (Tabelle Party)
        /// </summary>
        internal TzCommandError bllGetParties()
        {
            if (ClientID <= 0)
                return TzCommandError.GLOBAL_SET_CLIENT_CANT_FIND_CLIENT;

            var dbm = new TzDBManager(this, TzTable.Party);
            dbm.SelFlt = dbm.SelFlt.All;
            dbm.Criteria.Add(TzPartyFilter.clientFID, TzSQLOperator.Equal, ClientID);
            dbm.Order.Add(TzPartyFilter.partyNum);
            DataTable parties;
            TzCommandError e = dbm.dbSelect(out parties);
            if (e != TzCommandError.OK)
                return e;
            parties.TableName = "Party";
            AddOutTable(parties);
            return TzCommandError.OK;
        }

        /// <summary>
        /// Die Partei des globalen Mandanten mit diesem Wert in der Spalte; null, wenn es sie nicht gibt
        /// </summary>
        TzCommandError SelectParty(TzPartyFilter column, int value, out TzDataRow party)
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

using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using IxtaVik;

namespace JalraRex
{
    /// <summary>
    /// Debitor und Kreditor einer Partei (015 TzFormParty, Register Debitor und Kreditor; PartyButtonEdit): speichern
    /// (CMD_PARTY_DEBTOR_SAVE, CMD_PARTY_CREDITOR_SAVE) und löschen (CMD_PARTY_DEBTOR_DELETE, CMD_PARTY_CREDITOR_DELETE).
    /// Die Zahlungswege der Rolle wie in SavePayMethods von OnPayMethod.cs (JalraRex): ohne Zahlungsweg abgelehnt, die
    /// nicht mehr gesandten gelöscht (TzRemover), ohne Vorgabe wird der erste Vorgabe-Zahlungsweg.
    /// </summary>
    public partial class TzNetClient
    {
        #region Debitor und Kreditor

        /// <summary>
        /// Eingabe: Tabelle Debtor bzw. Creditor [1] mit partyFID, Person [0..1] (Person der Rolle), PayMethod (Zahlungswege
        /// der Rolle, neue mit payMethodID -1). Ausgabe: die Partei wie CMD_PARTY_GET und die Person der Rolle als Tabelle Person.
        /// </summary>
        internal TzCommandError bllSavePartyRole(TzPersonRole role)
        {
            if (ClientID <= 0)
                return TzCommandError.GLOBAL_SET_CLIENT_CANT_FIND_CLIENT;
            bool debtor = role == TzPersonRole.DebtorPerson;
            DataTable roleIn = GetDataTableIn(debtor ? "Debtor" : "Creditor");
            if (roleIn == null || roleIn.Rows.Count != 1)
                return TzCommandError.INVALID_INPUT_PARAMETR;
            var row = new TzDataRow(debtor ? TzTable.Debtor : TzTable.Creditor);
            row.Import(roleIn.Rows[0], false);
            Enum partyColumn = debtor ? (Enum)TzDebtorFilter.partyFID : TzCreditorFilter.partyFID;
            Enum payMethodColumn = debtor ? (Enum)TzDebtorFilter.payMethodFID : TzCreditorFilter.payMethodFID;
            int partyID = row[partyColumn].IntValue;

            TzCommandError e;
            TzDataRow party;
            if ((e = SelectParty(TzPartyFilter.partyID, partyID, out party)) != TzCommandError.OK)
                return e;
            if (party == null)
                return TzCommandError.PARTY_NOT_FOUND;
            DataTable payIn = GetDataTableIn("PayMethod");
            if (payIn == null || payIn.Rows.Count == 0)
                return debtor ? TzCommandError.DebtorPayMethodMissing : TzCommandError.CreditorPayMethodMissing;

            // Zahlungswege: gesandte ändern oder neu anlegen, die übrigen der Rolle löschen
            DataTable existing = SelectByParty(TzTable.PayMethod, TzPayMethodFilter.partyFID, partyID, "PayMethod", out e);
            if (e != TzCommandError.OK)
                return e;
            foreach (DataRow old in existing.Rows.Cast<DataRow>().ToList())
            {
                if (Convert.ToInt32(old["personRole"]) != (int)role)
                    existing.Rows.Remove(old);
            }
            var saved = new Dictionary<int, int>();
            foreach (DataRow r in payIn.Rows)
            {
                var payMethod = new TzDataRow(TzTable.PayMethod);
                payMethod.Import(r, false);
                int id = payMethod.ID;
                payMethod[TzPayMethodFilter.partyFID].Value = partyID;
                payMethod[TzPayMethodFilter.personRole].Value = (int)role;
                DataRow old = id > 0 ? existing.Rows.Cast<DataRow>().FirstOrDefault(o => Convert.ToInt32(o["payMethodID"]) == id) : null;
                var dbmPay = new TzDBManager(this, payMethod);
                if (old != null)
                {
                    existing.Rows.Remove(old);
                    dbmPay.UpdFlt = dbmPay.UpdFlt.All ^ TzPayMethodFilter.payMethodID;
                    dbmPay.Criteria.Add(TzPayMethodFilter.payMethodID, TzSQLOperator.Equal, id);
                    e = dbmPay.dbUpdate();
                }
                else
                {
                    e = dbmPay.dbInsert();
                }
                if (e != TzCommandError.OK)
                    return e;
                if (!saved.ContainsKey(id))
                    saved[id] = old != null ? id : dbmPay.DataRow.ID;
            }
            if (existing.Rows.Count > 0 && (e = new TzRemover(existing).Remove(this, ds_out)) != TzCommandError.OK)
                return e;
            int defaultID;
            row[payMethodColumn].Value = saved.TryGetValue(row[payMethodColumn].IntValue, out defaultID) ? defaultID : saved.Values.First();

            // die Zeile der Rolle (eine je Partei)
            row[partyColumn].Value = partyID;
            row[debtor ? (Enum)TzDebtorFilter.userFID : TzCreditorFilter.userFID].Value = UserID;
            row[debtor ? (Enum)TzDebtorFilter.modifyDate : TzCreditorFilter.modifyDate].Value = DateTime.Now;
            DataTable oldRole = SelectByParty(debtor ? TzTable.Debtor : TzTable.Creditor, partyColumn, partyID, "Role", out e);
            if (e != TzCommandError.OK)
                return e;
            Enum idColumn = debtor ? (Enum)TzDebtorFilter.debtorID : TzCreditorFilter.creditorID;
            var dbm = new TzDBManager(this, row);
            if (oldRole.Rows.Count > 0)
            {
                dbm.UpdFlt = dbm.UpdFlt.All ^ idColumn;
                dbm.Criteria.Add(idColumn, TzSQLOperator.Equal, Convert.ToInt32(oldRole.Rows[0][0]));
                e = dbm.dbUpdate();
            }
            else
            {
                e = dbm.dbInsert();
            }
            if (e != TzCommandError.OK)
                return e;

            // die Person der Rolle
            DataTable personIn = GetDataTableIn("Person");
            var person = new TzDataRow(TzTable.Person);
            if (personIn != null && personIn.Rows.Count > 0)
                person.Import(personIn.Rows[0], false);
            person[TzPersonFilter.partyFID].Value = partyID;
            person[TzPersonFilter.personRoleFID].Value = (int)role;
            DataTable persons = SelectRolePersons(partyID, role, out e);
            if (e != TzCommandError.OK)
                return e;
            var dbmPerson = new TzDBManager(this, person);
            if (persons.Rows.Count > 0)
            {
                dbmPerson.UpdFlt = dbmPerson.UpdFlt.All ^ TzPersonFilter.personID;
                dbmPerson.Criteria.Add(TzPersonFilter.personID, TzSQLOperator.Equal, Convert.ToInt32(persons.Rows[0]["personID"]));
                e = dbmPerson.dbUpdate();
            }
            else
            {
                e = dbmPerson.dbInsert();
            }
            if (e != TzCommandError.OK)
                return e;

            if ((e = AddPartyOut(partyID)) != TzCommandError.OK)
                return e;
            persons = SelectRolePersons(partyID, role, out e);
            if (e == TzCommandError.OK)
                AddOutTable(persons);
            return e;
        }

        /// <summary>
        /// Eingabe: Tabelle Debtor bzw. Creditor mit partyFID. Die Partei des globalen Mandanten verliert die Rolle; der
        /// TzRemover lehnt ab, wo eine Zeile den Debitor bzw. Kreditor noch braucht, sein Protokoll geht mit der Antwort zurück.
        /// </summary>
        internal TzCommandError bllDeletePartyRole(TzPersonRole role)
        {
            if (ClientID <= 0)
                return TzCommandError.GLOBAL_SET_CLIENT_CANT_FIND_CLIENT;
            bool debtor = role == TzPersonRole.DebtorPerson;
            DataTable roleIn = GetDataTableIn(debtor ? "Debtor" : "Creditor");
            if (roleIn == null || roleIn.Rows.Count != 1 || !roleIn.Columns.Contains("partyFID"))
                return TzCommandError.INVALID_INPUT_PARAMETR;
            int partyID = Convert.ToInt32(roleIn.Rows[0]["partyFID"]);

            TzCommandError e;
            TzDataRow party;
            if ((e = SelectParty(TzPartyFilter.partyID, partyID, out party)) != TzCommandError.OK)
                return e;
            if (party == null)
                return TzCommandError.PARTY_NOT_FOUND;
            DataTable old = SelectByParty(debtor ? TzTable.Debtor : TzTable.Creditor, debtor ? (Enum)TzDebtorFilter.partyFID : TzCreditorFilter.partyFID,
                partyID, debtor ? "Debtor" : "Creditor", out e);
            if (e != TzCommandError.OK)
                return e;
            if (old.Rows.Count == 0)
                return debtor ? TzCommandError.PARTY_CANT_FIND_DEBTOR : TzCommandError.PARTY_CANT_FIND_CREDITOR;
            return new TzRemover(old).Remove(this, ds_out);
        }

        DataTable SelectRolePersons(int partyID, TzPersonRole role, out TzCommandError e)
        {
            var dbm = new TzDBManager(this, TzTable.Person);
            dbm.SelFlt = dbm.SelFlt.All;
            dbm.Criteria.Add(TzPersonFilter.partyFID, TzSQLOperator.Equal, partyID);
            dbm.Criteria.Add(TzPersonFilter.personRoleFID, TzSQLOperator.Equal, (int)role);
            DataTable persons;
            e = dbm.dbSelect(out persons);
            if (persons != null)
                persons.TableName = "Person";
            return persons;
        }

        #endregion
    }
}

using System;
using System.Data;
using IxtaVik;

namespace JalraRex
{
    /// <summary>
    /// Vorschau der Seite Party Address (015 PartyDVManager.OnSelectedRowChanged, CMD_PARTY_GET_PARTY_INFO) und die Orte
    /// einer Postleitzahl im Parteifenster (015 TzFormParty.tb_PartyZIPCode_Leave, CMD_PA_CITY_GET; Tabelle ZipCode).
    /// </summary>
    public partial class TzNetClient
    {
        #region Parteivorschau und Orte

        /// <summary>
        /// Eingabe: Tabelle Party [1] mit partyID. Ausgabe: Tabelle Party mit der Partei des globalen Mandanten, den Codes
        /// von Land und Sprache (country, language) und den Angaben ihrer Person (personFirstName ... personEmail).
        /// </summary>
        internal TzCommandError bllGetPartyInfo()
        {
            if (ClientID <= 0)
                return TzCommandError.GLOBAL_SET_CLIENT_CANT_FIND_CLIENT;
            DataTable partyIn = GetDataTableIn("Party");
            if (partyIn == null || partyIn.Rows.Count != 1 || !partyIn.Columns.Contains("partyID"))
                return TzCommandError.INVALID_INPUT_PARAMETR;

            var dbm = new TzDBManager(this, TzTable.Party);
            dbm.SelFlt = dbm.SelFlt.All;
            dbm.FrnFlt = dbm.FrnFlt.Empty | TzPartyFrnFilter.country | TzPartyFrnFilter.language;
            dbm.Criteria.Add(TzPartyFilter.clientFID, TzSQLOperator.Equal, ClientID);
            dbm.Criteria.Add(TzPartyFilter.partyID, TzSQLOperator.Equal, Convert.ToInt32(partyIn.Rows[0]["partyID"]));
            DataTable party;
            TzCommandError e = dbm.dbSelect(out party);
            if (e != TzCommandError.OK)
                return e;
            if (party.Rows.Count == 0)
                return TzCommandError.PARTY_NOT_FOUND;

            DataTable person = SelectRolePersons(Convert.ToInt32(party.Rows[0]["partyID"]), TzPersonRole.PartyPerson, out e);
            if (e != TzCommandError.OK)
                return e;
            // Spalten der Person, wie die Vorschau sie liest (TzPartyFrnFilter.person*)
            foreach (var column in new[] { "firstName", "lastName", "jobTitle", "telephone", "mobile", "email" })
            {
                string name = "person" + char.ToUpper(column[0]) + column.Substring(1);
                party.Columns.Add(name, typeof(string));
                party.Rows[0][name] = person.Rows.Count == 0 ? string.Empty : Convert.ToString(person.Rows[0][column]).Trim();
            }
            party.TableName = "Party";
            AddOutTable(party);
            return TzCommandError.OK;
        }

        /// <summary>
        /// Eingabe: Tabelle City [1] mit country (Ländercode) und zip. Ausgabe: Tabelle City mit den Orten dieser
        /// Postleitzahl (Spalte city) aus der Tabelle ZipCode.
        /// </summary>
        internal TzCommandError bllGetCitiesByZip()
        {
            DataTable cityIn = GetDataTableIn("City");
            if (cityIn == null || cityIn.Rows.Count != 1 || !cityIn.Columns.Contains("country") || !cityIn.Columns.Contains("zip"))
                return TzCommandError.INVALID_INPUT_PARAMETR;

            var dbm = new TzDBManager(this, TzTable.ZipCode);
            dbm.SelFlt = dbm.SelFlt.Empty | TzZipCodeFilter.city;
            dbm.Criteria.Add(TzZipCodeFilter.country, TzSQLOperator.Equal, Convert.ToString(cityIn.Rows[0]["country"]).Trim());
            dbm.Criteria.Add(TzZipCodeFilter.zip, TzSQLOperator.Equal, Convert.ToString(cityIn.Rows[0]["zip"]).Trim());
            dbm.Order.Add(TzZipCodeFilter.city);
            DataTable cities;
            TzCommandError e = dbm.dbSelect(out cities);
            if (e != TzCommandError.OK)
                return e;
            cities.TableName = "City";
            AddOutTable(cities);
            return TzCommandError.OK;
        }

        #endregion
    }
}

using System;
using System.Collections.Generic;
using System.Data;
using IxtaVik;

namespace JalraRex
{
    /// <summary>
    /// Geschäftsverlauf der Parteien (CMD_COURSE_OF_BUSINESS_GET, 015 TzCourseOfBusinessNavPane der Seiten Parteien,
    /// Debitoren, Kreditoren): Tabelle "Invoice" mit personRoleFID (Debitor, Kreditor oder keine Rolle = beide) hinein,
    /// Tabelle "Party" mit Umsatz und Anzahl Rechnungen je Geschäftsjahr (laufendes, voriges, vorvoriges, alle), Saldo und
    /// Zahlungsdauer heraus. Aus GetCourseOfBusiness/GetTurnOver (JalraRex/Customer/OnInvoice.CourseOfBusiness.cs, Schema einer
    /// anderen Fassung) in dieses Schema gebracht: die Parteien mit Debitor bzw. Kreditor (isHaveDebtor/isHaveCreditor),
    /// gelöschte statt stornierte Rechnungen. Das Lesen der Rechnungen je Rolle unterliegt der Lizenz (TzDBManager).
    /// </summary>
    internal partial class OnInvoice
    {
        internal static TzCommandError GetCourseOfBusiness(TzNetClient TZ_CI)
        {
            return GetCourseOfBusiness(TZ_CI, (TzPersonRole)(int)TZ_CI.ds_in.Tables["Invoice"].Rows[0]["personRoleFID"], -1);
        }

        /// <summary>partyID &gt; 0: nur diese Partei (Statistik des Parteifensters, OnInvoice.PartyStatistics.cs)</summary>
        internal static TzCommandError GetCourseOfBusiness(TzNetClient TZ_CI, TzPersonRole personRole, int partyID)
        {
            TzCommandError tzCommandError;
            bool bothRoles = personRole != TzPersonRole.DebtorPerson && personRole != TzPersonRole.CreditorPerson;
            TzDBManager dbInfo = new TzDBManager(TZ_CI);
            DataTable dtPersons;
            dbInfo.Table = TzTable.Party;
            dbInfo.SelFlt = dbInfo.SelFlt.Empty | TzPartyFilter.partyID | TzPartyFilter.partyNum | TzPartyFilter.freePartyNum |
                            TzPartyFilter.shortName | TzPartyFilter.name | TzPartyFilter.zip | TzPartyFilter.city;
            dbInfo.FrnFlt = dbInfo.FrnFlt.Empty | TzPartyFrnFilter.country | TzPartyFrnFilter.isHaveDebtor | TzPartyFrnFilter.isHaveCreditor;
            dbInfo.Criteria.Add(TzPartyFilter.clientFID, TzSQLOperator.Equal, TZ_CI.ClientID);
            if (partyID > 0)
                dbInfo.Criteria.Add(TzPartyFilter.partyID, TzSQLOperator.Equal, partyID);
            if (personRole == TzPersonRole.CreditorPerson)
                dbInfo.Criteria.Add(TzPartyFrnFilter.isHaveCreditor, TzSQLOperator.Equal, 1);
            else if (personRole == TzPersonRole.DebtorPerson)
                dbInfo.Criteria.Add(TzPartyFrnFilter.isHaveDebtor, TzSQLOperator.Equal, 1);
            tzCommandError = dbInfo.dbSelect(out dtPersons);
            if (tzCommandError != TzCommandError.OK)
                return tzCommandError;

            foreach (string column in new[] { "turnoverCY", "turnoverPY", "turnoverPPY", "turnoverAY", "currentBalance" })
                dtPersons.Columns.Add(column, typeof(decimal)).DefaultValue = 0m;
            foreach (string column in new[] { "invoiceCountCY", "invoiceCountPY", "invoiceCountPPY", "invoiceCountAY",
                "averagePaymentDaysAY", "averagePaymentDaysCY", "closeInvoiceCountCY", "closeInvoiceCountAY" })
                dtPersons.Columns.Add(column, typeof(int)).DefaultValue = 0;
            // ohne Debitor und Kreditor bleibt die Rolle leer
            dtPersons.Columns.Add("personRoleFID", typeof(int));

            // je Partei eine Zeile je Rolle (ohne Rolle: Kreditor und Debitor, soweit die Partei sie hat)
            List<int> partyIDs = new List<int>();
            Dictionary<int, Dictionary<TzPersonRole, DataRow>> partys = new Dictionary<int, Dictionary<TzPersonRole, DataRow>>();
            List<DataRow> addData = new List<DataRow>();
            foreach (DataRow dr in dtPersons.Rows)
            {
                partyIDs.Add((int)dr["partyID"]);
                foreach (DataColumn dc in dtPersons.Columns)
                    if (dc.DefaultValue != DBNull.Value)
                        dr[dc] = dc.DefaultValue;
                Dictionary<TzPersonRole, DataRow> subPerson = new Dictionary<TzPersonRole, DataRow>();
                if (bothRoles)
                {
                    bool creditor = Convert.ToBoolean(dr["isHaveCreditor"]), debtor = Convert.ToBoolean(dr["isHaveDebtor"]);
                    if (creditor)
                    {
                        dr["personRoleFID"] = (int)TzPersonRole.CreditorPerson;
                        subPerson.Add(TzPersonRole.CreditorPerson, dr);
                    }
                    if (debtor)
                    {
                        DataRow drDebtor = dr;
                        if (creditor)
                        {
                            drDebtor = dtPersons.NewRow();
                            drDebtor.ItemArray = dr.ItemArray;
                            addData.Add(drDebtor);
                        }
                        drDebtor["personRoleFID"] = (int)TzPersonRole.DebtorPerson;
                        subPerson.Add(TzPersonRole.DebtorPerson, drDebtor);
                    }
                }
                else
                {
                    dr["personRoleFID"] = (int)personRole;
                    subPerson.Add(personRole, dr);
                }
                partys.Add((int)dr["partyID"], subPerson);
            }
            foreach (DataRow dr in addData)
                dtPersons.Rows.Add(dr);
            if (partyIDs.Count == 0)
            {
                TZ_CI.AddOutTable(dtPersons);
                return TzCommandError.OK;
            }

            // Zeile der Partei in der Rolle einer Rechnung (Rechnungen einer Rolle, die die Partei nicht hat, zählen nicht)
            DataRow Row(DataRow dr)
            {
                DataRow row = null;
                Dictionary<TzPersonRole, DataRow> sub;
                if (partys.TryGetValue(Convert.ToInt32(dr["partyFID"]), out sub))
                    sub.TryGetValue((TzPersonRole)Convert.ToInt32(dr["personRoleFID"]), out row);
                return row;
            }
            void Turnover(DataTable dtTurn, string suffix)
            {
                foreach (DataRow dr in dtTurn.Rows)
                {
                    DataRow row = Row(dr);
                    if (row == null)
                        continue;
                    row["turnover" + suffix] = dr["totalAmount"];
                    row["invoiceCount" + suffix] = dr["invoiceID"];
                }
            }

            DateTime dateFrom = DateTime.Now;
            DateTime dateUntil = DateTime.Now;
            tzCommandError = GetDates(TZ_CI, ref dateFrom, ref dateUntil);
            if (tzCommandError != TzCommandError.OK)
                return tzCommandError;
            DateTime limitDate = dateUntil;
            DateTime currentYearFrom = dateFrom;
            DataTable dtData;
            dbInfo.Reset();
            dbInfo.Table = TzTable.FiscalYear;
            dbInfo.SelFlt = dbInfo.SelFlt.Empty | TzFiscalYearFilter.dateFrom | TzFiscalYearFilter.dateUntil;
            dbInfo.Criteria.Add(TzFiscalYearFilter.dateFrom, TzSQLOperator.LessOrEqual, dateFrom.Date);
            dbInfo.Criteria.Add(TzFiscalYearFilter.clientFID, TzSQLOperator.Equal, TZ_CI.ClientID);
            dbInfo.Order.Add(TzFiscalYearFilter.dateFrom, SortOrder.Desc);
            tzCommandError = dbInfo.dbSelect(out dtData);
            if (tzCommandError != TzCommandError.OK)
                return tzCommandError;

            DataTable dtTurn;
            tzCommandError = GetTurnOver(dbInfo, partyIDs, bothRoles, personRole, dateFrom, dateUntil, limitDate, out dtTurn);
            if (tzCommandError != TzCommandError.OK)
                return tzCommandError;
            Turnover(dtTurn, "CY");
            if (dtData.Rows.Count > 1)
            {
                dateFrom = (DateTime)dtData.Rows[1]["dateFrom"];
                dateUntil = (DateTime)dtData.Rows[1]["dateUntil"];
                tzCommandError = GetTurnOver(dbInfo, partyIDs, bothRoles, personRole, dateFrom, dateUntil, limitDate, out dtTurn);
                if (tzCommandError != TzCommandError.OK)
                    return tzCommandError;
                Turnover(dtTurn, "PY");
                if (dtData.Rows.Count > 2)
                {
                    dateFrom = (DateTime)dtData.Rows[2]["dateFrom"];
                    dateUntil = (DateTime)dtData.Rows[2]["dateUntil"];
                    tzCommandError = GetTurnOver(dbInfo, partyIDs, bothRoles, personRole, dateFrom, dateUntil, limitDate, out dtTurn);
                }
                else
                    tzCommandError = GetTurnOver(dbInfo, partyIDs, bothRoles, personRole, null, dateFrom, limitDate, out dtTurn);
                if (tzCommandError != TzCommandError.OK)
                    return tzCommandError;
                Turnover(dtTurn, "PPY");
            }
            else
            {
                tzCommandError = GetTurnOver(dbInfo, partyIDs, bothRoles, personRole, null, dateFrom, limitDate, out dtTurn);
                if (tzCommandError != TzCommandError.OK)
                    return tzCommandError;
                Turnover(dtTurn, "PY");
            }
            tzCommandError = GetTurnOver(dbInfo, partyIDs, bothRoles, personRole, null, null, limitDate, out dtTurn);
            if (tzCommandError != TzCommandError.OK)
                return tzCommandError;
            Turnover(dtTurn, "AY");

            // offener Saldo der Rechnungen bis zum Ende des Geschäftsjahres
            DataTable dtCurrent;
            dbInfo.Reset();
            dbInfo.Table = TzTable.Invoice;
            dbInfo.SelFlt = dbInfo.SelFlt.Empty | TzInvoiceFilter.partyFID | TzInvoiceFilter.personRoleFID;
            dbInfo.FrnFlt = dbInfo.FrnFlt.Empty | TzInvoiceFrnFilter.customBalance;
            dbInfo.Criteria.Add(TzInvoiceFilter.invoiceDate, TzSQLOperator.LessOrEqual, limitDate);
            dbInfo.Criteria.Add(TzInvoiceFilter.partyFID, TzSQLOperator.In, partyIDs);
            if (!bothRoles)
                dbInfo.Criteria.Add(TzInvoiceFilter.personRoleFID, TzSQLOperator.Equal, (int)personRole);
            dbInfo.Criteria.Add(TzInvoiceFrnFilter.customBalance, TzSQLOperator.NotEqual, 0);
            dbInfo.Criteria.Add(TzInvoiceFilter.isDeleted, TzSQLOperator.Equal, false);
            dbInfo.SetParam(TzFieldParam.discountDate, limitDate);
            tzCommandError = dbInfo.dbSelect(out dtCurrent);
            if (tzCommandError != TzCommandError.OK)
                return tzCommandError;
            foreach (DataRow dr in dtCurrent.Rows)
            {
                DataRow row = Row(dr);
                if (row != null)
                    row["currentBalance"] = (decimal)row["currentBalance"] + Convert.ToDecimal(dr["customBalance"]);
            }

            // bezahlte Rechnungen: Tage von der Rechnung bis zur Zahlung
            DataTable dtPayment;
            dbInfo.Reset();
            dbInfo.Table = TzTable.Invoice;
            dbInfo.SelFlt = dbInfo.SelFlt.Empty | TzInvoiceFilter.invoiceDate | TzInvoiceFilter.partyFID | TzInvoiceFilter.personRoleFID;
            dbInfo.FrnFlt = dbInfo.FrnFlt.Empty | TzInvoiceFrnFilter.inPaymentDate;
            dbInfo.Criteria.Add(TzInvoiceFilter.invoiceDate, TzSQLOperator.LessOrEqual, limitDate);
            dbInfo.Criteria.Add(TzInvoiceFilter.partyFID, TzSQLOperator.In, partyIDs);
            if (!bothRoles)
                dbInfo.Criteria.Add(TzInvoiceFilter.personRoleFID, TzSQLOperator.Equal, (int)personRole);
            dbInfo.Criteria.Add(TzInvoiceFrnFilter.customBalance, TzSQLOperator.Equal, 0);
            dbInfo.Criteria.Add(TzInvoiceFilter.isDeleted, TzSQLOperator.Equal, false);
            dbInfo.SetParam(TzFieldParam.discountDate, limitDate);
            dbInfo.SetParam(TzFieldParam.fiscalYearFID, TZ_CI.FiscalYearID);
            tzCommandError = dbInfo.dbSelect(out dtPayment);
            if (tzCommandError != TzCommandError.OK)
                return tzCommandError;
            foreach (DataRow dr in dtPayment.Rows)
            {
                DataRow row = Row(dr);
                if (row == null)
                    continue;
                DateTime invoiceDate = (DateTime)dr["invoiceDate"];
                DateTime inPaymentDate = invoiceDate;
                if (!dr.IsNull("inPaymentDate"))
                    inPaymentDate = (DateTime)dr["inPaymentDate"];
                int days = inPaymentDate.Subtract(invoiceDate).Days;
                row["closeInvoiceCountAY"] = (int)row["closeInvoiceCountAY"] + 1;
                row["averagePaymentDaysAY"] = (int)row["averagePaymentDaysAY"] + days;
                if (invoiceDate >= currentYearFrom)
                {
                    row["closeInvoiceCountCY"] = (int)row["closeInvoiceCountCY"] + 1;
                    row["averagePaymentDaysCY"] = (int)row["averagePaymentDaysCY"] + days;
                }
            }
            foreach (DataRow dr in dtPersons.Rows)
            {
                if ((int)dr["closeInvoiceCountAY"] != 0)
                    dr["averagePaymentDaysAY"] = (int)dr["averagePaymentDaysAY"] / (int)dr["closeInvoiceCountAY"];
                if ((int)dr["closeInvoiceCountCY"] != 0)
                    dr["averagePaymentDaysCY"] = (int)dr["averagePaymentDaysCY"] / (int)dr["closeInvoiceCountCY"];
            }
            TZ_CI.AddOutTable(dtPersons);
            return TzCommandError.OK;
        }

        /// <summary>Summe und Anzahl der Rechnungen je Partei und Rolle im Zeitraum (ohne Beginn: vor dateUntil)</summary>
        static TzCommandError GetTurnOver(TzDBManager dbm, List<int> intPartyIDs, bool bothRoles, TzPersonRole personRole, object dateFrom,
                                          object dateUntil, DateTime dateLimit, out DataTable dtTurnover)
        {
            dbm.Reset();
            dbm.Table = TzTable.Invoice;
            dbm.SumFlt = dbm.SumFlt.Empty | TzInvoiceFilter.totalAmount;
            dbm.CountFlt = dbm.CountFlt.Empty | TzInvoiceFilter.invoiceID;
            dbm.SelFlt = dbm.SelFlt.Empty | TzInvoiceFilter.partyFID | TzInvoiceFilter.personRoleFID;
            dbm.GrpFlt = dbm.GrpFlt.Empty | TzInvoiceFilter.partyFID | TzInvoiceFilter.personRoleFID;
            if (!bothRoles)
                dbm.Criteria.Add(TzInvoiceFilter.personRoleFID, TzSQLOperator.Equal, (int)personRole);
            dbm.Criteria.Add(TzInvoiceFilter.partyFID, TzSQLOperator.In, intPartyIDs);
            dbm.Criteria.Add(TzInvoiceFilter.invoiceDate, TzSQLOperator.LessOrEqual, dateLimit);
            dbm.Criteria.Add(TzInvoiceFilter.isDeleted, TzSQLOperator.Equal, false);
            if (dateFrom != null)
            {
                dbm.Criteria.Add(TzInvoiceFilter.invoiceDate, TzSQLOperator.GreaterOrEqual, dateFrom);
                if (dateUntil != null)
                    dbm.Criteria.Add(TzInvoiceFilter.invoiceDate, TzSQLOperator.LessOrEqual, dateUntil);
            }
            else if (dateUntil != null)
                dbm.Criteria.Add(TzInvoiceFilter.invoiceDate, TzSQLOperator.LessThan, dateUntil);
            return dbm.dbSelect(out dtTurnover);
        }
    }
}

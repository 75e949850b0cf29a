/*
 * Synchronizes each client's Bank table, and the client's Country rows, with a bank list delivered
 * in a DataSet table named "SourceBank". GetBankTable and CheckTable check that table against the
 * column layout built by CreateBankTable. The constructor runs PrepareSource once, reducing the
 * list to one row per bank code, and that reduced list is then applied to one client or to every
 * client by Synchronize. For each client, SynchronizeClient first makes sure every needed country
 * exists. It then inserts, updates or renames banks through UpdateBank, and merges a replaced bank
 * into its successor through FixBank.
 */
using System;
using System.Collections;
using System.Data;

using IxtaVik;

namespace JalraRex
{
    internal class TzBankSynchronizer
    {
        private const string tableName = "SourceBank";
        /// <summary>
        /// Client connection used for every database read and write; each method builds its
        /// TzDBManager on it.
        /// </summary>
        private readonly TzNetClient TZ_CI;


        /// <summary>
        /// Deduplicated source rows built by PrepareSource, with the same schema as the incoming
        /// table; it stays the same for every client that is synchronized.
        /// </summary>
        private DataTable m_dtSourceBank;
        /// <summary>
        /// Distinct trimmed country codes of the deduplicated source rows, in order of first
        /// appearance.
        /// </summary>
        private ArrayList m_countryList;
        /// <summary>
        /// Maps trimmed bank code to its imported source row; PrepareSource uses it to keep only
        /// the first qualifying row per code.
        /// </summary>
        private Hashtable m_sourceHash;
        /// <summary>
        /// Country code to countryID for the client currently being synchronized; SynchronizeClient
        /// rebuilds it, and GetCuuntryID reads it.
        /// </summary>
        private Hashtable m_countryHash;

        public TzBankSynchronizer(TzNetClient TZ_CI, DataTable dtSourceBank)
        {
            this.TZ_CI = TZ_CI;
            this.PrepareSource(dtSourceBank);
        }

        /// <summary>
        /// A clientID of -1 means every client; any other value syncs only that client. Processing
        /// stops at the first error, so clients handled earlier keep their changes.
        /// </summary>
        public TzCommandError Synchronize(int clientID)
        {
            TzCommandError ret;

            if (clientID != -1)
            {
                ret = SynchronizeClient(clientID);
                if (ret != TzCommandError.W_NONE)
                {
                    return ret;
                }
            }
            else
            {
                // Reads only the clientID column of all clients and synchronizes them one after
                // another in result order.
                TzDBManager dbm = new TzDBManager(TZ_CI, TzTable.Client);
                dbm.SelFlt = dbm.SelFlt.Empty |
                    TzClientFilter.clientID;

                TzDataTable dt;
                ret = dbm.dbSelect(out dt);

                if (ret != TzCommandError.W_NONE)
                {
                    return ret;
                }

                foreach (TzDataRow dr in dt.Rows)
                {
                    ret = SynchronizeClient(dr[TzClientFilter.clientID].IntValue);
                    if (ret != TzCommandError.W_NONE)
                    {
                        return ret;
                    }
                }
            }

            return TzCommandError.W_NONE;
        }

        /// <summary>
        /// Loads the client's banks and countries, adds any missing source countries, and then
        /// applies every deduplicated source row. Rows inserted along the way are added to
        /// dtClientBanks, so later source rows in the same run can find them by code.
        /// </summary>
        private TzCommandError SynchronizeClient(int clientID)
        {
            TzCommandError ret;

            TzDBManager dbm = new TzDBManager(TZ_CI);
            dbm.Table = TzTable.Bank;
            dbm.SelFlt = dbm.SelFlt.Empty |
                TzBankFilter.bankID |
                TzBankFilter.clientFID |
                TzBankFilter.code;
            dbm.Criteria.Add(TzBankFilter.clientFID, TzSQLOperator.EqualsTo, clientID);

            DataTable dtClientBanks;
            ret = dbm.dbSelect(out dtClientBanks);
            if (ret != TzCommandError.W_NONE)
            {
                return ret;
            }

            dbm.Table = TzTable.Country;
            dbm.SelFlt = dbm.SelFlt.Empty |
                            TzCountryFilter.countryID |
                            TzCountryFilter.code;
            dbm.Criteria.Add(TzCountryFilter.clientFID, TzSQLOperator.EqualsTo, clientID);

            DataTable dtCountry;
            ret = dbm.dbSelect(out dtCountry);
            if (ret != TzCommandError.W_NONE)
            {
                return ret;
            }

            // Built afresh for each client because countryIDs belong to one client; a stale entry
            // would point banks at another client's country.
            m_countryHash = new Hashtable();
            foreach (string code in m_countryList)
            {
                DataRow[] drArray = dtCountry.Select(" code = '" + code + "'");
                if (drArray.Length != 0)
                {
                    m_countryHash.Add(code, (int)drArray[0]["countryID"]);
                }
                else
                {
                    // A missing country is inserted with its code also used as its name; the
                    // returned row supplies the new countryID.
                    DataTable dt = null;
                    dbm.Table = TzTable.Country;
                    dbm.DataRow[TzCountryFilter.clientFID].Value = clientID;
                    dbm.DataRow[TzCountryFilter.code].Value = code;
                    dbm.DataRow[TzCountryFilter.name].Value = code;
                    dbm.SelFlt = dbm.SelFlt.Empty |
                            TzCountryFilter.countryID |
                            TzCountryFilter.code;
                    ret = dbm.dbInsert(out dt);
                    if (ret != TzCommandError.W_NONE)
                    {
                        return ret;
                    }

                    m_countryHash.Add(code, (int)dt.Rows[0]["countryID"]);
                }
            }

            foreach (DataRow dr in m_dtSourceBank.Rows)
            {
                string strNew = dr["codeNew"].ToString().Trim();
                string strOld = dr["code"].ToString().Trim();
                string strCountryCode = dr["countryCode"].ToString().Trim();

                DataRow drClientBankOld = GetDataRow(strOld, dtClientBanks);
                DataRow drClientBankNew = null;
                DataRow drSourceBankNew = null;

                // A rename applies only when codeNew is filled in and differs from code, e.g. code
                // "100" with codeNew "200"; otherwise both lookups stay null and the row updates
                // its own code.
                if (strNew != string.Empty && strOld != strNew)
                {
                    drClientBankNew = GetDataRow(strNew, dtClientBanks);
                    drSourceBankNew = GetDataRow(strNew, m_dtSourceBank);
                }

                // Three cases. If the source also lists the new code and the client already has a
                // bank under it, that bank is refreshed. If the source lists the new code but the
                // client lacks such a bank, the old bank is rewritten with the new data, or a bank
                // is inserted if there is no old one. If the source does not list the new code,
                // the old code is upserted from this row.
                if (drSourceBankNew != null)
                {
                    if (drClientBankNew != null)
                    {
                        ret = UpdateBank(dbm, dtClientBanks, strCountryCode, clientID, drClientBankNew, drSourceBankNew);
                        if (ret != TzCommandError.W_NONE)
                        {
                            return ret;
                        }

                        // Example: the client has bank 100 with ID 7 and bank 200 with ID 9. After
                        // bank 9 is refreshed, references to 7 are moved to 9 and bank 7 is
                        // deleted.
                        if (drClientBankOld != null)
                        {
                            ret = FixBank(dbm, drClientBankOld, drClientBankNew);
                            if (ret != TzCommandError.W_NONE)
                            {
                                return ret;
                            }
                        }
                    }
                    else
                    {
                        ret = UpdateBank(dbm, dtClientBanks, strCountryCode, clientID, drClientBankOld, drSourceBankNew);
                        if (ret != TzCommandError.W_NONE)
                        {
                            return ret;
                        }
                    }
                }
                else
                {
                    ret = UpdateBank(dbm, dtClientBanks, strCountryCode, clientID, drClientBankOld, dr);
                    if (ret != TzCommandError.W_NONE)
                    {
                        return ret;
                    }
                }
            }

            return TzCommandError.W_NONE;
        }

        /// <summary>
        /// Returns the first row whose code equals the given value, or null when there is none; the
        /// match is exact and trimming is left to the callers.
        /// </summary>
        private DataRow GetDataRow(string code, DataTable dtBanks)
        {
            DataRow[] drArray = dtBanks.Select("code = '" + code + "'");
            if (drArray.Length != 0)
            {
                return drArray[0];
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Keeps one row per trimmed code, namely the first row of that code whose branchID matches
        /// 0000. A code with no such row is left out entirely, and Clone copies only the schema.
        /// </summary>
        private void PrepareSource(DataTable dtBanks)
        {
            m_dtSourceBank = dtBanks.Clone();
            m_countryList = new ArrayList();
            m_sourceHash = new Hashtable();

            foreach (DataRow dr in dtBanks.Rows)
            {
                string strCode = dr["code"].ToString().Trim();
                // we ignore double occurences of banks here
                if (!m_sourceHash.Contains(strCode))
                {
                    // The filter uses the trimmed code, so a source code stored with surrounding
                    // spaces would not match its own row here.
                    DataRow[] drArray = dtBanks.Select("code = '" + strCode + "' AND branchID = 0000");
                    if (drArray.Length != 0)
                    {
                        m_dtSourceBank.ImportRow(drArray[0]);
                        m_sourceHash.Add(strCode, m_dtSourceBank.Rows[m_dtSourceBank.Rows.Count - 1]);
                        if (!m_countryList.Contains(drArray[0]["countryCode"].ToString().Trim()))
                        {
                            m_countryList.Add(drArray[0]["countryCode"].ToString().Trim());
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Fills dbm.DataRow from drNewRow and then either inserts a bank (drExistingRow null) or
        /// updates the existing one by bankID. All text fields come from the source as strings.
        /// </summary>
        private TzCommandError UpdateBank(TzDBManager dbm, DataTable dtExistingBank, string countrCode, int clientFID, DataRow drExistingRow, DataRow drNewRow)
        {
            dbm.Table = TzTable.Bank;
            dbm.DataRow[TzBankFilter.address].Value = drNewRow["address"].ToString();
            dbm.DataRow[TzBankFilter.bankPC].Value = drNewRow["bankPC"].ToString();
            dbm.DataRow[TzBankFilter.city].Value = drNewRow["city"].ToString();
            dbm.DataRow[TzBankFilter.code].Value = drNewRow["code"].ToString();
            dbm.DataRow[TzBankFilter.name].Value = drNewRow["name"].ToString();
            dbm.DataRow[TzBankFilter.postAddress].Value = drNewRow["postAddress"].ToString();
            dbm.DataRow[TzBankFilter.swift].Value = drNewRow["swift"].ToString();
            dbm.DataRow[TzBankFilter.zipCode].Value = drNewRow["zipCode"].ToString();

            dbm.DataRow[TzBankFilter.code].Value = drNewRow["code"];
            dbm.DataRow[TzBankFilter.clientFID].Value = clientFID;
            // The country is resolved through m_countryHash for the current client; an unknown
            // code yields -1.
            dbm.DataRow[TzBankFilter.countryFID].Value = GetCuuntryID(countrCode);

            TzCommandError ret;
            if (drExistingRow == null)
            {
                dbm.SelFlt = dbm.SelFlt.Empty |
                    TzBankFilter.bankID |
                    TzBankFilter.clientFID |
                    TzBankFilter.code;

                DataTable dt;
                ret = dbm.dbInsert(out dt);
                if (ret != TzCommandError.W_NONE)
                {
                    return ret;
                }

                // The inserted row is added to the in-memory client list so GetDataRow finds it
                // for later source rows.
                dtExistingBank.ImportRow(dt.Rows[0]);
            }
            else
            {
                // The cached row takes the new code only if no client bank already has it, so
                // lookups by code keep returning a single bank.
                if (dtExistingBank.Select(" code = '" + drNewRow["code"].ToString().Trim() + "'").Length == 0)
                {
                    drExistingRow["code"] = drNewRow["code"];
                }

                // Every column is updated except clientFID and bankID, which identify the row and
                // its owner.
                dbm.UpdFlt = dbm.UpdFlt.All ^ TzBankFilter.clientFID ^ TzBankFilter.bankID;
                dbm.Criteria.Add(TzBankFilter.bankID, TzSQLOperator.EqualsTo, (int)drExistingRow["bankID"]);
                ret = dbm.dbUpdate();
                if (ret != TzCommandError.W_NONE)
                {
                    return ret;
                }
            }

            if (ret != TzCommandError.W_NONE)
            {
                return ret;
            }

            return TzCommandError.W_NONE; ;
        }

        /// <summary>
        /// Moves bank accounts and then pay methods from the old bankID to the new one, and only
        /// then deletes the old bank, so nothing still refers to it when it is removed. The first
        /// failing step returns its error, and steps already done are not reversed.
        /// </summary>
        private TzCommandError FixBank(TzDBManager dbm, DataRow drExistngRow, DataRow drNewRow)
        {
            dbm.Table = TzTable.BankAccount;
            dbm.DataRow[TzBankAccountFilter.bankFID].Value = (int)drNewRow["bankID"];
            dbm.UpdFlt = dbm.UpdFlt.Empty | TzBankAccountFilter.bankFID;
            dbm.Criteria.Add(TzBankAccountFilter.bankFID, TzSQLOperator.EqualsTo, (int)drExistngRow["bankID"]);

            TzCommandError ret = dbm.dbUpdate();
            if (ret != TzCommandError.W_NONE)
            {
                return ret;
            }

            dbm.Table = TzTable.PayMethod;
            dbm.DataRow[TzPayMethodFilter.bankFID].Value = (int)drNewRow["bankID"];
            dbm.UpdFlt = dbm.UpdFlt.Empty | TzPayMethodFilter.bankFID;
            dbm.Criteria.Add(TzPayMethodFilter.bankFID, TzSQLOperator.EqualsTo, (int)drExistngRow["bankID"]);
            ret = dbm.dbUpdate();
            if (ret != TzCommandError.W_NONE)
            {
                return ret;
            }

            dbm.Table = TzTable.Bank;
            dbm.Criteria.Add(TzBankFilter.bankID, TzSQLOperator.EqualsTo, (int)drExistngRow["bankID"]);
            ret = dbm.dbDelete();
            if (ret != TzCommandError.W_NONE)
            {
                return ret;
            }

            return TzCommandError.W_NONE; ;
        }

        /// <summary>
        /// The lookup trims the code; -1 is returned when the country is not mapped for the current
        /// client.
        /// </summary>
        private int GetCuuntryID(string countryCode)
        {
            if (m_countryHash.Contains(countryCode.Trim()))
            {
                return (int)m_countryHash[countryCode.Trim()];
            }

            return -1;
        }

        /// <summary>
        /// dtBanks stays null unless the table passes CheckTable; the returned table is the one
        /// inside ds, not a copy.
        /// </summary>
        public static TzCommandError GetBankTable(DataSet ds, out DataTable dtBanks)
        {
            dtBanks = null;

            TzCommandError ret = CheckTable(ds);
            if (ret != TzCommandError.W_NONE)
            {
                return ret;
            }

            dtBanks = ds.Tables[tableName];

            return TzCommandError.W_NONE;
        }

        /// <summary>
        /// Returns S_INVALID_DATASET when the table is missing, S_BINDING_FAIL for a missing
        /// required column and S_OP_NOT_ALLOWED for a column of the wrong type. Extra columns are
        /// accepted.
        /// </summary>
        private static TzCommandError CheckTable(DataSet ds)
        {
            if (ds.Tables.Contains(tableName))
            {
                DataTable dt = ds.Tables[tableName];
                foreach (DataColumn dataColumn in CreateBankTable().Columns)
                {
                    if (!dt.Columns.Contains(dataColumn.ColumnName))
                    {
                        return TzCommandError.S_BINDING_FAIL;
                    }

                    if (dt.Columns[dataColumn.ColumnName].DataType != dataColumn.DataType)
                    {
                        return TzCommandError.S_OP_NOT_ALLOWED;
                    }
                }
            }
            else
            {
                return TzCommandError.S_INVALID_DATASET;
            }

            return TzCommandError.W_NONE;
        }

        /// <summary>
        /// Builds the reference layout: eleven string columns, each defaulting to an empty string,
        /// which CheckTable requires by name and type.
        /// </summary>
        private static DataTable CreateBankTable()
        {
            DataTable dtBanks = new DataTable(TzBankSynchronizer.tableName)
            {
                Columns = 
                {
                    {"code",         typeof(string)},
                    {"codeNew",      typeof(string)},
                    {"branchID",     typeof(string)},
                    {"name",         typeof(string)},
                    {"address",      typeof(string)},
                    {"postAddress",  typeof(string)},
                    {"city",         typeof(string)},
                    {"bankPC",       typeof(string)},
                    {"swift",        typeof(string)},
                    {"zipCode",      typeof(string)},
                    {"countryCode",  typeof(string)}
                }
            };

            dtBanks.Columns["code"].DefaultValue = string.Empty;
            dtBanks.Columns["codeNew"].DefaultValue = string.Empty;
            dtBanks.Columns["branchID"].DefaultValue = string.Empty;
            dtBanks.Columns["name"].DefaultValue = string.Empty;
            dtBanks.Columns["address"].DefaultValue = string.Empty;
            dtBanks.Columns["postAddress"].DefaultValue = string.Empty;
            dtBanks.Columns["city"].DefaultValue = string.Empty;
            dtBanks.Columns["bankPC"].DefaultValue = string.Empty;
            dtBanks.Columns["swift"].DefaultValue = string.Empty;
            dtBanks.Columns["zipCode"].DefaultValue = string.Empty;
            dtBanks.Columns["countryCode"].DefaultValue = string.Empty;

            return dtBanks;
        }
    }
}

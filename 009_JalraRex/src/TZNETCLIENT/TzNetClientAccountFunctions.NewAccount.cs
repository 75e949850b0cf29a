using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using IxtaVik;

namespace JalraRex
{
    /// <summary>
    /// Neues Konto (CMD_ACCOUNT_NEW), aus TzNetClientAccountFunctions.cs hierher verschoben. 024 TzClientManager.NewAccount
    /// schickt die Tabellen Account und COATreeView (je eine Zeile) und Settings (parentCode) und liest dieselben zwei
    /// Tabellen zurück. Der Import über TzAccountManager/TzCOATreeViewManager passt nicht zu diesem Schema (der Baum dort
    /// hat NextID/SubAccID und die Tabelle mitopaccnote); hier ist der Kontenplan-Baum eine Liste je Gruppe: groupID nennt
    /// die Gruppe, parentID den Vorgänger (0 = erster der Gruppe), wie 024 TzClientManagerCORE den Baum aufbaut. Das Konto
    /// wird darum so angelegt, wie es TzAccountManager.OnImportRow tut: Knoten, Konto, eine Saldozeile je Geschäftsjahr
    /// des Mandanten, Anfangssaldo (TzResultManager.SetStartingBalance), Verweis des Knotens auf das Konto.
    /// </summary>
    public partial class TzNetClient : INetClient
    {
        #region [[[=== NewAccount ===]]]
        internal TzCommandError bllNewAccount()
        {
            TzCommandError hRes = TzCommandError.TZ_OK;

            // syncTemplate (Vorlage der Kontosynchronisierung, 1..512 Zeichen) setzt erst die Synchronisierung
            // (AccountRepository); ein neues Konto kommt ohne sie (024 Account setzt sie nicht)
            if ((hRes = TzDataManager.CheckInputValues(this, TzTable.Account, 1, new TzFilter(typeof(TzAccountFilter)).All ^ TzAccountFilter.syncTemplate)) != TzCommandError.TZ_OK)
            {
                return hRes;
            }
            if ((hRes = TzDataManager.CheckInputValues(this, TzTable.COATreeView, 1, new TzFilter(typeof(TzCOATreeViewFilter)).All)) != TzCommandError.TZ_OK)
            {
                return hRes;
            }
            if (!Access(TzAccessArea.AddEditAccounts, TzAccessMethod.CanAdd))
            {
                return TzCommandError.TZ_YOU_DONT_HAVE_PERMISSIONS_FOR_ADD_MANAGE_ACCOUNTS_OPERATION;
            }

            TzDBManager dbm = new TzDBManager(this, false);
            TzDataRow accRow = new TzDataRow(GetDataTableIn(TzTable.Account).Rows[0]);
            TzDataRow coaRow = new TzDataRow(GetDataTableIn(TzTable.COATreeView).Rows[0]);

            // die vier Kontoarten dieses Schemas (1..4); Capital ist hier ein Name der Passiven, die vierte Art ist der Aufwand
            TzAccountTypeEnum accType = (TzAccountTypeEnum)accRow[TzAccountFilter.BalanceType].IntValue;
            if (accType != TzAccountTypeEnum.Asset &&
                accType != TzAccountTypeEnum.Expense &&
                accType != TzAccountTypeEnum.Income &&
                accType != TzAccountTypeEnum.Liability)
            {
                return TzCommandError.TZ_YOU_MUST_DEFINE_ACCOUNT_TYPE_IN_INTERVAL;
            }
            string accCode = accRow[TzAccountFrnFilter.Code].StringTrimValue;
            int iStatsGrpID = 0;
            int coaCurParentID = -1;
            int coaCurParentClassification = -1;
            int coaID = -1;

            dbm.Table = TzTable.COA;
            dbm.SelFlt = dbm.SelFlt.Empty | TzCOAFilter.ID;
            dbm.Criteria.Add(TzCOAFilter.IsPrimary, TzSQLOperator.EqualTo, true);
            dbm.Criteria.Add(TzCOAFilter.ClientID, TzSQLOperator.EqualTo, ClientID);
            TzDataTable coaMajorTable = null;
            hRes = dbm.dbSelect(out coaMajorTable);
            if (hRes != TzCommandError.TZ_OK)
            {
                return hRes;
            }
            if (coaMajorTable.Rows.Count == 0)
            {
                return TzCommandError.TZ_PRIMARY_COA_DOESNT_EXIST;
            }
            coaID = coaMajorTable.Rows[0].ID;
            dbm.Table = TzTable.AccountArea;
            dbm.SelFlt = dbm.SelFlt.Empty | TzAccountAreaFilter.ID;
            dbm.Criteria.Add(TzAccountAreaFilter.ClientID, TzSQLOperator.EqualTo, ClientID);
            TzDataTable accAreaTable = null;
            hRes = dbm.dbSelect(out accAreaTable);
            if (hRes != TzCommandError.TZ_OK)
            {
                return hRes;
            }
            if (accAreaTable.Rows.Count == 0)
            {
                return TzCommandError.TZ_MAIN_ACCOUNTING_AREA_DOESNT_EXIST;
            }
            coaCurParentClassification = accAreaTable.Rows[0].ID;
            dbm.Table = TzTable.COATreeView;
            dbm.Criteria.Add(TzCOATreeViewFilter.Code, TzSQLOperator.EqualTo, accCode);
            dbm.Criteria.Add(TzCOATreeViewFilter.COAID, TzSQLOperator.EqualTo, coaID);
            dbm.Criteria.Add(TzCOATreeViewFilter.Type, TzSQLOperator.EqualTo, (int)TzTreeItemType.Account);
            int iCount = 0;
            hRes = dbm.dbCount(out iCount);
            if (hRes != TzCommandError.TZ_OK)
            {
                return hRes;
            }
            if (iCount != 0)
            {
                return TzCommandError.TZ_DOCUMENT_CODE_DUPLICATE_NOTIFY;
            }
            string parentCode = null;
            System.Data.DataTable inTable = ds_in.Tables["Settings"];
            if (inTable != null && inTable.Rows.Count == 1 && inTable.Columns.Contains("parentCode"))
            {
                parentCode = inTable.Rows[0]["parentCode"].ToString();
            }
            if (!string.IsNullOrEmpty(parentCode))
            {
                // parentCode nennt eine Gruppe (das Konto wird ihr erstes Element) oder ein Element (das Konto folgt ihm)
                dbm.Table = TzTable.COATreeView;
                dbm.SelFlt = dbm.SelFlt.Empty | TzCOATreeViewFilter.ID | TzCOATreeViewFilter.AccountingAreaID;
                dbm.Criteria.Add(TzCOATreeViewFilter.COAID, TzSQLOperator.EqualTo, coaID);
                dbm.Criteria.Add(TzCOATreeViewFilter.Code, TzSQLOperator.EqualTo, parentCode);
                dbm.Criteria.Add(TzCOATreeViewFilter.Type, TzSQLOperator.EqualTo, (int)TzTreeItemType.Group);
                TzDataTable parentCoaDT = null;
                hRes = dbm.dbSelect(out parentCoaDT);
                if (hRes != TzCommandError.TZ_OK)
                {
                    return hRes;
                }
                if (parentCoaDT.Rows.Count > 0)
                {
                    iStatsGrpID = parentCoaDT.Rows[0].ID;
                    coaCurParentClassification = parentCoaDT.Rows[0][TzCOATreeViewFilter.AccountingAreaID].IntValue;
                    coaCurParentID = 0;
                }
                else
                {
                    dbm.Table = TzTable.COATreeView;
                    dbm.SelFlt = dbm.SelFlt.Empty | TzCOATreeViewFilter.ID | TzCOATreeViewFilter.AccountingAreaID | TzCOATreeViewFilter.groupID;
                    dbm.Criteria.Add(TzCOATreeViewFilter.COAID, TzSQLOperator.EqualTo, coaID);
                    dbm.Criteria.Add(TzCOATreeViewFilter.Code, TzSQLOperator.EqualTo, parentCode);
                    parentCoaDT = null;
                    hRes = dbm.dbSelect(out parentCoaDT);
                    if (hRes != TzCommandError.TZ_OK)
                    {
                        return hRes;
                    }
                    if (parentCoaDT.Rows.Count > 0)
                    {
                        coaCurParentID = parentCoaDT.Rows[0].ID;
                        iStatsGrpID = parentCoaDT.Rows[0][TzCOATreeViewFilter.groupID].IntValue;
                        coaCurParentClassification = parentCoaDT.Rows[0][TzCOATreeViewFilter.AccountingAreaID].IntValue;
                    }
                }
            }

            // die Elemente der Gruppe, in die das Konto kommt
            dbm.Table = TzTable.COATreeView;
            dbm.SelFlt = dbm.SelFlt.Empty | TzCOATreeViewFilter.ID | TzCOATreeViewFilter.parentID;
            dbm.Criteria.Add(TzCOATreeViewFilter.COAID, TzSQLOperator.EqualTo, coaID);
            dbm.Criteria.Add(TzCOATreeViewFilter.groupID, TzSQLOperator.EqualTo, iStatsGrpID);
            TzDataTable siblingsDT = null;
            hRes = dbm.dbSelect(out siblingsDT);
            if (hRes != TzCommandError.TZ_OK)
            {
                return hRes;
            }
            int followerID = -1;
            if (coaCurParentID >= 0)
            {
                // das Element, das bisher auf den Vorgänger folgte, folgt nun dem neuen Konto
                foreach (TzDataRow sibling in siblingsDT.Rows)
                {
                    if (sibling[TzCOATreeViewFilter.parentID].IntValue == coaCurParentID || (coaCurParentID == 0 && sibling[TzCOATreeViewFilter.parentID].IntValue <= 0))
                    {
                        followerID = sibling.ID;
                        break;
                    }
                }
            }
            else
            {
                // ohne Angabe kommt das Konto ans Ende der Liste: hinter das Element, dem keines folgt
                var predecessors = new HashSet<int>();
                foreach (TzDataRow sibling in siblingsDT.Rows)
                {
                    predecessors.Add(sibling[TzCOATreeViewFilter.parentID].IntValue);
                }
                coaCurParentID = 0;
                foreach (TzDataRow sibling in siblingsDT.Rows)
                {
                    if (!predecessors.Contains(sibling.ID))
                    {
                        coaCurParentID = sibling.ID;
                        break;
                    }
                }
            }

            // Knoten im Kontenplan
            coaRow.ID = -1;
            coaRow[TzCOATreeViewFilter.Type].Value = (int)TzTreeItemType.Account;
            coaRow[TzCOATreeViewFilter.COAID].Value = coaID;
            coaRow[TzCOATreeViewFilter.AccountingAreaID].Value = coaCurParentClassification;
            coaRow[TzCOATreeViewFilter.groupID].Value = iStatsGrpID;
            coaRow[TzCOATreeViewFilter.parentID].Value = coaCurParentID;
            coaRow[TzCOATreeViewFilter.Code].Value = accCode;
            coaRow[TzCOATreeViewFilter.Title].Value = accRow[TzAccountFrnFilter.Title].Value;
            coaRow[TzCOATreeViewFilter.userFID].Value = UserID;
            coaRow[TzCOATreeViewFilter.modifyDate].Value = DateTime.Now;
            dbm.Table = TzTable.COATreeView;
            dbm.DataRow = coaRow;
            dbm.SelFlt = dbm.SelFlt.Empty;
            dbm.FrnFlt = dbm.FrnFlt.Empty;
            hRes = dbm.dbInsert();
            if (hRes != TzCommandError.TZ_OK)
            {
                return hRes;
            }
            int icoaID = coaRow.ID;
            if (followerID > 0)
            {
                dbm.Table = TzTable.COATreeView;
                dbm.DataRow[TzCOATreeViewFilter.parentID].Value = icoaID;
                dbm.UpdFlt = dbm.UpdFlt.Empty | TzCOATreeViewFilter.parentID;
                dbm.Criteria.Add(TzCOATreeViewFilter.ID, TzSQLOperator.EqualTo, followerID);
                hRes = dbm.dbUpdate();
                if (hRes != TzCommandError.TZ_OK)
                {
                    return hRes;
                }
            }

            // das Konto, mit der Leitwährung des Mandanten (Vorgaben), wenn keine genannt ist
            accRow.ID = -1;
            accRow[TzAccountFilter.COATreeViewID].Value = icoaID;
            accRow[TzAccountFilter.BalanceType].Value = (int)accType;
            if (accRow[TzAccountFilter.CurrencyFID].IntValue <= 0)
            {
                dbm.Table = TzTable.Client;
                dbm.SelFlt = dbm.SelFlt.Empty | TzClientFilter.clientID;
                dbm.FrnFlt = dbm.FrnFlt.Empty | TzClientFrnFilter.defCurrencyFID;
                dbm.Criteria.Add(TzClientFilter.clientID, TzSQLOperator.EqualTo, ClientID);
                TzDataTable clientDT = null;
                hRes = dbm.dbSelect(out clientDT);
                if (hRes != TzCommandError.TZ_OK)
                {
                    return hRes;
                }
                if (clientDT.Rows.Count > 0)
                {
                    accRow[TzAccountFilter.CurrencyFID].Value = clientDT.Rows[0][TzClientFrnFilter.defCurrencyFID].Value;
                }
            }
            decimal startBalance = accRow[TzAccountFilter.startingBalance].DecimalValue;
            dbm.Table = TzTable.Account;
            dbm.DataRow = accRow;
            dbm.SelFlt = dbm.SelFlt.Empty;
            dbm.FrnFlt = dbm.FrnFlt.Empty;
            hRes = dbm.dbInsert();
            if (hRes != TzCommandError.TZ_OK)
            {
                return hRes;
            }
            int iAccID = accRow.ID;

            dbm.Table = TzTable.COATreeView;
            dbm.DataRow[TzCOATreeViewFilter.AccountFID].Value = iAccID;
            dbm.UpdFlt = dbm.UpdFlt.Empty | TzCOATreeViewFilter.AccountFID;
            dbm.Criteria.Add(TzCOATreeViewFilter.ID, TzSQLOperator.EqualTo, icoaID);
            hRes = dbm.dbUpdate();
            if (hRes != TzCommandError.TZ_OK)
            {
                return hRes;
            }

            // eine Saldozeile je Geschäftsjahr des Mandanten und der Anfangssaldo (wie TzAccountManager.OnImportRow)
            dbm.Table = TzTable.FiscalYear;
            dbm.SelFlt = dbm.SelFlt.Empty | TzFiscalYearFilter.FiscalYearID;
            dbm.Criteria.Add(TzFiscalYearFilter.ClientFID, TzSQLOperator.EqualTo, ClientID);
            TzDataTable fyDT = null;
            hRes = dbm.dbSelect(out fyDT);
            if (hRes != TzCommandError.TZ_OK)
            {
                return hRes;
            }
            foreach (TzDataRow fyRow in fyDT.Rows)
            {
                dbm.Table = TzTable.Balance;
                dbm.DataRow[TzBalanceFilter.AccountFID].Value = iAccID;
                dbm.DataRow[TzBalanceFilter.FiscalYearFID].Value = fyRow.ID;
                hRes = dbm.dbInsert();
                if (hRes != TzCommandError.TZ_OK)
                {
                    return hRes;
                }
            }
            hRes = TzResultManager.SetStartingBalance(dbm.DBInfo, iAccID, startBalance, ClientID);
            if (hRes != TzCommandError.TZ_OK)
            {
                return hRes;
            }

            dbm.Table = TzTable.Account;
            dbm.SelFlt = dbm.SelFlt.All;
            dbm.FrnFlt = dbm.FrnFlt.Empty | TzAccountFrnFilter.code | TzAccountFrnFilter.name;
            dbm.Criteria.Add(TzAccountFilter.ID, TzSQLOperator.EqualTo, iAccID);
            DataTable outAccTable = null;
            hRes = dbm.dbSelect(out outAccTable);
            if (hRes != TzCommandError.TZ_OK)
            {
                return hRes;
            }
            dbm.Table = TzTable.COATreeView;
            dbm.SelFlt = dbm.SelFlt.All;
            dbm.FrnFlt = dbm.FrnFlt.Empty;
            dbm.Criteria.Add(TzCOATreeViewFilter.ID, TzSQLOperator.EqualTo, icoaID);
            DataTable outCoaTable = null;
            hRes = dbm.dbSelect(out outCoaTable);
            if (hRes != TzCommandError.TZ_OK)
            {
                return hRes;
            }
            AddOutTable(outAccTable, null, true);
            AddOutTable(outCoaTable, null, true);
            return hRes;
        }
        #endregion
    }
}

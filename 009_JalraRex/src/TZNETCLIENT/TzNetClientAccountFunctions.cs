using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using IxtaVik;

namespace JalraRex
{
    public partial class TzNetClient : INetClient
    {
        internal TzCommandError CheckCode(TzDataRow row)
        {
            int i = 0;
            var treeItemType = (TzTreeItemType?)row[TzCOATreeViewFilter.Type].IntValue;
            if (treeItemType == TzTreeItemType.DatabaseHeadPrimary || treeItemType == TzTreeItemType.DatabaseHeadSecondary)
            {
                return TzCommandError.TZ_OK;
            }

            int iCount = 0;
            var dbm = new TzDBManager(TZ_CI, false);
            var halRes = dbm.SetTable(TzTable.COATreeView).
                AddCriteria(TzCOATreeViewFilter.Code, TzSQLOperator.EqualTo, row[TzCOATreeViewFilter.Code].StringTrimValue).
                AddCriteria(TzCOATreeViewFilter.COAID, TzSQLOperator.EqualTo, row[TzCOATreeViewFilter.COAID].IntValue).
                AddCriteria(TzCOATreeViewFilter.Type, TzSQLOperator.NotEqualTo, (int)TzTreeItemType.DatabaseHeadPrimary).
                AddCriteria(TzCOATreeViewFilter.Type, TzSQLOperator.NotEqualTo, (int)TzTreeItemType.DatabaseHeadSecondary).
                AddCriteria(TzCOATreeViewFilter.ID, TzSQLOperator.NotEqualTo, row.ID).
                dbCount(out iCount);
            if (halRes != TzCommandError.TZ_OK)
            {
                return halRes;
            }
            if (iCount > 0)
            {
                string strCodeInit = row[TzCOATreeViewFilter.Code].StringTrimValue;
                string strNewCode = strCodeInit;
                do
                {
                    strNewCode = strCodeInit + "." + (++i).ToString();
                    iCount = 0;
                    halRes = dbm.SetTable(TzTable.COATreeView).
                        AddCriteria(TzCOATreeViewFilter.Code, TzSQLOperator.EqualTo, strNewCode).
                        AddCriteria(TzCOATreeViewFilter.COAID, TzSQLOperator.EqualTo, row[TzCOATreeViewFilter.COAID].IntValue).
                        AddCriteria(TzCOATreeViewFilter.Type, TzSQLOperator.NotEqualTo, (int)TzTreeItemType.DatabaseHeadPrimary).
                        AddCriteria(TzCOATreeViewFilter.Type, TzSQLOperator.NotEqualTo, (int)TzTreeItemType.DatabaseHeadSecondary).
                        AddCriteria(TzCOATreeViewFilter.ID, TzSQLOperator.NotEqualTo, row.ID).
                        dbCount(out iCount);
                    if (halRes != TzCommandError.TZ_OK)
                    {
                        return halRes;
                    }
                }
                while(iCount != 0);
                row[TzCOATreeViewFilter.Code].Value = strNewCode;
                row[TzCOATreeViewFrnFilter.OldCode].Value = strCodeInit;
            }

            return halRes;
        }

        internal TzCommandError bllGetAccountInfo()
        {
            var halRes = TzCommandError.TZ_ERROR;
            int id = Convert.ToInt32(ds_in.Tables["AccountInfo"].Rows[0]["accountID"]);
            TzDBManager dbm = new TzDBManager(this, TzTable.Account);
            dbm.SelFlt = dbm.SelFlt.All;
            dbm.FrnFlt = dbm.FrnFlt.Empty | TzAccountFrnFilter.AccountType;
            dbm.Criteria.Add(TzAccountFilter.ID, TzSQLOperator.EqualTo, id);
            dbm.SetParam(TzFieldParam.UseExeRate, FiscalYearID);
            DataTable accDT = null;
            halRes = dbm.dbSelect(out accDT);
            if (halRes != TzCommandError.TZ_OK) return halRes;
            if (accDT == null || accDT.Rows.Count != 1) return TzCommandError.TZ_ERROR;
            dbm.Table = TzTable.COATreeView;
            dbm.SelFlt = dbm.SelFlt.All;
            dbm.Criteria.Add(TzCOATreeViewFrnFilter.Selectable, TzSQLOperator.EqualTo, 1);
            dbm.Criteria.Add(TzCOATreeViewFilter.AccountID, TzSQLOperator.EqualTo, id);
            dbm.Criteria.Add(TzCOATreeViewFilter.Type, TzSQLOperator.EqualTo, (byte)TzTreeItemType.Account);
            DataTable coaDT = null;
            halRes = dbm.dbSelect(out coaDT);
            if (halRes != TzCommandError.TZ_OK) return halRes;
            if (coaDT == null) return TzCommandError.TZ_ERROR;
            ds_out.Tables.Add(coaDT);
            accDT.TableName = "Account";
            ds_out.Tables.Add(accDT);
            return TzCommandError.TZ_OK;
        }
        // bllGetAccounts (CMD_COA_ACCOUNTS_GET) steht im Build in TzNetClientAccountFunctions.Core.cs (dorthin verschoben)
        internal TzCommandError bllGetCCAmounts()
        {
            TzCommandError hRes = TzCommandError.TZ_OK;
            hRes = CheckOnInputValues(ds_in, "CC", 1, "clientGUID", "System.Guid", "ccCode", "System.String", -1, "dateFrom", "System.DateTime", "dateUntil", "System.DateTime");
            if (hRes != TzCommandError.TZ_OK)
            {
                return hRes;
            }
            DataTable inTable = ds_in.Tables["CC"];
            Guid guidClientID = (Guid)inTable.Rows[0]["clientGUID"];
            string strCCCode = (string)inTable.Rows[0]["ccCode"];
            DateTime dtFrom = (DateTime)inTable.Rows[0]["dateFrom"];
            DateTime dtUntil = (DateTime)inTable.Rows[0]["dateUntil"];
            int iClientID = -1;
            DradeRen db = sqlHelper.FindDB(guidClientID, out iClientID);
            hRes = sqlHelper.InitSQL(db, null, true, null, false, false, true, null, true, false, null, false, null, true);
            if (hRes != TzCommandError.TZ_OK)
            {
                return hRes;
            }
            DataTable ccAmountTable = null;
            hRes = TzReportCalculator.GetCostCenterAmount(this, null, strCCCode, strCCCode, dtFrom, dtUntil, iClientID, ref ccAmountTable);
            if (hRes != TzCommandError.TZ_OK)
            {
                return hRes;
            }
            DataTable ccBudgetTable = null;
            hRes = TzReportCalculator.GetCostCenterBudget(this, null, strCCCode, strCCCode, -1, dtFrom, dtUntil, iClientID, ref ccBudgetTable);
            if (hRes != TzCommandError.TZ_OK)
            {
                return hRes;
            }
            ccAmountTable.Columns["amount"].ColumnName = "balAmount";
            ccAmountTable.Columns["balAmount"].DefaultValue = 0;
            ccAmountTable.Columns["fcAmount"].ColumnName = "balFcAmount";
            ccAmountTable.Columns["balFcAmount"].DefaultValue = 0;
            ccAmountTable.Columns.Add("budgetAmount", typeof(decimal)).DefaultValue = 0;
            Dictionary<int, DataRow> accWithAmountHash = new Dictionary<int, DataRow>();
            foreach (DataRow ccAmountRow in ccAmountTable.Rows)
            {
                accWithAmountHash.Add((int)ccAmountRow["accountFID"], ccAmountRow);
                decimal accAmount = (decimal)ccAmountRow["balAmount"];
                decimal accFCAmount = (decimal)ccAmountRow["balFcAmount"];
                ccAmountRow["balAmount"] = (accAmount == decimal.Zero ? (object)DBNull.Value : (object)accAmount);
                ccAmountRow["balFcAmount"] = (accFCAmount == decimal.Zero ? (object)DBNull.Value : (object)accFCAmount);
            }
            foreach (DataRow ccBudgetRow in ccBudgetTable.Rows)
            {
                int accountId = (int)ccBudgetRow["accountFID"];
                if (!accWithAmountHash.ContainsKey(accountId))
                {
                    DataRow ccAmountrRow = ccAmountTable.NewRow();
                    ccAmountrRow["accountFID"] = ccBudgetRow["accountFID"];
                    ccAmountrRow["code"] = ccBudgetRow["code"];
                    ccAmountrRow["balAmount"] = DBNull.Value;
                    ccAmountrRow["balFcAmount"] = DBNull.Value;
                    ccAmountTable.Rows.Add(ccAmountrRow);
                    accWithAmountHash.Add(accountId, ccAmountrRow);
                }
                decimal accAmount = (decimal)ccBudgetRow["amount"];
                accWithAmountHash[accountId]["budgetAmount"] = (accAmount == decimal.Zero ? (object)DBNull.Value : (object)accAmount);
            }
            ccAmountTable.DefaultView.Sort = "code";
            DataTable outTable = ccAmountTable.DefaultView.ToTable("CCAmounts");
            AddOutTable(outTable, null, true);
            return hRes;
        }
        internal TzCommandError GetAccountCOAParents()
        {
            TzCommandError hRes = TzCommandError.TZ_OK;
            hRes = CheckOnInputValues(ds_in, "Account", 1, "accountID", typeof(int));
            if (hRes != TzCommandError.TZ_OK)
            {
                return hRes;
            }
            TzDBManager dbm = new TzDBManager(this, false);
            TzDataTable accTable = null;
            dbm.Table = TzTable.Account;
            dbm.SelFlt = dbm.SelFlt.All;
            dbm.Criteria.Add(TzAccountFilter.ID, TzSQLOperator.EqualTo, ds_in.Tables["Account"].Rows[0]["accountID"]);
            hRes = dbm.dbSelect(out accTable);
            if (hRes != TzCommandError.TZ_OK)
            {
                return hRes;
            }
            TzDataTable coaTable = new TzDataTable(TzTable.COATreeView);
            TzDataRow parentRow = null;
            while (parentRow == null || parentRow[TzCOATreeViewFilter.ParentID].IntValue != -1)
            {
                TzDataTable selectedTable = null;
                dbm.Table = TzTable.COATreeView;
                dbm.SelFlt = dbm.SelFlt.All;
                if (parentRow == null)
                {
                    dbm.Criteria.Add(TzCOATreeViewFilter.AccountID, TzSQLOperator.EqualTo, ds_in.Tables["Account"].Rows[0]["accountID"]);
                    dbm.Criteria.Add(TzCOATreeViewFrnFilter.Selectable, TzSQLOperator.EqualTo, true);
                }
                else
                {
                    dbm.Criteria.Add(TzCOATreeViewFilter.ID, TzSQLOperator.EqualTo, parentRow[TzCOATreeViewFilter.ParentID].Value);
                }
                hRes = dbm.dbSelect(out selectedTable);
                if (hRes != TzCommandError.TZ_OK)
                {
                    return hRes;
                }
                if (selectedTable.Rows.Count > 0)
                {
                    parentRow = selectedTable.Rows[0];
                    coaTable.Rows.Add(parentRow);
                }
                else
                {
                    parentRow = null;
                    break;
                }
            }
            AddOutTable(accTable);
            AddOutTable(coaTable);
            return TzCommandError.TZ_OK;
        }
        #region [[[=== NewAccount ===]]]
        internal TzCommandError bllNewAccount()
        {
            TzCommandError hRes = TzCommandError.TZ_OK;

            if ((hRes = TzDataManager.CheckInputValues(this, TzTable.Account, 1, new TzFilter(typeof(TzAccountFilter)).All)) != TzCommandError.TZ_OK)
            {
                return hRes;
            }
            if ((hRes = TzDataManager.CheckInputValues(this, TzTable.COATreeView, 1, new TzFilter(typeof(TzCOATreeViewFilter)).All)) != TzCommandError.TZ_OK)
            {
                return hRes;
            }
            if (!  Access( TzAccessArea. AddEditAccounts, TzAccessMethod. CanAdd))
            {
                return TzCommandError.TZ_YOU_DONT_HAVE_PERMISSIONS_FOR_ADD_MANAGE_ACCOUNTS_OPERATION;
            }           

            TzDBManager dbm = new TzDBManager(this, false);
            TzDataRow accRow = new TzDataRow(GetDataTableIn(TzTable.Account).Rows[0]);
            TzDataRow coaRow = new TzDataRow(GetDataTableIn(TzTable.COATreeView).Rows[0]);

            TzAccountTypeEnum accType = (TzAccountTypeEnum)accRow[TzAccountFilter.BalanceType].IntValue;
            if (accType != TzAccountTypeEnum.Asset &&
                accType != TzAccountTypeEnum.Capital &&
                accType != TzAccountTypeEnum.Income &&
                accType != TzAccountTypeEnum.Liability)
            {
                return TzCommandError.TZ_YOU_MUST_DEFINE_ACCOUNT_TYPE_IN_INTERVAL;
            }
            string accCode = accRow[TzAccountFrnFilter.Code].StringValue;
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
            if (inTable != null && inTable.Rows.Count == 1)
            {
                parentCode = inTable.Rows[0]["parentCode"].ToString();
            }
            if (!string.IsNullOrEmpty(parentCode))
            {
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
                    dbm.SelFlt = dbm.SelFlt.Empty | TzCOATreeViewFilter.ID | TzCOATreeViewFilter.AccountingAreaID | TzCOATreeViewFilter.ParentID;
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
                        iStatsGrpID = parentCoaDT.Rows[0][TzCOATreeViewFilter.ParentID].IntValue;
                        coaCurParentClassification = parentCoaDT.Rows[0][TzCOATreeViewFilter.AccountingAreaID].IntValue;
                    }
                }
            }
            DataTable accTable_imp = accRow.CreateTableSchema();
            DataTable coaTable_imp = coaRow.CreateTableSchema();
            if (coaCurParentID >= 0)
            {
                dbm.Table = TzTable.COATreeView;
                dbm.SelFlt = dbm.SelFlt.All;
                if (coaCurParentID == 0)
                {
                    dbm.Criteria.Add(TzCOATreeViewFilter.ParentCOATreeID, TzSQLOperator.EqualTo, 0);
                    dbm.Criteria.Add(TzCOATreeViewFilter.ParentID, TzSQLOperator.EqualTo, iStatsGrpID);
                    dbm.Criteria.Add(TzCOATreeViewFilter.COAID, TzSQLOperator.EqualTo, coaID);
                }
                else
                {
                    dbm.Criteria.Add(TzCOATreeViewFilter.ID, TzSQLOperator.EqualTo, coaCurParentID);
                }
                TzDataTable parentCoaDT = null;
                hRes = dbm.dbSelect(out parentCoaDT);
                if (hRes != TzCommandError.TZ_OK)
                {
                    return hRes;
                }
                if (parentCoaDT.Rows.Count > 0)
                {
                    TzDataRow parentRowDT_imp = parentCoaDT.Rows[0];
                    parentRowDT_imp[TzCOATreeViewFilter.ParentCOATreeID].Value = coaRow.ID;
                    parentRowDT_imp.ExportToDataRow(coaTable_imp);
                }
            }
            else
            {
                dbm.Table = TzTable.COATreeView;
                dbm.SelFlt = dbm.SelFlt.All;
                dbm.Criteria.Add(TzCOATreeViewFilter.ParentID, TzSQLOperator.EqualTo, iStatsGrpID);
                TzDataTable parentCoaDT = null;
                hRes = dbm.dbSelect(out parentCoaDT);
                if (hRes != TzCommandError.TZ_OK)
                {
                    return hRes;
                }
                if (parentCoaDT.Rows.Count > 0)
                {
                    bool blSortChanged = false;
                    parentCoaDT = CoaTreeBuilder.Sort(parentCoaDT, null, out blSortChanged);
                    int iParentCoaCount = parentCoaDT.Rows.Count;
                    coaCurParentID = parentCoaDT.Rows[iParentCoaCount - 1].ID;
                }
            }
            coaRow.ID = -2;
            coaRow[TzCOATreeViewFilter.Type].Value = (int)TzTreeItemType.Account;
            coaRow[TzCOATreeViewFilter.COAID].Value = coaID;
            coaRow[TzCOATreeViewFilter.AccountingAreaID].Value = coaCurParentClassification;
            coaRow[TzCOATreeViewFilter.ParentID].Value = iStatsGrpID;
            coaRow[TzCOATreeViewFilter.ParentCOATreeID].Value = coaCurParentID;
            coaRow[TzCOATreeViewFilter.Code].Value = accRow[TzAccountFrnFilter.Code].Value;
            coaRow[TzCOATreeViewFilter.Title].Value = accRow[TzAccountFrnFilter.Title].Value;
            coaRow.ExportToDataRow(coaTable_imp);
            accRow.ID = -2;
            accRow[TzAccountFilter.COATreeViewID].Value = coaRow.ID;
            accRow[TzAccountFilter.BalanceType].Value = (int)accType;
            accRow.ExportToDataRow(accTable_imp);
            using (var ds_imp = new DataSet("Import"))
            {
                ds_imp.Tables.Add(accTable_imp);
                ds_imp.Tables.Add(coaTable_imp);
                var dmgr = new TzDataManager(this, true);
                hRes = dmgr.Import(TzImportKind.Add, TzFilter.EmptyFilter | TzTable.COATreeView | TzTable.Account, ds_imp, false);
                if (hRes != TzCommandError.TZ_OK)
                {
                    return hRes;
                }
                int iAccID = (int)((TzAccountManager)dmgr.GetManager(TzTable.Account)).hashIDs[accRow.ID];
                int icoaID = (int)((TzCOATreeViewManager)dmgr.GetManager(TzTable.COATreeView)).hashIDs[coaRow.ID];
                dbm.Table = TzTable.Account;
                dbm.SelFlt = dbm.SelFlt.All;
                dbm.FrnFlt = dbm.FrnFlt.Empty;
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
            }
            return hRes;
        }
        #endregion

        internal TzCommandError GetAccountStartingBalance()
        {
            TzCommandError hRes = TzCommandError.TZ_OK;
            
            if ((hRes = CheckOnInputValues(ds_in, "AccountArea", 1, "accAreaID", "System.Int32")) != TzCommandError.TZ_OK)
                return hRes;

            int iAccAreaID = (int)ds_in.Tables["AccountArea"].Rows[0]["accAreaID"];
            TzDataTable accTable = null;
            
            var dbm = new TzDBManager(this, TzTable.Account);
            dbm.SelFlt = dbm.SelFlt.Empty |
                            TzAccountFilter.ID |
                            TzAccountFilter.OpeningBalance |
                            TzAccountFilter.DebitOB |
                            TzAccountFilter.BalanceType |
                            TzAccountFilter.IsEntryOB;
            dbm.FrnFlt = dbm.FrnFlt.Empty |
                            TzAccountFrnFilter.Code |
                            TzAccountFrnFilter.Title |
                            TzAccountFrnFilter.ExchRateOB |
                            TzAccountFrnFilter.DefCicOBCIC |
                            TzAccountFrnFilter.Currency |
                            TzAccountFrnFilter.DefCOStartID |
                            TzAccountFrnFilter.enableApproval;

            dbm.Criteria.Add(TzAccountFrnFilter.classificationID, TzSQLOperator.EqualTo, iAccAreaID);
            if ((hRes = dbm.dbSelect(out accTable)) != TzCommandError.TZ_OK)
                return hRes;

            for (int i = 0; i < accTable.Rows.Count; i++)
                if (accTable.Rows[i][TzAccountFrnFilter.enableApproval].BooleanValue == true && !Access(TzAccessArea.ApproveUnverifyOBTransactionAndPeriodClosing, TzAccessMethod.CanConfirm))
                {
                    accTable.Rows.RemoveAt(i); i--;
                }

            AddOutTable(accTable);
            return TzCommandError.TZ_OK;
        }
    }
}

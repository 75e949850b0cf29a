using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using IxtaVik;

namespace JalraRex
{
    /// <summary>
    /// Neuer Eintrag im Kontenplan-Baum (CMD_COA_TREEITEM_NEW = COAAdd, 015 TzCOATreeView.OnItemDragged nach "Neu" im
    /// Kontextmenü): der Client schickt die Tabelle COATreeView mit coaFID, accAreaFID, type und coaTreeViewID (der
    /// gewählte Knoten, hinter den der neue kommt; -1: an den Anfang der obersten Ebene). Der Baum ist je Gruppe eine
    /// Kette (groupID die Gruppe, parentID der Vorgänger, 0 = erster), wie ihn bllNewAccount anlegt: der neue Knoten
    /// tritt hinter den gewählten, dessen bisheriger Nachfolger folgt ihm. Er bekommt als Code den nächsten freien nach
    /// dem Code des gewählten Knotens und als Namen den Namen seiner Art; ein Konto bekommt sein Konto (Kontoart nach
    /// dem Kontenbereich: Bilanz Aktiven, Erfolgsrechnung Aufwand) und eine Saldozeile je Geschäftsjahr wie bei
    /// bllNewAccount. Die Antwort ist die Zeile des neuen Knotens (Tabelle COATreeView).
    /// </summary>
    partial class TzNetClient
    {
        /// <summary>
        /// call: netMessageSystem CoaTreeViewManager NewCOATreeItem
        /// </summary>
        internal TzCommandError bllNewCOATreeItem()
        {
            TzCommandError err = CheckOnInputValues(ds_in, "COATreeView", 1, "coaFID", "System.Int32", "accAreaFID", "System.Int32",
                "coaTreeViewID", "System.Int32", "type", "System.Byte");
            if (err != TzCommandError.NoError) return err;
            if (!Access(TzAccessArea.Write_Chart_of_Accounts, TzAccessMethod.CanAdd))
                return TzCommandError.TZ_YOU_DONT_HAVE_PERMISSIONS_FOR_ADD_MANAGE_ACCOUNTS_OPERATION;

            DataRow input = ds_in.Tables["COATreeView"].Rows[0];
            int coaFID = (int)input["coaFID"];
            int accAreaFID = (int)input["accAreaFID"];
            int previousID = (int)input["coaTreeViewID"];
            TzTreeItemType type = (TzTreeItemType)(byte)input["type"];

            // der Kontenplan gehört diesem Mandanten
            err = CheckClientCOA(coaFID, TzCommandError.COA_DOES_NOT_EXIST);
            if (err != TzCommandError.NoError) return err;

            // die Knoten des Kontenplans: Gruppe und Code des gewählten Knotens, belegte Codes
            TzDBManager dbm = new TzDBManager(this, false);
            dbm.Table = TzTable.COATreeView;
            dbm.SelFlt = dbm.SelFlt.Empty | TzCOATreeViewFilter.coaTreeViewID | TzCOATreeViewFilter.groupID | TzCOATreeViewFilter.parentID | TzCOATreeViewFilter.code;
            dbm.Criteria.Add(TzCOATreeViewFilter.coaFID, TzSQLOperator.EqualTo, coaFID);
            TzDataTable nodes = null;
            err = dbm.dbSelect(out nodes);
            if (err != TzCommandError.NoError) return err;

            int groupID = 0;
            string previousCode = null;
            TzDataRow previous = nodes.Rows.Cast<TzDataRow>().FirstOrDefault(r => r.ID == previousID);
            if (previous != null)
            {
                groupID = previous[TzCOATreeViewFilter.groupID].IntValue;
                previousCode = previous[TzCOATreeViewFilter.code].StringTrimValue;
            }
            else
                previousID = 0;

            // nächster freier Code nach dem des gewählten Knotens (ohne Zahl: nach dem grössten Zahlcode)
            var codes = new HashSet<string>(nodes.Rows.Cast<TzDataRow>().Select(r => r[TzCOATreeViewFilter.code].StringTrimValue));
            long number;
            if (!long.TryParse(previousCode, out number))
                number = codes.Select(c => { long n; return long.TryParse(c, out n) ? n : 0; }).DefaultIfEmpty(0).Max();
            string code;
            do
                code = (++number).ToString().PadLeft(2, '0');
            while (codes.Contains(code));

            // der bisherige Nachfolger des gewählten Knotens (bzw. der erste der Gruppe)
            TzDataRow follower = nodes.Rows.Cast<TzDataRow>().FirstOrDefault(r => r[TzCOATreeViewFilter.groupID].IntValue == groupID
                && (previousID > 0 ? r[TzCOATreeViewFilter.parentID].IntValue == previousID : r[TzCOATreeViewFilter.parentID].IntValue <= 0));

            TzDataRow node = new TzDataRow(TzTable.COATreeView);
            node.ID = -1;
            node[TzCOATreeViewFilter.coaFID].Value = coaFID;
            node[TzCOATreeViewFilter.accAreaFID].Value = accAreaFID;
            node[TzCOATreeViewFilter.type].Value = (byte)type;
            node[TzCOATreeViewFilter.groupID].Value = groupID;
            node[TzCOATreeViewFilter.parentID].Value = previousID;
            node[TzCOATreeViewFilter.code].Value = code;
            node[TzCOATreeViewFilter.name].Value = TzLocalization.GetEnumText(type, true);
            node[TzCOATreeViewFilter.userFID].Value = UserID;
            node[TzCOATreeViewFilter.modifyDate].Value = DateTime.Now;
            dbm.Table = TzTable.COATreeView;
            dbm.DataRow = node;
            dbm.SelFlt = dbm.SelFlt.Empty;
            dbm.FrnFlt = dbm.FrnFlt.Empty;
            err = dbm.dbInsert();
            if (err != TzCommandError.NoError) return err;
            int nodeID = node.ID;

            if (follower != null)
            {
                dbm.Table = TzTable.COATreeView;
                dbm.DataRow[TzCOATreeViewFilter.parentID].Value = nodeID;
                dbm.UpdFlt = dbm.UpdFlt.Empty | TzCOATreeViewFilter.parentID;
                dbm.Criteria.Add(TzCOATreeViewFilter.coaTreeViewID, TzSQLOperator.EqualTo, follower.ID);
                err = dbm.dbUpdate();
                if (err != TzCommandError.NoError) return err;
            }

            if (type == TzTreeItemType.Account)
            {
                err = NewCOATreeItemAccount(dbm, nodeID, accAreaFID);
                if (err != TzCommandError.NoError) return err;
            }

            dbm.Table = TzTable.COATreeView;
            dbm.SelFlt = dbm.SelFlt.All;
            dbm.FrnFlt = dbm.FrnFlt.Empty;
            dbm.Criteria.Add(TzCOATreeViewFilter.coaTreeViewID, TzSQLOperator.EqualTo, nodeID);
            DataTable outTable = null;
            err = dbm.dbSelect(out outTable);
            if (err != TzCommandError.NoError) return err;
            outTable.TableName = "COATreeView";
            AddOutTable(outTable, null, true);
            return err;
        }

        /// <summary>
        /// Das Konto eines neuen Kontoknotens (wie bllNewAccount): Kontoart nach dem Kontenbereich, Leitwährung des
        /// Mandanten, eine Saldozeile je Geschäftsjahr; der Knoten verweist auf das Konto.
        /// </summary>
        private TzCommandError NewCOATreeItemAccount(TzDBManager dbm, int nodeID, int accAreaFID)
        {
            dbm.Table = TzTable.AccountArea;
            dbm.SelFlt = dbm.SelFlt.Empty | TzAccountAreaFilter.accAreaID | TzAccountAreaFilter.balanceOrNominal;
            dbm.Criteria.Add(TzAccountAreaFilter.accAreaID, TzSQLOperator.EqualTo, accAreaFID);
            TzDataTable areas = null;
            TzCommandError err = dbm.dbSelect(out areas);
            if (err != TzCommandError.NoError) return err;
            bool balance = areas.Rows.Count == 0 || areas.Rows[0][TzAccountAreaFilter.balanceOrNominal].BooleanValue;

            dbm.Table = TzTable.Client;
            dbm.SelFlt = dbm.SelFlt.Empty | TzClientFilter.clientID;
            dbm.FrnFlt = dbm.FrnFlt.Empty | TzClientFrnFilter.defCurrencyFID;
            dbm.Criteria.Add(TzClientFilter.clientID, TzSQLOperator.EqualTo, ClientID);
            TzDataTable clients = null;
            err = dbm.dbSelect(out clients);
            if (err != TzCommandError.NoError) return err;

            TzDataRow account = new TzDataRow(TzTable.Account);
            account.ID = -1;
            account[TzAccountFilter.COATreeViewID].Value = nodeID;
            account[TzAccountFilter.BalanceType].Value = (int)(balance ? TzAccountTypeEnum.Assets : TzAccountTypeEnum.Cost);
            if (clients.Rows.Count > 0)
                account[TzAccountFilter.CurrencyFID].Value = clients.Rows[0][TzClientFrnFilter.defCurrencyFID].Value;
            dbm.Table = TzTable.Account;
            dbm.DataRow = account;
            dbm.SelFlt = dbm.SelFlt.Empty;
            dbm.FrnFlt = dbm.FrnFlt.Empty;
            err = dbm.dbInsert();
            if (err != TzCommandError.NoError) return err;
            int accountID = account.ID;

            dbm.Table = TzTable.COATreeView;
            dbm.DataRow[TzCOATreeViewFilter.accountFID].Value = accountID;
            dbm.UpdFlt = dbm.UpdFlt.Empty | TzCOATreeViewFilter.accountFID;
            dbm.Criteria.Add(TzCOATreeViewFilter.coaTreeViewID, TzSQLOperator.EqualTo, nodeID);
            err = dbm.dbUpdate();
            if (err != TzCommandError.NoError) return err;

            dbm.Table = TzTable.FiscalYear;
            dbm.SelFlt = dbm.SelFlt.Empty | TzFiscalYearFilter.FiscalYearID;
            dbm.Criteria.Add(TzFiscalYearFilter.ClientFID, TzSQLOperator.EqualTo, ClientID);
            TzDataTable years = null;
            err = dbm.dbSelect(out years);
            if (err != TzCommandError.NoError) return err;
            foreach (TzDataRow year in years.Rows)
            {
                dbm.Table = TzTable.Balance;
                dbm.DataRow[TzBalanceFilter.AccountFID].Value = accountID;
                dbm.DataRow[TzBalanceFilter.FiscalYearFID].Value = year.ID;
                err = dbm.dbInsert();
                if (err != TzCommandError.NoError) return err;
            }
            return err;
        }
    }
}

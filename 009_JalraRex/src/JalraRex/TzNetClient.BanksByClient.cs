using System;
using System.Data;

using IxtaVik;

namespace JalraRex
{
    /// <summary>
    /// Banken eines Mandanten nach seiner GUID (CMD_MD_BANKS_BY_CLIENTFID_GET; 015 BankRetreiver der Sage-Migration liest
    /// die Banken des Vorlage-Mandanten), aus TzNetClient.Banks.cs hierher geteilt; der Rest jener Datei ist
    /// noch nicht im Build.
    /// </summary>
    public partial class TzNetClient
    {
        internal TzCommandError bllGetBanksByClientID()
        {

            TzCommandError err = this.CheckOnInputValues(this.TZ_CI.ds_in, "Client", 1, new object[] { "clientGUID", "System.Guid" });
            if (err != TzCommandError.NoError)
                return err;

            var clientGuid = ((Guid)this.TZ_CI.ds_in.Tables["Client"].Rows[0]["clientGuid"]);
            var dradeRen = this.sqlHelper.FindDB(clientGuid);
            if (dradeRen == null)
                return TzCommandError.NoError;

            err = sqlHelper.InitSQL(dradeRen);
            if (err != TzCommandError.NoError)
                return err;

            var client = sqlHelper.ClientCache.FindClient(clientGuid);
            var DBM = new TzDBManager(this, TzTable.Bank);
            DBM.SelFlt = DBM.SelFlt.All ^ TzBankFilter.Client ^ TzBankFilter.ID;
            DBM.Criteria.Add(TzBankFilter.Client, TzSQLOperator.OpEqual, client.ID);

            DataTable dtBank = null;
            err = DBM.dbSelect(out dtBank);
            if (err != TzCommandError.NoError)
                return err;

            AddOutTable(dtBank);
            return err;
        }
    }
}

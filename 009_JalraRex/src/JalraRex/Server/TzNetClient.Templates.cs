using System;
using System.Data;
using IxtaVik;

namespace JalraRex
{
    /// <summary>
    /// Meldung der Buchungsvorlagen an die Clients (CMD_SYSTEM_TEMPLATES_UPDATED): nach dem Speichern oder Löschen einer
    /// Vorlage (OnAT.bllOnSaveTemplate/bllOnDeleteTemplate) bekommt jeder angemeldete Client desselben Mandanten die
    /// Vorlagen des Mandanten in der Tabelle Template (015 TzClientUI.OnTemplatesUpdated füllt damit die Vorlagenleiste).
    /// </summary>
    public partial class TzNetClient
    {
        internal TzCommandError SendTemplates()
        {
            TzDBManager dbm = new TzDBManager(this);
            dbm.Table = TzTable.Template;
            dbm.SelFlt = dbm.SelFlt.All;
            dbm.Criteria.Add(TzTemplateFilter.ClientFID, TzSQLOperator.Equal, ClientID);
            dbm.Order.Add(TzTemplateFilter.Code);
            DataTable dt_Template;
            TzCommandError err = dbm.dbSelect(out dt_Template);
            if (err != TzCommandError.OK)
                return err;
            dt_Template.TableName = "Template";

            if (Server == null)
                return err;
            foreach (INetClient client in Server.GetLoginedClients(c => c.ClientID == ClientID))
            {
                TzNetClient netClient = client as TzNetClient;
                if (netClient == null)
                    continue;
                TzQuery query = netClient.CreateQuery(TzCommand.CMD_SYSTEM_TEMPLATES_UPDATED);
                query.QueryType = TzQueryType.System;
                query.Result = TzCommandError.OK;
                query.DS.Tables.Add(dt_Template.Copy());
                netClient.SendQuery(query);
            }
            return err;
        }
    }
}

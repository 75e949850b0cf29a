using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using JalraRex.Utils;
using IxtaVik;

namespace JalraRex
{
    /// <summary>
    /// Mandantenliste (bllGetClientList) und die Mandanten eines Benutzers, aus CTZNetClient.cs hierher geteilt;
    /// der Rest jener Datei ist noch nicht im Build.
    /// </summary>
    public partial class TzNetClient
    {
        #region ClientList

        //*****************************************************************************
        /// <summary>
        /// Returns a List of TZ_CLIENT-Records
        /// </summary>
        /// Output
        /// <param name="DS_Out/"Client">Specified client list</param>
        internal TzCommandError bllGetClientList()
        {

            TzDataTable clientTable = null;

            if (IsSysLogin)
            {
                clientTable = TzDataTable.FromList(sqlHelper.ClientCache.Clients, "Client");
                var table = clientTable.Export(TzFilter.EmptyFilter | TzClientFilter.Code | TzClientFilter.Name | TzClientFrnFilter.GUID
                    | TzClientFilter.Validity
                    | TzClientFrnFilter.ExpirationDate | TzClientFrnFilter.IsAdm | TzClientFrnFilter.IsDoc | TzClientFrnFilter.IsInf | TzClientFrnFilter.IsInfSite);

                foreach (DataRow row in table.Rows)
                {
                    var clientGuid = row.GetSafeValue<Guid>(TzClientFilter.Validity);
                    var userClients = sqlHelper.UserClientCache.UserClients.Where(uc => uc[TzUserClientFrnFilter.ClientGUID].GuidValue == clientGuid);

                    row.SetField<int>("useDmsCount", GetLicenseItems(userClients, TzUserClientFilter.DMS));
                    row.SetField<int>("useTordaVoCount", GetLicenseItems(userClients, TzUserClientFilter.TordaVo));
                    row.SetField<int>("useObbenixArchiveCount", GetLicenseItems(userClients, TzUserClientFilter.ObbenixArchive));
                    row.SetField<int>("useDocuwareCount", GetLicenseItems(userClients, TzUserClientFilter.Docuware));
                    row.SetField<int>("useEInvoiceCount", GetLicenseItems(userClients, TzUserClientFilter.EInvoice));
                }

                AddOutTable(table);
            }
            else
            {
                clientTable = GetUserClients();
                AddOutTable(clientTable);
            }

            return err;

        }

        private int GetLicenseItems(IEnumerable<TzDataRow> userClients, TzUserClientFilter field)
        {
            return userClients.Where(uc => uc[field].BooleanValue)
                .Select(uc => uc[TzUserClientFrnFilter.AppLogin].StringTrimValue)
                .Distinct().Count();
        }

        internal TzDataTable GetUserClients()
        {
            var userClients = sqlHelper.UserClientCache.UserClients
                .Where(i => i[TzUserClientFrnFilter.AppLoginIgnoreCase].StringTrimValue.EqualNoCase(Login));

            var idSet = new HashSet<Guid>();
            var resultList = new List<TzDataRow>();

            TzDataRow lastSuccessClient = null;
            var lastDate = DateTime.MinValue;
            foreach (var userClient in userClients)
            {
                var clientGuid = userClient[TzUserClientFrnFilter.ClientGUID].GuidValue;

                if (idSet.Contains(clientGuid))
                    continue;

                var row = (TzDataRow)(sqlHelper.ClientCache[clientGuid].Clone());

                if ((lastSuccessClient == null) || (lastDate < userClient[TzUserClientFilter.CountAccess].DateTimeValue))
                {
                    lastDate = userClient[TzUserClientFilter.CountAccess].DateTimeValue;
                    lastSuccessClient = row;
                }

                row[TzClientFrnFilter.IsLastSuccess].Value = false;
                row[TzClientFrnFilter.IsSimpleMode].Value = userClient == null ? (object)false : userClient[TzUserClientFilter.TordaVo].Value;
                row[TzClientFrnFilter.IsPowerMode].Value = userClient == null ? (object)false : userClient[TzUserClientFilter.EInvoice].Value;
                row[TzClientFrnFilter.IsArchive].Value = userClient == null ? (object)false : userClient[TzUserClientFilter.ObbenixArchive].Value;
                row[TzClientFrnFilter.IsPersonal].Value = userClient == null ? (object)false : userClient[TzUserClientFilter.DMS].Value;
                row[TzClientFrnFilter.IsAccounting].Value = userClient == null ? (object)false : userClient[TzUserClientFilter.Docuware].Value;

                row[TzClientFrnFilter.isError].Value = row[TzClientFilter.ExpirationDate].IntValue != 0
                    || row[TzClientFrnFilter.IsSimpleMode].BooleanValue
                    || row[TzClientFrnFilter.IsPowerMode].BooleanValue
                    ;

                resultList.Add(row);
                idSet.Add(clientGuid);
            }

            if (lastSuccessClient != null)
                lastSuccessClient[TzClientFrnFilter.IsLastSuccess].Value = true;

            resultList.Sort((x, y) => x[TzClientFilter.Name].StringTrimValue.CompareTo(y[TzClientFilter.Name].StringTrimValue));
            var table = TzDataTable.FromList(resultList, "Client");
            return table;
        }

        #endregion
    }
}

using System.Data;
using Obbenix.Core.Migration.Abstractions;
using Obbenix.Core.Migration.Mappers;
using IxtaVik;

namespace Obbenix.Core.Migration.Target.Mappers
{
    public class ClientDataSetMapper : IDataSetMapper
    {
        public void Map(MappingContext mappingContext)
        {
            var sourceClient = mappingContext.Model.Client;

            var client = new TzDataRow(TzTable.Client);
            client[TzClientFilter.ID].Value = mappingContext.IdentityManager.GetIntId(sourceClient);
            client[TzClientFilter.Name].Value = sourceClient.Name;
            client[TzClientFilter.Code].Value = sourceClient.Code;
            client[TzClientFilter.Zip].Value = sourceClient.Zip;
            client[TzClientFilter.Street].Value = sourceClient.Street;
            client[TzClientFilter.Remarks].Value = sourceClient.Remarks;
            client[TzClientFilter.City].Value = sourceClient.City;
            mappingContext.DataSet.Tables.Add(client.ExportPrimaryToDataTable());

            var clientsDef = new TzDataRow(TzTable.IsDefault);
            clientsDef[TzIsDefaultFilter.ChildID].Value = mappingContext.IdentityManager.GetIntId(sourceClient);
            clientsDef[TzIsDefaultFilter.CountryID].Value = mappingContext.IdentityManager.GetIntId(sourceClient.Country);
            clientsDef[TzIsDefaultFilter.CurrencyID].Value = mappingContext.IdentityManager.GetIntId(sourceClient.Currency);
            clientsDef[TzIsDefaultFilter.LanguageID].Value = mappingContext.IdentityManager.GetIntId(sourceClient.Language);
            clientsDef[TzIsDefaultFilter.ToolTips].Value = true;
            mappingContext.DataSet.Tables.Add(clientsDef.ExportPrimaryToDataTable());
        }
    }
}

/*
 * Writes the model's single client as two one-row tables. The Client table holds its ID, name,
 * code, address fields and remarks. The IsDefault table links the client's ID to the IDs of its
 * default country, currency and language. Each row is built on its own, turned into its own
 * DataTable and added to the DataSet.
 */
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
            // A null client fails at its first property read.
            var sourceClient = mappingContext.Model.Client;

            var client = new TzDataRow(TzTable.Client);
            client[TzClientFilter.ID].Value = mappingContext.IdentityManager.GetIntId(sourceClient);
            client[TzClientFilter.Name].Value = sourceClient.Name;
            client[TzClientFilter.Code].Value = sourceClient.Code;
            client[TzClientFilter.Zip].Value = sourceClient.Zip;
            client[TzClientFilter.Street].Value = sourceClient.Street;
            client[TzClientFilter.Remarks].Value = sourceClient.Remarks;
            client[TzClientFilter.City].Value = sourceClient.City;
            // DataSet.Tables.Add throws if a table with the same name is already there, so mapping
            // twice into one DataSet fails.
            mappingContext.DataSet.Tables.Add(client.ExportPrimaryToDataTable());

            // The client reference below repeats the GetIntId call that gave the Client row its
            // ID, which links the two rows.
            var clientsDef = new TzDataRow(TzTable.IsDefault);
            // Spalten dieses Schemas: der Mandant und seine Vorgaben für Land, Währung und Sprache (CountryID/LanguageID
            // heissen hier die Vorgaben einer neuen Partei)
            clientsDef[TzIsDefaultFilter.clientFID].Value = mappingContext.IdentityManager.GetIntId(sourceClient);
            // Country, currency and language are stored as the identity manager's IDs for the
            // objects, and the other mappers set their row IDs with the same call.
            clientsDef[TzIsDefaultFilter.defCountryFID].Value = mappingContext.IdentityManager.GetIntId(sourceClient.Country);
            clientsDef[TzIsDefaultFilter.defCurrencyFID].Value = mappingContext.IdentityManager.GetIntId(sourceClient.Currency);
            clientsDef[TzIsDefaultFilter.defLanguageFID].Value = mappingContext.IdentityManager.GetIntId(sourceClient.Language);
            // ToolTips (Tooltips anzeigen) hat in den Vorgaben dieses Schemas keine Spalte: weggelassen
            mappingContext.DataSet.Tables.Add(clientsDef.ExportPrimaryToDataTable());
        }
    }
}

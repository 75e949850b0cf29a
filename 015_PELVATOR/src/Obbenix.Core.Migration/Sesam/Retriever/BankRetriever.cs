/*
 * Loads the banks of a template client through the query manager and converts them into migration
 * Bank models. A request query carries a one-row Client table holding the client guid. When the
 * processed query reports ceOK, each row of its Bank table becomes one Bank; otherwise the result
 * is empty.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using IxtaVik;

namespace Obbenix.Core.Migration.Sesam
{
    public class BankRetreiver : ModelDataBaseRetreiver<Model.Bank>
    {
        public BankRetreiver(IQueryManager manager) : base(manager) { }

        public override IEnumerable<Model.Bank> GetData(Guid templateClientGuid)
        {

            using (TzQuery q = new TzQuery(null, TzCommand.cdListBanksMD))
            {
                DataTable client = q.DS.Tables.Add("Client");
                client.Columns.Add("clientGuid", typeof(Guid));
                DataRow drClient = client.NewRow();
                drClient["clientGuid"] = templateClientGuid;
                client.Rows.Add(drClient);

                using (TzQuery qryT = _manager.ProcessQuery(q, true))
                {
                    if (qryT.Result == TzCommandError.ceOK)
                    {
                        // ToArray runs the projection while the returned query is still open; a
                        // lazy sequence would only be read after both queries are disposed at the
                        // end of the using blocks.
                        return qryT.DS.Tables["Bank"].AsEnumerable().Select(row => new Model.Bank
                        (
                            // Felder des Bank-Modells der Migration (Model/Bank.cs): Strasse, Postadresse, Ort, PC-Konto
                            code: row.GetSafeValue<string>(TzBankFilter.bfCode),
                            name: row.GetSafeValue<string>(TzBankFilter.bfName),
                            address: row.GetSafeValue<string>(TzBankFilter.bfStreet),
                            postAddress: row.GetSafeValue<string>(TzBankFilter.PostAddress),
                            city: row.GetSafeValue<string>(TzBankFilter.bfPlace),
                            bankPC: row.GetSafeValue<string>(TzBankFilter.bfPostNo),
                            swift: row.GetSafeValue<string>(TzBankFilter.bfSWIFT),
                            zipCode: row.GetSafeValue<string>(TzBankFilter.bfZipCode)
                        )).ToArray();
                    }
                    else
                    {
                        return Enumerable.Empty<Model.Bank>();
                    }
                }
            }
        }
    }
}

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
                        return qryT.DS.Tables["Bank"].AsEnumerable().Select(row => new Model.Bank
                        (
                            code: row.GetSafeValue<string>(TzBankFilter.bfCode),
                            iban: row.GetSafeValue<string>(TzBankFilter.bfIBAN),
                            name: row.GetSafeValue<string>(TzBankFilter.bfName),
                            place: row.GetSafeValue<string>(TzBankFilter.bfPlace),
                            street: row.GetSafeValue<string>(TzBankFilter.bfStreet),
                            swiftBic: row.GetSafeValue<string>(TzBankFilter.bfSWIFT),
                            postalNumber: row.GetSafeValue<string>(TzBankFilter.bfPostNo),
                            zip: row.GetSafeValue<string>(TzBankFilter.bfZipCode)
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

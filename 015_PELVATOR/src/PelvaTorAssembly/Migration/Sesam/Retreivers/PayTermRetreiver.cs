using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Obbenix.Core.Migration.Model;
using IxtaVik;

namespace Obbenix.Core.Migration.Sesam
{
    /// <summary>
    /// Retreives all <see cref="PayTerm"/> instances.
    /// </summary>
    public class PayTermRetreiver :
        ModelDataBaseRetreiver<PayTerm>
    {
        /// <summary>
        /// Initializes a new instance of <see cref="PayTermRetreiver"/>.
        /// </summary>
        /// <param name="manager"> THe <see cref="IQueryManager"/> instance. </param>
        public PayTermRetreiver(IQueryManager manager) : base(manager)
        {
        }

        public override IEnumerable<PayTerm> GetData(Guid templateClientGuid)
        {
            // Zahlungsbedingungen des Vorlage-Mandanten (nach seiner GUID): der Server liefert die Tabellen PayTerm und PayTermDetail
            using (TzQuery query = new TzQuery(null, TzCommand.CMD_MD_PAYTERM_BY_CLIENTFID_GET))
            {
                DataTable clientTable = query.DS.Tables.Add("Client");
                clientTable.Columns.Add("clientGuid", typeof(Guid));
                DataRow row = clientTable.NewRow();
                row["clientGuid"] = templateClientGuid;
                clientTable.Rows.Add(row);

                using (var result = _manager.ProcessQuery(query))
                {
                    if (result.Result == TzCommandError.tzcmdNoError)
                    {
                        var pyTermDataTable = result.DS.Tables["PayTerm"];
                        var pyTermDetailDc = result.DS.Tables["PayTermDetail"];

                        List<PayTerm> retList = new List<PayTerm>();

                        foreach (DataRow r in pyTermDataTable.Rows)
                        {
                            // Spalten beim Namen: ToString() eines Filterwerts mit Aliasnamen liefert unter Mono einen Alias (z.B. "plusDays")
                            // Felder des Modells der Migration (Model/PayTerm.cs): Code, Bezeichnung, Fälligkeit und die
                            // Vorgaben für Debitoren/Kreditoren, die der Server mitliefert (isDefaultDebtor, isDefaultCreditor)
                            PayTerm pyTerm = new PayTerm(
                                code: r.GetSafeValue<string>("code"),
                                description: r.GetSafeValue<string>("description"),
                                dueDays: r.GetSafeValue<int>("dueDays"),
                                debtorDefault: r.GetSafeValue<bool>("isDefaultDebtor"),
                                creditorDefault: r.GetSafeValue<bool>("isDefaultCreditor"));

                            retList.Add(pyTerm);

                            // Skontostufen der Zahlungsbedingung (payTermFID verweist auf ihre payTermID)
                            foreach (DataRow dr in pyTermDetailDc.Select($"payTermFID = {r.GetSafeValue<int>("payTermID")}"))
                            {
                                PayTermDetail pyTermDetail = new PayTermDetail(
                                    discount: dr.GetSafeValue<decimal>("discount"),
                                    withinDays: dr.GetSafeValue<int>("withinDays"));

                                pyTerm.Details.Add(pyTermDetail);
                            }
                        }

                        return retList;
                    }
                    else
                    {
                        return Enumerable.Empty<PayTerm>();
                    }
                }
            }
        }
    }
}

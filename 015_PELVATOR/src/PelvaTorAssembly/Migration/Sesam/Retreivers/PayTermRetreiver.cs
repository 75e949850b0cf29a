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
            using (TzQuery query = new TzQuery(null, TzQueryPackage.cq_PayTerms))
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
                            PayTerm pyTerm = new PayTerm(
                                code: r.GetSafeValue<string>(TzPayTermFilter.payTermCode),
                                text: r.GetSafeValue<string>(TzPayTermFilter.payTermText),
                                days: r.GetSafeValue<int>(TzPayTermFilter.payTermDays),
                                percent: null,
                                discountPercentWithVat: r.GetSafeValue<bool>(TzPayTermFrnFilter.payTermDiscountPercentWithVat),
                                useDiscountPercentWithVat: r.GetSafeValue<bool>(TzPayTermFrnFilter.payTermDiscountPercentWithVat));

                            retList.Add(pyTerm);

                            foreach (DataRow dr in pyTermDetailDc.Select($"{TzPayTermDetailFrnFilter.payTermFID} = {r.GetSafeValue<int>(TzPayTermDetailFilter.payTermDetailFID)}"))
                            {
                                PayTermDetail pyTermDetail = new PayTermDetail(
                                    percentage: dr.GetSafeValue<decimal>(TzPayTermDetailFilter.payTermDetailPercent),
                                    days: dr.GetSafeValue<int>(TzPayTermDetailFilter.payTermDetailDays));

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

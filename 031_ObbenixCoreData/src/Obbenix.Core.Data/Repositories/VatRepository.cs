/*
 * Finds the VAT rate with a given code that is in force on a given date and maps the entity to the
 * domain Vat object. The date is clamped with GetSqlSafeValue first so it can be compared against
 * SQL datetime columns. Validity is the closed interval from fromDate to untilDate, and deleted
 * rows are excluded. The projection runs in the query, so only the mapped columns are read.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

using Microsoft.EntityFrameworkCore;

using Obbenix.Core.Data.Extensions;
using Obbenix.Core.Server.Domain.VAT;
using Obbenix.Core.Server.Domain.VAT.DTO;
using Obbenix.Core.Server.Infrastructure;

namespace Obbenix.Core.Data.Repositories
{
    public class VatRepository : IVatRepository
    {
        #region Fields

        private readonly ObbenixContext _context;
        private readonly IClientContextAccessor _clientContext;

        #endregion Fields

        #region Constructors

        public VatRepository(ObbenixContext context, IClientContextAccessor clientContext)
        {
            _context = context ?? throw new ArgumentNullException(nameof(context));
            _clientContext = clientContext ?? throw new ArgumentNullException(nameof(clientContext));
        }

        #endregion Constructors

        #region Methods

        /// <summary>
        /// Returns null when no live rate with this code covers the date.
        /// </summary>
        public async Task<Vat> GetByCode(string code, DateTime date, CancellationToken cancellationToken)
        {
            // SQL datetime 01-01-1753 yummy!
            date = date.GetSqlSafeValue();

            // Both interval ends are inclusive, and the comparison includes time of day: a rate
            // whose fromDate is at midnight matches a date later that same day, but a date later
            // on the untilDate day than untilDate's own time falls outside. SingleOrDefaultAsync
            // throws if two non-deleted rates with the same code overlap on that date.
            var result = await this._context.Vats
                                      .Where(v => v.code == code
                                      && v.fromDate <= date
                                      && v.untilDate >= date
                                      && v.IsDeleted == false).Select(p => new Vat()
                                      {
                                          Code = p.code,
                                          FromDate = p.fromDate,
                                          FromSaleExemptionFormulaSyntax = p.fromSaleExemptionFormulaSyntax,
                                          Id = p.VatID,
                                          IsDeleted = p.IsDeleted,
                                          ModifyDate = p.modifyDate,
                                          Name = p.name,
                                          Percent = p.percent,
                                          Remarks = p.remarks,
                                          Rtf = p.rtf,
                                          ToPaymentBasedAccountFID = p.ToPaymentBasedAccountFID,
                                          ToSaleExemptionFormulaSyntax = p.toSaleExemptionFormulaSyntax,
                                          UntilDate = p.untilDate,
                                          UseAccPercent = p.useAccPercent,
                                          UserFID = p.userFID,
                                          VatAccountFID = p.VatAccountFID,
                                      })
                                      .SingleOrDefaultAsync(cancellationToken)
                                      .ConfigureAwait(false);
            return result;
        }

        #endregion Methods
    }
}

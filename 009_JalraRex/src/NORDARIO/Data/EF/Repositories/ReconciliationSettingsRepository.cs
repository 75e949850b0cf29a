/*
 * Reads the current client's reconciliation settings. It loads that client's IsDefault row and
 * Client row by the ClientId from the client context, extracts the XML held in ClientConfig and
 * looks up the settings node at a fixed path. When the node exists, ParseSettings maps its child
 * elements' value attributes onto InvoicePaymentSettings and takes DiscountSwissRounded from the
 * Client row. Otherwise a default InvoicePaymentSettings is returned.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using Obbenix.Core.Infrastructure;
using Obbenix.Core.Infrastructure.Model;

namespace Obbenix.Core.Data.Repositories
{
    using System.Globalization;
    using System.Xml;
    using Obbenix.Core.Application;
    using Obbenix.Core.Application.Repositories;
    using Obbenix.Core.Application.Services.Invoices.Dto;
    using Obbenix.Core.Data.Model;
    using Obbenix.Core.Infrastructure.Helpers;

    internal class ReconciliationSettingsRepository : IReconciliationSettingsRepository
    {
        private readonly ObbenixContext _context;
        private readonly IClientContextAccessor _clientContext;

        public ReconciliationSettingsRepository(ObbenixContext context, IClientContextAccessor clientContext)
        {
            _context = context ?? throw new ArgumentNullException(nameof(context));
            _clientContext = clientContext ?? throw new ArgumentNullException(nameof(clientContext));
        }

        public async Task<InvoicePaymentSettings> Get(CancellationToken cancellationToken)
        {
            // SingleAsync throws if the client has no matching row or more than one, so Get fails
            // in that case instead of returning default settings.
            var isdefault = await _context.IsDefault.SingleAsync(d => d.ClientFID == _clientContext.ClientId, cancellationToken);
            var client = await _context.Clients.SingleAsync(c => c.ClientID == _clientContext.ClientId, cancellationToken);
            // Because of the ?., a null result from ExtractXml also leaves n null, which leads to
            // default settings.
            var n = ConfigHelper.ExtractXml(isdefault.ClientConfig)?.SelectSingleNode("/ObbenixConfig/PelvaTor.TzClientConfig/ESRSettings/IxtaVik.ESR.ESRSettings");
            if (n != null) return ParseSettings(client, n);
            return new InvoicePaymentSettings();
        }

        /// <summary>
        /// Every element read here except TrimInvoiceFreeNumber must exist and carry a value
        /// attribute, or a NullReferenceException is thrown. Numbers are parsed with the invariant
        /// culture, so decimals need a dot, as in "0.05".
        /// </summary>
        private InvoicePaymentSettings ParseSettings(Client client, XmlNode node)
        {
            return new InvoicePaymentSettings
            {
                UseReferenceNumber = ParseBool(node["UseReferenceNumber"].Attributes["value"].Value),
                InvoiceNumLength = int.Parse(node["InvoiceNumLength"].Attributes["value"].Value, CultureInfo.InvariantCulture),
                InvoiceNumIndex = int.Parse(node["InvoiceNumIndex"].Attributes["value"].Value, CultureInfo.InvariantCulture),
                TrimInvoiceFreeNumber = ParseBool(node["TrimInvoiceFreeNumber"]?.Attributes["value"]?.Value),
                UseInvoiceFreeNumber = ParseBool(node["UseInvoiceFreeNumber"].Attributes["value"].Value),

                PartyNumIndex = int.Parse(node["PartyNumIndex"].Attributes["value"].Value, CultureInfo.InvariantCulture),
                PartyNumLength = int.Parse(node["PartyNumLength"].Attributes["value"].Value, CultureInfo.InvariantCulture),
                TrimPartyFreeNumber = ParseBool(node["TrimPartyFreeNumber"].Attributes["value"].Value),
                UsePartyFreeNumber = ParseBool(node["UsePartyFreeNumber"].Attributes["value"].Value),

                ToleranceDays = int.Parse(node["ToleranceDays"].Attributes["value"].Value, CultureInfo.InvariantCulture),

                ToleranceDiscount = decimal.Parse(node["DiscountToleranceAmount"].Attributes["value"].Value, CultureInfo.InvariantCulture),

                ToleranceWriteOff = decimal.Parse(node["WriteOffToleranceAmount"].Attributes["value"].Value, CultureInfo.InvariantCulture),
                DiscountSwissRounded = client.isDiscountSwissRounded
            };
        }

        /// <summary>
        /// Only the exact string "True" gives true; "true", "1" and null all give false.
        /// </summary>
        private bool ParseBool(string value)
        {
            return value == bool.TrueString;
        }
    }
}

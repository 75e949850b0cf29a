/*
 * Reads the current client's reconciliation tolerances from a zipped XML configuration blob stored
 * on the client's IsDefault row. The blob is opened as a zip archive, one entry is chosen, decoded
 * as UTF-8 and loaded into an XmlDocument, and two decimal values are read from a fixed XPath. Any
 * missing layer (empty blob, no entry, no ESR node) returns a settings object with its constructor
 * defaults instead of failing.
 */
using Microsoft.EntityFrameworkCore;

using System;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Xml;

using Obbenix.Core.Application.Repositories;
using Obbenix.Core.Domain.Shared.ValueObjects;
using Obbenix.Core.Server.Infrastructure;

namespace Obbenix.Core.Data.Repositories
{
    internal class ReconciliationSettingsRepository : IReconciliationSettingsRepository
    {
        #region Fields

        private readonly ObbenixContext _context;
        private readonly IClientContextAccessor _clientContext;
        /// <summary>
        /// Name of the preferred archive entry; the first entry is used when no entry has this
        /// name.
        /// </summary>
        private const string ENTRY_NAME = "DATA";

        #endregion Fields

        #region Constructors

        public ReconciliationSettingsRepository(ObbenixContext context, IClientContextAccessor clientContext)
        {
            _context = context ?? throw new ArgumentNullException(nameof(context));
            _clientContext = clientContext ?? throw new ArgumentNullException(nameof(clientContext));
        }

        #endregion Constructors

        #region Methods

        public async Task<ReconciliationSettings> Get(CancellationToken cancellationToken)
        {
            var settings = new ReconciliationSettings();

            // SingleAsync throws when the client has no IsDefault row or more than one, so exactly
            // one must exist.
            var zippedContent = (await _context.IsDefault.SingleAsync(d => d.ClientFID
            == _clientContext.ClientId, cancellationToken)).ClientConfig;

            if (zippedContent == null || zippedContent.Length == 0)
            {
                return settings;
            }

            using (var memory = new MemoryStream(zippedContent))
            using (var archive = new ZipArchive(memory, ZipArchiveMode.Read))
            {
                // SingleOrDefault throws if two entries share the name; with none it falls back to
                // whatever entry comes first.
                var entry = archive.Entries.SingleOrDefault(e => e.Name == ENTRY_NAME);

                if (entry == null)
                {
                    entry = archive.Entries.FirstOrDefault();
                }

                if (entry == null)
                {
                    return settings;
                }

                using (var file = entry.Open())
                using (var mem = new MemoryStream())
                {
                    file.CopyTo(mem);
                    byte[] data = mem.ToArray();

                    string xmlstring = Encoding.UTF8.GetString(data);

                    var xmldoc = new XmlDocument();
                    // Clearing the resolver stops the document from resolving external DTDs or
                    // entities while loading.
                    xmldoc.XmlResolver = null;
                    xmldoc.LoadXml(xmlstring);

                    var esrNode = xmldoc.SelectSingleNode("/ObbenixConfig/PelvaTor.TzClientConfig/ESRSettings/IxtaVik.ESR.ESRSettings");

                    if (esrNode != null)
                    {
                        // Each value is read from the child element's value attribute with the
                        // invariant culture, so "1.50" parses as 1.50 regardless of server locale.
                        // A missing child element or attribute makes the access throw, and
                        // non-numeric text makes decimal.Parse throw.
                        settings.ToleranceDiscount = decimal.Parse(esrNode["DiscountToleranceAmount"].Attributes["value"].Value, CultureInfo.InvariantCulture);
                        settings.ToleranceWriteOff = decimal.Parse(esrNode["WriteOffToleranceAmount"].Attributes["value"].Value, CultureInfo.InvariantCulture);
                    }
                }
            }

            return settings;
        }

        #endregion Methods
    }
}

/*
 * Turns a serialized settings string into a server connection, then downloads the files for a date
 * range for the camt_053_001Manager and camt_054_001Manager types. Each returned content is split
 * into separate XML documents, and each one that is recognized is wrapped in a DocumentManager.
 * Any error during the fetch is logged, and the documents gathered so far are returned. The
 * manager is disconnected in finally, but only if it is still connected.
 */
using Microsoft.Extensions.Logging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using SelviRel;
using ZALVILIX;
using LanviRa;

namespace Obbenix.Core.Server.Features.CamtReports.Reports
{
    public class ReportRetreiver : IReportRetreiver
    {
        private readonly ILogger<ReportRetreiver> _logger;

        public ReportRetreiver(ILogger<ReportRetreiver> logger)
        {
            _logger = logger ?? throw new ArgumentNullException(nameof(logger));
        }

        public Task<IEnumerable<DocumentManager>> GetReports(string settings, DateTime dateFrom, DateTime dateUntil, CancellationToken cancellationToken)
        {
            // If the deserialized object is not an IBCServerSettings, ssettings becomes null. The
            // CreateManager call then throws inside the try, so the error is logged and an empty
            // list is returned.
            IBCServerSettings ssettings = new CustomSerializer().Deserialize(settings) as IBCServerSettings;


            var result = new List<DocumentManager>();
            // Declared outside the try so that finally can see it and disconnect it.
            IBCManager manager = null;
            try
            {
                _logger.LogInformation($"Try to download files ");

                _logger.LogInformation("Create documents request between dates {0} - {1}", dateFrom, dateUntil);
                manager = ssettings.CreateManager();
                if (manager == null)
                    throw new Exception("Manager is null");

                // If CommandOK is false, the code throws, which goes to the catch and skips the
                // request.
                if (!manager.Connect(ssettings).CommandOK)
                    throw new Exception("Connect failed");

                var request = new BCRequest();
                request.DateFrom = dateFrom;
                request.DateUntil = dateUntil;
                // These types in Managers decide which document kinds the request asks for.
                request.Managers.Add(typeof(camt_053_001Manager));
                request.Managers.Add(typeof(camt_054_001Manager));
                var getBalancesResult = manager.GetFilesRequest(request);
                foreach (var content in getBalancesResult.ResponseContent)
                {
                    _logger.LogInformation("Try to split xml documents");
                    // One response content can hold several XML documents, so each is parsed on
                    // its own.
                    var documents = XmlSplitterHelper.SplitXml(content.Content);
                    _logger.LogInformation($"There {documents.Length} xml documents found");
                    foreach (var document in documents)
                    {
                        _logger.LogTrace($"try to parse {document}");
                        var docMan = XmlDocumentManager.CreateXmlDocumentManager(document);
                        // A null result means the format is not recognized.
                        if (docMan == null)
                        {
                            _logger.LogInformation("Unknown format. File skipped");
                            continue;
                        }

                        result.Add(docMan);
                    }
                }
            }
            catch (Exception e)
            {
                // The message is only the method name. Documents added before the failure stay in
                // the result.
                _logger.LogError(e, nameof(ReportRetreiver) + "." + nameof(GetReports));
            }
            finally
            {
                // A failed disconnect throws from finally, outside the catch, so that exception
                // reaches the caller.
                if (manager!=null && manager.IsConnected)
                    if (!manager.Disconnect().CommandOK)
                        throw new Exception("Disconnect failed");
            }
            // All the work above runs synchronously, and the finished list is wrapped in a
            // completed task.
            return Task.FromResult(result.AsEnumerable());
        }
    }
}

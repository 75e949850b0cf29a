/*
 * Downloads CAMT files for a date range through a bank communication manager, splits each file
 * into single XML documents and keeps each one the parser recognises. The settings string is
 * deserialized into server settings, which both create the manager and are passed to it on
 * connect. Errors during download or parsing are logged rather than thrown, so the caller gets
 * whatever documents were collected before the failure. The finally block disconnects a connected
 * manager.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Extensions.Logging;
using LanviRa;
using SelviRel;
using ZALVILIX;

namespace Obbenix.Core.Application.Services.CamtReports.Reports
{
    public class ReportRetreiver : IReportRetreiver
    {
        private readonly ILogger<ReportRetreiver> _logger;

        public ReportRetreiver(ILogger<ReportRetreiver> logger)
        {
            _logger = logger ?? throw new ArgumentNullException(nameof(logger));
        }

        public async Task<IEnumerable<DocumentManager>> GetReports(string settings, DateTime dateFrom, DateTime dateUntil, CancellationToken cancellationToken)
        {
            // The as cast yields null when the deserialized object is not IBCServerSettings; the
            // CreateManager call then throws inside the try and the method returns an empty list.
            var c = CustomSerializer.Deserialize(settings) as IBCServerSettings;

            List<DocumentManager> docManagers = new();

            // Create Bank Communication Object
            IBCManager manager = null;

            // The manager is declared before the try so the finally block can still disconnect it
            // after a failure partway through.
            try
            {
                _logger.LogInformation("Try to download files ");

                _logger.LogInformation("Create documents request between dates {0} - {1}", dateFrom, dateUntil);

                manager = c.CreateManager();
                if (manager is null)
                {
                    throw new Exception("Manager is null");
                }

                if (!manager.Connect(c).CommandOK)
                {
                    throw new Exception("Connect failed");
                }

                BCRequest filesRequest = new()
                {
                    DateFrom = dateFrom,
                    DateUntil = dateUntil
                };

                // Only camt.053 and camt.054 manager types are added to the request.
                filesRequest.Managers.Add(typeof(camt_053_001Manager));
                filesRequest.Managers.Add(typeof(camt_054_001Manager));

                // Request CAMT files in the given date interval
                BCResponse getDocumentsResponse = await manager.GetFilesRequestAsync(filesRequest);

                foreach (var file in getDocumentsResponse.ResponseContent)
                {
                    _logger.LogInformation("Try to split xml documents");

                    // Some downloaded documents may contain more than one CAMT document. Split them to single CAMT documents.
                    string[] documents = XmlSplitterHelper.SplitXml(file.Content);

                    _logger.LogInformation(string.Format("There {0} xml documents found", documents.Length));

                    foreach (string document in documents)
                    {
                        _logger.LogTrace(string.Format("try to parse {0}", document));

                        // A null result means the document's format was not recognised; it is
                        // skipped and the loop goes on with the next document.
                        DocumentManager doc = XmlDocumentManager.CreateXmlDocumentManager(document);
                        if (doc is null)
                        {
                            _logger.LogInformation("Unknown format. File skipped");
                        }
                        else
                        {
                            docManagers.Add(doc);
                        }

                    }

                }
            }
            catch (Exception ex)
            {
                // Because the exception is swallowed here, a caller cannot tell a failed download
                // from a date range with no files.
                _logger.LogError(ex, "ReportRetreiver.GetReports");
            }
            finally
            {
                if (manager is not null)
                {
                    if (manager.IsConnected)
                    {
                        // An exception thrown here escapes the finally block, so the caller gets
                        // it instead of the collected list.
                        if (!manager.Disconnect().CommandOK)
                        {
                            throw new Exception("Disconnect failed");
                        }
                    }
                }

            }

            return docManagers.AsEnumerable();
        }
    }
}

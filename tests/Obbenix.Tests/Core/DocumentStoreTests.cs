using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using MediatR;
using Microsoft.Extensions.DependencyInjection;
using Obbenix.Core.Application.Services.DocumentService;
using Obbenix.Core.Messages.CamtReports;
using Xunit;

namespace Obbenix.Tests.Core
{
    // Dateien werden unter ihrem Hash gespeichert: gleicher Inhalt einmal; ein CAMT-Auszug kommt über ContentListQuery zurück
    public class DocumentStoreTests
    {
        private const string Camt = "<Document xmlns=\"urn:iso:std:iso:20022:tech:xsd:camt.053.001.04\"><BkToCstmrStmt/></Document>";

        [Fact]
        public void Stored_report_content_comes_back_by_report_id()
        {
            var data = new TestData();
            var services = CoreServices.CreateProvider(data.Register);
            var fileServer = services.GetRequiredService<IFileServer>();

            data.Report.FileId = Save(fileServer, Camt);
            var result = services.GetRequiredService<IMediator>().Send(new ContentListQuery { ReportIds = new[] { data.Report.Id } }, CancellationToken.None).GetAwaiter().GetResult();

            var content = Assert.Single(result.ReportContents);
            Assert.Equal(data.Report.Id, content.ReportId);
            Assert.Equal(Camt, content.Content);
        }

        [Fact]
        public void Same_content_is_stored_once_under_its_hash()
        {
            var data = new TestData();
            var fileServer = CoreServices.CreateProvider(data.Register).GetRequiredService<IFileServer>();

            var first = Save(fileServer, Camt);
            var second = Save(fileServer, Camt);
            var other = Save(fileServer, Camt + " ");

            Assert.Equal(first, second);
            Assert.NotEqual(first, other);
            Assert.Equal(2, data.Files.Count);
            Assert.Matches("^[0-9a-f]{32}$", first);
        }

        private static string Save(IFileServer fileServer, string content) =>
            fileServer.SaveFromStreamAsync(new MemoryStream(Encoding.UTF8.GetBytes(content)), CancellationToken.None).GetAwaiter().GetResult();
    }
}

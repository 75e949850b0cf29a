using System.Net;
using System.Net.Sockets;
using IxtaVik;
using Microsoft.Office.Interop.Excel;
using SeldaRio;
using Xunit;

namespace Obbenix.Tests.Api
{
    /// <summary>Das Excel-Add-in SeldaRio ohne Server: Formular, Anmeldefehler, Blatt der Kontenplan-Legende.</summary>
    public class SeldaRioAddinTests
    {
        [Fact]
        public void FormOpens_LoginToClosedPortFails_ContextSheetShowsServer()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            string address = "127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();

            SeldaRioAddin.Application = new Application();
            SeldaRioAddin.showSettings = true;
            SeldaRioAddin.Manager.Settings.ServerAddress = address;
            SeldaRioAddin.Manager.Settings.LoginName = "TopUser";
            SeldaRioAddin.Manager.Settings.Password = "";

            SeldaRioAddin.ObbenixLogin();

            Assert.False(SeldaRioAddin.Manager.IsLogined);
            Assert.False(string.IsNullOrEmpty(SeldaRioAddin.LastError));
            using (var form = new FormObbenix())
            {
                form.Show();
                System.Windows.Forms.Application.DoEvents();
                Assert.True(form.Visible);
                form.Hide();
            }
            Worksheet sheet = SeldaRioAddin.Application.ActiveWorkbook.Worksheets["Obbenix"];
            Assert.Equal("Server", sheet.Cells[2, 1].Value2);
            Assert.Equal(address, sheet.Cells[2, 2].Value2);
            Assert.Equal("", System.Convert.ToString(sheet.Cells[3, 2].Value2));   // kein Benutzer angemeldet
        }

        [Fact]
        public void COALegend_WritesTheTreeTypesIntoItsSheet()
        {
            SeldaRioAddin.Application = new Application();

            SeldaRioAddin.ObbenixCOALegend();

            Worksheet sheet = SeldaRioAddin.Application.ActiveWorkbook.Worksheets["COA Legend"];
            Assert.NotNull(sheet);
            Assert.Equal("Type", sheet.Cells[1, 1].Value2);
            Assert.Equal(8, sheet.UsedRange.Rows.Count);
            Assert.Equal((int)TzTreeItemType.Account, sheet.Cells[2, 1].Value2);
            Assert.Equal((int)TzTreeItemType.Comment, sheet.Cells[8, 1].Value2);
            Assert.False(string.IsNullOrEmpty(sheet.Cells[2, 2].Value2 as string));
        }
    }
}

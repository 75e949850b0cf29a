using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using ATM;
using IxtaVik;
using TelbeNix;
using Xunit;

namespace Obbenix.Tests.Admin
{
    /// <summary>
    /// Abacus-Kontenplan mit Periodensalden (015 TzAbacusCSVParser, Kopfzeile IFKPLAN), wie der Import von PelvaTor ihn
    /// liest: der Parser fragt mit 026 TzFormResultAccount nach dem Konto des Ergebnisses und baut den Baum
    /// (Gruppencode und Weglassen als Felder der Knoten: TzCOATreeViewFrnFilter.COAType, skip).
    /// </summary>
    public class AbacusImportTests
    {
        [Fact]
        public void PeriodBalanceChartAsksForTheResultAccountAndIsParsed()
        {
            string path = Path.GetTempFileName();
            File.WriteAllLines(path, new[] { "0,IFKPLAN,1", "1,K,2,1000,3,Kasse,1,CHF,A", "1,K,2,2800,3,Aktienkapital,1,CHF,B" });
            var settings = (TzImportSettings)TzImportSettings.Default.Clone();
            settings.ImportSource = TzImportSource.ABACUS_CSV;
            bool asked = false;
            string broken = null;
            try
            {
                using (var parser = new TzAbacusCSVParser(settings, path))
                using (var done = new ManualResetEvent(false))
                {
                    parser.NeedData += e => e.DataTable = new TzDataRow(e.TableEnum).CreateTableSchema();
                    parser.DataParsed += delegate { done.Set(); };
                    parser.BreakParsed += (text, byUser, ex) => { broken = text; done.Set(); };
                    parser.Start();
                    // die Auswahl des Kontos abbrechen: der Parser fährt ohne fort
                    while (!done.WaitOne(200))
                        foreach (Form f in Application.OpenForms.OfType<TzFormResultAccount>().ToList())
                        {
                            asked = true;
                            f.BeginInvoke((Action)(() => f.DialogResult = DialogResult.Cancel));
                        }
                    Assert.Null(broken);
                    Assert.True(asked);
                    Assert.Equal(2, parser.ResultDS.Tables["Account"].Rows.Count);
                }
            }
            finally
            {
                File.Delete(path);
            }
        }
    }
}

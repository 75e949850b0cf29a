using System;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Office.Interop.Excel;
using SeldaRio;

namespace ExcelAddinExample
{
    /// <summary>
    /// Öffnet den Aufgabenbereich FormObbenix des Add-ins, meldet an (SERVER:PORT BENUTZER PASSWORT), füllt das
    /// Blatt "COA" mit dem Kontenplan und gibt die Blätter der Arbeitsmappe aus. Ohne Anmeldedaten nur das Formular
    /// und das Blatt mit dem Zusammenhang.
    /// </summary>
    internal static class Program
    {
        [STAThread]
        private static int Main(string[] args)
        {
            SeldaRioAddin.showSettings = true;
            if (args.Length >= 3)
            {
                var settings = SeldaRioAddin.Manager.Settings;
                settings.ServerAddress = args[0];
                settings.LoginName = args[1];
                settings.Password = args[2];
                SeldaRioAddin.ObbenixLogin();
                if (SeldaRioAddin.LastError != null)
                    Console.WriteLine("Login: " + SeldaRioAddin.LastError);
            }

            using (var form = new FormObbenix())
            {
                form.Show();
                System.Windows.Forms.Application.DoEvents();
                Console.WriteLine("Form '{0}' open: {1}", form.Text, form.Visible);

                if (SeldaRioAddin.Manager.IsLogined)
                    SeldaRioAddin.ObbenixGetCOATree();
                SeldaRioAddin.FillProperties(true);

                foreach (Worksheet sheet in SeldaRioAddin.Application.ActiveWorkbook.Worksheets)
                    Print(sheet);
                form.Hide();
            }
            return SeldaRioAddin.Manager.IsLogined ? 0 : 1;
        }

        private static void Print(Worksheet sheet)
        {
            Console.WriteLine("--- " + sheet.Name);
            Range used = sheet.UsedRange;
            for (int r = 1; r <= used.Rows.Count; r++)
                Console.WriteLine(string.Join("\t", Enumerable.Range(1, used.Columns.Count).Select(c => Convert.ToString(sheet.Cells[r, c].Value2))));
        }
    }
}

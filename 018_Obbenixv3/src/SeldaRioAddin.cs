using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using Microsoft.Office.Interop.Excel;
using PelvaTor;
using DradaVel;
using IxtaVik;

namespace SeldaRio
{
    /// <summary>
    /// Das Excel-Add-in SeldaRio: eine SAPI-Sitzung (TzClientManager mit den Einstellungen des Add-ins) und die
    /// Funktionen, die Stammdaten, Rechnungen, Buchungen und den Kontenplan in ein Blatt der aktiven Arbeitsmappe
    /// schreiben. Jede Funktion nennt ihr Blatt mit [SheetFunction]; Zeile 1 sind die Spaltennamen.
    /// </summary>
    public static class SeldaRioAddin
    {
        #region Fields

        private static TzClientManager manager;
        private const string PropertiesSheet = "Obbenix";

        #endregion

        #region Properties

        /// <summary>Die Excel-Anwendung, in der das Add-in läuft (unter Excel-DNA ExcelDnaUtil.Application).</summary>
        public static Application Application { get; set; } = new Application();

        /// <summary>Die SAPI-Sitzung des Add-ins.</summary>
        public static TzClientManager Manager
        {
            get
            {
                if (manager == null)
                {
                    manager = new TzClientManager();
                    manager.Settings = TzSettings.LoadSettings<TzExcelAddinSettings>(true, null, true) ?? new TzExcelAddinSettings();
                }
                return manager;
            }
        }

        /// <summary>Blatt mit dem Zusammenhang (Server, Benutzer, Mandant, Geschäftsjahr, MWST-Periode) zeigen.</summary>
        public static bool? showSettings;

        /// <summary>Meldung der letzten Anmeldung oder Funktion, die nicht gelang.</summary>
        public static string LastError { get; private set; }

        #endregion

        #region Login / Kontext

        /// <summary>Meldet an (mit den gespeicherten Einstellungen des Add-ins) oder, wenn angemeldet, ab.</summary>
        public static void ObbenixLogin()
        {
            LastError = null;
            if (Manager.IsLogined)
            {
                Check(Manager.Logout());
            }
            else
            {
                string msg;
                if (!Manager.Login2(out msg))
                    Fail(msg);
            }
            FillProperties(true);
        }

        public static void ObbenixSetGlobalClient(Client client)
        {
            if (client != null && Check(Manager.SetGlobalClient(client)))
                FillProperties(true);
        }

        public static void ObbenixSetGlobalFiscalYear(FiscalYear fiscalYear)
        {
            if (fiscalYear != null && Check(Manager.SetGlobalFiscalYear(fiscalYear)))
                FillProperties(true);
        }

        public static void ObbenixSetGlobalVATPeriod(VATPeriod vatPeriod)
        {
            if (vatPeriod != null && Check(Manager.SetGlobalVATPeriod(vatPeriod)))
                FillProperties(true);
        }

        /// <summary>Zeigt oder entfernt das Blatt mit dem Zusammenhang, je nach showSettings.</summary>
        public static void ProcessingSheetSettings()
        {
            if (showSettings == true)
            {
                FillProperties(true);
            }
            else
            {
                Worksheet sheet = Application.ActiveWorkbook.Worksheets[PropertiesSheet];
                if (sheet != null)
                    sheet.Delete();
            }
        }

        /// <summary>Schreibt den Zusammenhang der Sitzung in sein Blatt (nur wenn es gezeigt wird).</summary>
        public static void FillProperties(bool force)
        {
            if (showSettings != true)
                return;
            Worksheet sheet = Application.ActiveWorkbook.Worksheets[PropertiesSheet];
            if (sheet != null && !force)
                return;
            var rows = new List<object[]>
            {
                new object[] { "Server", Manager.Settings.ServerAddress },
                new object[] { "User", Manager.IsLogined ? Manager.Settings.LoginName : string.Empty },
                new object[] { "Client", Manager.IsLogined ? Manager.Client.Name : string.Empty },
                new object[] { "FiscalYear", Manager.IsLogined && Manager.FiscalYear != null ? Manager.FiscalYear.ToString() : string.Empty },
                new object[] { "VATPeriod", Manager.IsLogined && Manager.VatPeriod != null ? Manager.VatPeriod.ToString() : string.Empty },
            };
            WriteTable(PropertiesSheet, new[] { "Property", "Value" }, rows);
        }

        #endregion

        #region Stammdaten

        [SheetFunction("Countries")]
        public static void ObbenixGetCountries() => WriteRows(Manager.LoadCountries(), () => Manager.Countries);

        [SheetFunction("Languages")]
        public static void ObbenixGetLanguages() => WriteRows(Manager.LoadLanguages(), () => Manager.Languages);

        [SheetFunction("Currencies")]
        public static void ObbenixGetCurrencies() => WriteRows(Manager.LoadCurrencies(), () => Manager.Currencies);

        [SheetFunction("Banks")]
        public static void ObbenixGetBanks() => WriteRows(Manager.LoadBanks(), () => Manager.Banks);

        [SheetFunction("VATs")]
        public static void ObbenixGetVATs() => WriteRows(Manager.LoadVATCodes(), () => Manager.VATCodes);

        [SheetFunction("Accounts")]
        public static void ObbenixGetAccounts() => WriteRows(Manager.LoadAccounts(), () => Manager.Accounts);

        [SheetFunction("Parties")]
        public static void ObbenixGetParties() => WriteRows(Manager.LoadParties(), () => Manager.Parties);

        #endregion

        #region Rechnungen und Buchungen

        [SheetFunction("Open Receivables")]
        public static void ObbenixGetOpenReceivables() => WriteRows(Manager.LoadInvoicesBy(true, true), () => Manager.Invoices);

        [SheetFunction("Receivables")]
        public static void ObbenixGetAllReceivables() => WriteRows(Manager.LoadInvoicesBy(true, false), () => Manager.Invoices);

        [SheetFunction("Open Payables")]
        public static void ObbenixGetOpenPayables() => WriteRows(Manager.LoadInvoicesBy(false, true), () => Manager.Invoices);

        [SheetFunction("Payables")]
        public static void ObbenixGetAllPayables() => WriteRows(Manager.LoadInvoicesBy(false, false), () => Manager.Invoices);

        [SheetFunction("Transactions")]
        public static void ObbenixGetTransactions() => WriteRows(Manager.LoadTransactions(), () => Manager.Transactions);

        #endregion

        #region Kontenplan

        /// <summary>Kontenplan des Geschäftsjahrs mit Saldi: Typ, Ebene, Code, Name (eingerückt), Saldo, Budget.</summary>
        [SheetFunction("COA")]
        public static void ObbenixGetCOATree()
        {
            if (!Check(Manager.LoadCOATree()))
                return;
            WriteTable(SheetName(), new[] { "COA", "Type", "Level", "Code", "Name", "Balance", "Budget" },
                TreeItems().Select(i => new object[] { i.Item1.Name, i.Item2.Type, i.Item2.Level, i.Item2.Code, new string(' ', 2 * Math.Max(0, i.Item2.Level)) + i.Item2.Name, i.Item2.Balance, i.Item2.DefaultBudget }));
        }

        /// <summary>Kontenplan als Bericht: nur die Konten und ihre Gruppen mit Saldo, ohne Kommentarzeilen.</summary>
        [SheetFunction("COA Report")]
        public static void ObbenixGetCustomCOAReport()
        {
            if (!Check(Manager.LoadCOATree()))
                return;
            WriteTable(SheetName(), new[] { "Code", "Name", "Balance" },
                TreeItems().Where(i => i.Item2.Type != (int)TzTreeItemType.Comment)
                    .Select(i => new object[] { i.Item2.Code, new string(' ', 2 * Math.Max(0, i.Item2.Level)) + i.Item2.Name, i.Item2.Balance }));
        }

        /// <summary>Legende der Typen im Kontenplan (Spalte Type der Blätter COA).</summary>
        [SheetFunction("COA Legend")]
        public static void ObbenixCOALegend()
        {
            var types = new[] { TzTreeItemType.Account, TzTreeItemType.AccountGroup, TzTreeItemType.Counter, TzTreeItemType.AccountMirror,
                                TzTreeItemType.AccountCopy, TzTreeItemType.Result, TzTreeItemType.Comment };
            WriteTable(SheetName(), new[] { "Type", "Name" }, types.Select(t => new object[] { (int)t, TzLocalization.GetEnumText(t) }));
        }

        private static IEnumerable<Tuple<COA, COATreeView>> TreeItems()
        {
            foreach (COA coa in Manager.COAs)
                foreach (COATreeView item in coa.TreeItems)
                    yield return Tuple.Create(coa, item);
        }

        #endregion

        #region Blätter

        /// <summary>Name des Blatts der aufrufenden Funktion (aus ihrem [SheetFunction]).</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static string SheetName()
        {
            foreach (StackFrame frame in new StackTrace().GetFrames())
            {
                var attribute = frame.GetMethod().GetCustomAttribute<SheetFunctionAttribute>();
                if (attribute != null)
                    return attribute.SheetName;
            }
            return "Obbenix Data";
        }

        /// <summary>Schreibt die geladenen Zeilen: eine Spalte je einfacher öffentlicher Eigenschaft.</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void WriteRows(TzCommandError result, Func<IEnumerable> rows)
        {
            string sheet = SheetName();
            if (!Check(result))
                return;
            var items = rows().Cast<object>().ToList();
            PropertyInfo[] properties = items.Count == 0 ? new PropertyInfo[0] :
                items[0].GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance)
                    .Where(p => p.GetIndexParameters().Length == 0 && IsCellType(p.PropertyType)).ToArray();
            WriteTable(sheet, properties.Select(p => p.Name).ToArray(),
                items.Select(item => properties.Select(p => SafeGet(p, item)).ToArray()));
        }

        private static bool IsCellType(Type type)
        {
            type = Nullable.GetUnderlyingType(type) ?? type;
            return type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(decimal) || type == typeof(DateTime) || type == typeof(Guid);
        }

        private static object SafeGet(PropertyInfo property, object item)
        {
            try
            {
                object value = property.GetValue(item, null);
                return value is Enum || value is Guid ? value.ToString() : value;
            }
            catch (TargetInvocationException)
            {
                return null;
            }
        }

        private static void WriteTable(string sheetName, string[] header, IEnumerable<object[]> rows)
        {
            Sheets sheets = Application.ActiveWorkbook.Worksheets;
            Worksheet sheet = sheets[sheetName];
            if (sheet == null)
            {
                sheet = sheets.Add();
                sheet.Name = sheetName;
            }
            sheet.Cells.Clear();

            for (int c = 0; c < header.Length; c++)
                sheet.Cells[1, c + 1].Value2 = header[c];
            int r = 2;
            foreach (object[] row in rows)
            {
                for (int c = 0; c < row.Length; c++)
                    sheet.Cells[r, c + 1].Value2 = row[c];
                r++;
            }
        }

        private static bool Check(TzCommandError result)
        {
            if (result == TzCommandError.OK)
                return true;
            Fail(Manager.GetErrorMessage(result));
            return false;
        }

        private static void Fail(string message)
        {
            LastError = message;
            Trace.WriteLine("SeldaRio: " + message);
        }

        #endregion
    }
}

using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;

using ExcelDataReader;
using IxtaVik;

namespace PelvaTor
{
    /// <summary>
    /// Budget aus Excel importieren (Budgetseite, TzBudgetNavPane): beim Öffnen wählt der Benutzer die Datei, ihr erstes
    /// Blatt mit Daten (erste Zeile: Spaltenköpfe) kommt in die Importmaske (TzFormBudgetImport: Spalten zuordnen,
    /// Name, neues Budget anlegen). Gelesen werden Excel-Dateien (xls, xlsx), CSV und die Textdateien des
    /// Budget-Exports (TzExcelManager.Export: je Blatt eine Zeile mit dem Namen, dann tabulatorgetrennte Zeilen).
    /// </summary>
    public class TzFormBudgetImportWizard : TzFormBudgetImport
    {
        private readonly List<TzBudgetInfo> budgets;

        /// <param name="budgets">Die vorhandenen Budgets (der Name des neuen muss sich von ihren unterscheiden)</param>
        public TzFormBudgetImportWizard(List<TzBudgetInfo> budgets)
            : base()
        {
            this.budgets = budgets ?? new List<TzBudgetInfo>();
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            string fileName;
            using (OpenFileDialog dialog = new OpenFileDialog())
            {
                dialog.Filter = "Excel (*.xls;*.xlsx;*.csv)|*.xls;*.xlsx;*.xlsm;*.csv|All files (*.*)|*.*";
                if (dialog.ShowDialog(this) != DialogResult.OK)
                {
                    CloseCancelled();
                    return;
                }
                fileName = dialog.FileName;
            }

            DataTable table;
            try
            {
                table = ReadFile(fileName);
            }
            catch (Exception ex)
            {
                TzClient.ShowException(this, ex);
                CloseCancelled();
                return;
            }
            if (table == null)
            {
                MessageBox.Show(this, TzLocalization.CreateText(82201, "Imported file should contain account code and period amounts."),
                    TzLocalization.CreateText(82206, "Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                CloseCancelled();
                return;
            }

            LoadData(table);
            tb_Name.Text = UniqueName(Path.GetFileNameWithoutExtension(fileName));
            // das erste Budget wird das vorgegebene
            chb_Default.Checked = budgets.Count == 0;
        }

        private void CloseCancelled()
        {
            DialogResult = DialogResult.Cancel;
            BeginInvoke(new MethodInvoker(Close));
        }

        /// <summary>Name, den noch kein Budget hat: der Vorschlag, sonst mit angehängter Nummer</summary>
        private string UniqueName(string proposal)
        {
            HashSet<string> names = new HashSet<string>(budgets.Select(b => b.ToString()), StringComparer.OrdinalIgnoreCase);
            string name = proposal;
            for (int i = 2; names.Contains(name); i++)
            {
                name = proposal + " " + i;
            }
            return name;
        }

        #region Datei lesen

        /// <summary>
        /// Das erste Blatt der Datei mit Spaltenköpfen und mindestens einer Datenzeile; die erste Zeile gibt die
        /// Spaltennamen. null: keines.
        /// </summary>
        public static DataTable ReadFile(string fileName)
        {
            DataSet ds;
            byte[] head = new byte[4];
            using (FileStream stream = File.OpenRead(fileName))
            {
                int read = stream.Read(head, 0, head.Length);
                stream.Position = 0;
                bool isExcel = read == 4 && ((head[0] == 0x50 && head[1] == 0x4B) || (head[0] == 0xD0 && head[1] == 0xCF && head[2] == 0x11 && head[3] == 0xE0));
                if (isExcel)
                {
                    using (IExcelDataReader reader = ExcelReaderFactory.CreateReader(stream))
                    {
                        ds = reader.AsDataSet();
                    }
                }
                else if (string.Equals(Path.GetExtension(fileName), ".csv", StringComparison.OrdinalIgnoreCase))
                {
                    using (IExcelDataReader reader = ExcelReaderFactory.CreateCsvReader(stream))
                    {
                        ds = reader.AsDataSet();
                    }
                }
                else
                {
                    ds = ReadExportText(stream);
                }
            }

            DataTable sheet = ds.Tables.Cast<DataTable>().FirstOrDefault(t => t.Rows.Count > 1);
            return sheet == null ? null : WithHeader(sheet);
        }

        /// <summary>Textdatei des Budget-Exports: Blöcke aus Blattname, Kopfzeile und Zeilen, getrennt durch Leerzeilen</summary>
        private static DataSet ReadExportText(Stream stream)
        {
            DataSet ds = new DataSet();
            DataTable table = null;
            using (StreamReader reader = new StreamReader(stream, Encoding.UTF8, true))
            {
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    if (line.Trim().Length == 0)
                    {
                        table = null;
                        continue;
                    }
                    string[] cells = line.Split('\t');
                    if (table == null)
                    {
                        // eine einzelne Zelle vor den Zeilen ist der Name des Blatts
                        table = new DataTable(cells.Length == 1 ? cells[0] : "Sheet" + (ds.Tables.Count + 1));
                        ds.Tables.Add(table);
                        if (cells.Length == 1)
                        {
                            continue;
                        }
                    }
                    while (table.Columns.Count < cells.Length)
                    {
                        table.Columns.Add("Column" + table.Columns.Count, typeof(object));
                    }
                    table.Rows.Add(cells);
                }
            }
            return ds;
        }

        /// <summary>Die erste Zeile wird zu den Spaltennamen (leere und doppelte bekommen einen eigenen Namen)</summary>
        private static DataTable WithHeader(DataTable sheet)
        {
            DataTable table = new DataTable(sheet.TableName);
            DataRow header = sheet.Rows[0];
            for (int i = 0; i < sheet.Columns.Count; i++)
            {
                string name = Convert.ToString(header[i]).Trim();
                if (name.Length == 0)
                {
                    name = "Column" + (i + 1);
                }
                string unique = name;
                for (int n = 2; table.Columns.Contains(unique); n++)
                {
                    unique = name + " " + n;
                }
                table.Columns.Add(unique, typeof(string));
            }
            for (int r = 1; r < sheet.Rows.Count; r++)
            {
                object[] values = sheet.Rows[r].ItemArray.Select(v => v == null || v == DBNull.Value ? (object)string.Empty : Convert.ToString(v)).ToArray();
                if (values.All(v => ((string)v).Trim().Length == 0))
                {
                    continue;
                }
                table.Rows.Add(values);
            }
            return table;
        }

        #endregion
    }
}

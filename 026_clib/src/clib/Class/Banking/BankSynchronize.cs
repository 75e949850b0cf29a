/*
 * Loads a list of bank records from an Excel workbook or a fixed-width text file into one table of
 * eleven string columns. The base class owns that table: FillBankTable calls the subclass's
 * LoadBankTable to get raw rows, then its GetBankRecord for each row, and AddRecord copies each
 * record into the shared table, raising progress events along the way. TzBankRecord trims every
 * value and supplies a default country code. A static check confirms that a DataSet holds a table
 * with the same name and column types before handing it out.
 */
using System;
using System.Linq;
using System.Text;
using System.IO;
using System.Data;
using ExcelDataReader;

namespace IxtaVik
{
    public abstract class TzBankSynchronizationTable
    {
        /// <summary>
        /// Serves both as the name of the table built here and as the key GetBankTable looks up in
        /// a foreign DataSet.
        /// </summary>
        protected const string tableName = "SourceBank";
        protected abstract TzBankRecord GetBankRecord(int index, DataRow dr);
        protected abstract DataTable LoadBankTable(string path);

        /// <summary>
        /// Created once in Init and reused; each FillBankTable clears its rows and refills them.
        /// </summary>
        private DataTable m_banks;
        public DataTable Bank { get { return m_banks; } }

        /// <summary>
        /// Raised with the file path and a whole-number percentage.
        /// </summary>
        public event TzFileProcessEventHandler OnParseFile;
        #region Constructors
        /// <summary>
        /// Chaining to this() creates the table before filling it. No handler can be attached yet,
        /// so this constructor raises no progress events.
        /// </summary>
        public TzBankSynchronizationTable(string path)
            : this()
        {
            FillBankTable(path);
        }
        public TzBankSynchronizationTable()
        {
            Init();
        }
        #endregion
        private void Init()
        {
            m_banks = CreateBankTable();
        }
        /// <summary>
        /// Append record
        /// </summary>
        /// <param name="record"></param>
        private void AddRecord(TzBankRecord record)
        {
            DataRow rowBank = m_banks.NewRow();
            rowBank["code"] = record.Code;
            rowBank["codeNew"] = record.CodeNew;
            // Normalises the branch ID through int, so "0012" is stored as "12". Empty,
            // non-numeric or out-of-range text throws and stops the fill after the earlier rows
            // are already added.
            rowBank["branchID"] = int.Parse(record.BranchID).ToString();
            rowBank["name"] = record.Name;
            rowBank["address"] = record.Address;
            rowBank["postAddress"] = record.PostAddress;
            rowBank["city"] = record.City;
            rowBank["bankPC"] = record.BankPC;
            rowBank["swift"] = record.SWIFT;
            rowBank["zipCode"] = record.ZipCode;
            rowBank["countryCode"] = record.CountryCode;
            m_banks.Rows.Add(rowBank);
        }
        public void FillBankTable(string path)
        {
            if (OnParseFile != null) OnParseFile(new TzFileProcessEventArg(path, 0));
            DataTable table = LoadBankTable(path);
              
            // Trims header names so lookups by exact column name (as the ASCII subclass does)
            // still match when header cells have stray spaces.
            foreach (DataColumn dc in table.Columns)
                dc.ColumnName = dc.ColumnName.Trim();
            // Clears earlier rows so a repeated fill replaces the data rather than appending to
            // it.
            m_banks.Rows.Clear();
            int count = 0;
            foreach (DataRow dr in table.Rows)
            {
                TzBankRecord record = GetBankRecord(count, dr);
                // A subclass can return null to skip a source row without stopping the import.
                if (record != null)
                {
                    AddRecord(record);
                }
                // The percentage is taken before the increment, so 4 rows report 0, 25, 50 and 75,
                // and the final 100 comes after the loop. Rows.Count is at least 1 inside the
                // loop, so the division cannot be by zero.
                if (OnParseFile != null) OnParseFile(new TzFileProcessEventArg(path, count * 100 / table.Rows.Count));
                ++count;
            }
            if (OnParseFile != null) OnParseFile(new TzFileProcessEventArg(path, 100));
        }
        private static DataTable CreateBankTable()
        {
            var dtBanks = new DataTable(tableName)
            {
                Columns =
                {
                    {"code", typeof(string)},
                    {"codeNew", typeof(string)},
                    {"branchID", typeof(string)},
                    {"name", typeof(string)},
                    {"address", typeof(string)},
                    {"postAddress", typeof(string)},
                    {"city", typeof(string)},
                    {"bankPC", typeof(string)},
                    {"swift", typeof(string)},
                    {"zipCode", typeof(string)},
                    {"countryCode", typeof(string)}
                }
            };
            // Empty-string defaults mean new rows hold "" instead of DBNull in any column left
            // unset.
            dtBanks.Columns["code"].DefaultValue = string.Empty;
            dtBanks.Columns["codeNew"].DefaultValue = string.Empty;
            dtBanks.Columns["branchID"].DefaultValue = string.Empty;
            dtBanks.Columns["name"].DefaultValue = string.Empty;
            dtBanks.Columns["address"].DefaultValue = string.Empty;
            dtBanks.Columns["postAddress"].DefaultValue = string.Empty;
            dtBanks.Columns["city"].DefaultValue = string.Empty;
            dtBanks.Columns["bankPC"].DefaultValue = string.Empty;
            dtBanks.Columns["swift"].DefaultValue = string.Empty;
            dtBanks.Columns["zipCode"].DefaultValue = string.Empty;
            dtBanks.Columns["countryCode"].DefaultValue = string.Empty;
            return dtBanks;
        }
        /// <summary>
        /// Every expected column must exist with the same type; extra columns in the foreign table
        /// are allowed. The first missing or mistyped column decides the error.
        /// </summary>
        private static TzCommandError CheckTable(DataSet ds)
        {
            if (ds.Tables.Contains(tableName))
            {
                DataTable table = ds.Tables[tableName];
                foreach (DataColumn dc in CreateBankTable().Columns)
                {
                    if (!table.Columns.Contains(dc.ColumnName))
                    {
                        return TzCommandError.ColumnNotFound;
                    }
                    if (table.Columns[dc.ColumnName].DataType != dc.DataType)
                    {
                        return TzCommandError.ColumnHasDifferentDataType;
                    }
                }
            }
            else
            {
                return TzCommandError.TableNotFoundInDataSet;
            }
            return TzCommandError.NoError;
        }
        /// <summary>
        /// On any error dtBanks stays null. On success it is the DataSet's own table instance, not
        /// a copy.
        /// </summary>
        public static TzCommandError GetBankTable(DataSet ds, out DataTable dtBanks)
        {
            dtBanks = null;
            TzCommandError iResult = CheckTable(ds);
            if (iResult != TzCommandError.NoError)
            {
                return iResult;
            }
            dtBanks = ds.Tables[tableName];
            return TzCommandError.NoError;
        }
    }


    /// <summary>
    /// A class to import banks from excel file
    /// </summary>
    public class TzExcelBankSyncTable : TzBankSynchronizationTable
    {
        #region Geters
        /// <summary>
        /// Zero-based column positions in the sheet, so 1 is the second column. They are virtual so
        /// a derived class can describe another sheet layout.
        /// </summary>
        protected virtual int CodeColumnIndex { get { return 1; } }
        protected virtual int BranchIDColumnIndex { get { return 2; } }
        protected virtual int CodeNewColumnIndex { get { return 3; } }
        protected virtual int NameColumnIndex { get { return 12; } }
        protected virtual int AddressColumnIndex { get { return 13; } }
        protected virtual int PostAddressColumnIndex { get { return 14; } }
        protected virtual int ZipCodeColumnIndex { get { return 15; } }
        protected virtual int CityColumnIndex { get { return 16; } }
        protected virtual int CountryCodeColumnIndex { get { return 20; } }
        protected virtual int BankPCColumnIndex { get { return 21; } }
        protected virtual int SWIFTColumnIndex { get { return 22; } }
        #endregion
        #region Private Methods
        protected override DataTable LoadBankTable(string path)
        {
            DataTable result = null;
            using (FileStream stream = new FileStream(path, FileMode.Open, FileAccess.Read))
            using (IExcelDataReader reader = ExcelReaderFactory.CreateReader(stream))
            {
                // UseHeaderRow takes the first sheet row as column names, so it is not imported as
                // data. Only the first sheet is read.
                result = reader.AsDataSet(new ExcelDataSetConfiguration()
                {
                    ConfigureDataTable = (_) => new ExcelDataTableConfiguration()
                    {
                        UseHeaderRow = true
                    }
                }).Tables[0];
            }
            return result;
        }
        protected override TzBankRecord GetBankRecord(int index, DataRow dr)
        {
            // An empty cell arrives as DBNull, whose ToString gives "". An index beyond the
            // sheet's column count throws.
            return new TzBankRecord(
                            dr[this.CodeColumnIndex].ToString(),
                            dr[this.CodeNewColumnIndex].ToString(),
                            dr[this.BranchIDColumnIndex].ToString(),
                            dr[this.NameColumnIndex].ToString(),
                            dr[this.AddressColumnIndex].ToString(),
                            dr[this.PostAddressColumnIndex].ToString(),
                            dr[this.CityColumnIndex].ToString(),
                            dr[this.BankPCColumnIndex].ToString(),
                            dr[this.SWIFTColumnIndex].ToString(),
                            dr[this.ZipCodeColumnIndex].ToString(),
                            dr[this.CountryCodeColumnIndex].ToString());
        }
        #endregion
        public TzExcelBankSyncTable() { }
    }
    public class TzASCIIBankSyncTable : TzBankSynchronizationTable
    {
        protected override TzBankRecord GetBankRecord(int index, DataRow dr)
        {
            return new TzBankRecord(
                            dr["code"].ToString(),
                            dr["codeNew"].ToString(),
                            dr["branchID"].ToString(),
                            dr["name"].ToString(),
                            dr["address"].ToString(),
                            dr["postAddress"].ToString(),
                            dr["city"].ToString(),
                            dr["bankPC"].ToString(),
                            dr["swift"].ToString(),
                            dr["zipCode"].ToString(),
                            dr["countryCode"].ToString());
        }
        protected override DataTable LoadBankTable(string path)
        {
            // Every line is treated as a record; there is no header line or blank-line skipping.
            string[] lines = File.ReadAllLines(path, Encoding.Default);
            // Clone copies the schema of the bank table without its rows, so the column names
            // match what GetBankRecord reads.
            DataTable dtBank = this.Bank.Clone();
            foreach (string line in lines)
            {
                DataRow dr = dtBank.NewRow();
                // Fixed-width fields are (start, length): code 2–6, branch ID 7–10, new code
                // 11–15, name 54–113, address 114–148, post address 149–183, zip 184–193, city
                // 194–228, country 270–271, bank PC 272–283, SWIFT 284–297. Any line shorter than
                // 298 characters makes Substring throw.
                dr["code"] = line.Substring(2, 5).Trim();
                dr["codeNew"] = line.Substring(11, 5).Trim();
                // The branch ID goes through int here and again in AddRecord, so leading zeros are
                // dropped and a non-numeric field throws.
                dr["branchID"] = int.Parse(line.Substring(7, 4)).ToString().Trim();

                dr["name"] = line.Substring(54, 60).Trim();
                dr["address"] = line.Substring(114, 35).Trim();
                dr["postAddress"] = line.Substring(149, 35).Trim();
                dr["city"] = line.Substring(194, 35).Trim();
                dr["bankPC"] = line.Substring(272, 12).Trim();
                dr["swift"] = line.Substring(284, 14).Trim();

                dr["zipCode"] = line.Substring(184, 10).Trim();
                dr["countryCode"] = line.Substring(270, 2).Trim();

                dtBank.Rows.Add(dr);
            }
            return dtBank;
        }
        public TzASCIIBankSyncTable() { }
    }

    public class TzBankRecord
    {
        public readonly string Code;
        public readonly string CodeNew;
        public readonly string BranchID;
        public readonly string Name;
        public readonly string Address;
        public readonly string PostAddress;
        public readonly string City;
        public readonly string BankPC;
        public readonly string SWIFT;
        public readonly string ZipCode;
        public readonly string CountryCode;

        public TzBankRecord(string code, string codeNew, string branchID, string name, string address, string postAddress, string city, string bankPC, string swift, string zipCode, string countryCode)
        {
            // A null argument throws here, because each value is trimmed without a null check.
            this.Code = code.Trim();
            this.CodeNew = codeNew.Trim();
            this.BranchID = branchID.Trim();
            this.Name = name.Trim();
            this.Address = address.Trim();
            this.PostAddress = postAddress.Trim();
            this.City = city.Trim();
            this.BankPC = bankPC.Trim();
            this.SWIFT = swift.Trim();
            this.ZipCode = zipCode.Trim();
            this.CountryCode = countryCode.Trim();
            // The check runs after trimming, so a blank or whitespace-only country code also
            // becomes "CH".
            if (this.CountryCode == string.Empty)
            {
                this.CountryCode = "CH";
            }
        }
    }
}

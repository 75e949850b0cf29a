/*
 * Loads a bank master data file into one fixed eleven-column string table held by the base class.
 * FillBankTable asks a subclass's LoadBankTable for the raw table, trims its column names and
 * clears the held table. It then passes each raw row with its zero-based index to the subclass's
 * GetBankRecord and adds every non-null record, raising OnParseFile with a percentage before,
 * during and after. The Excel subclass reads a named worksheet through the Jet OLE DB provider and
 * maps fields by header name or by column position, with three subclasses supplying English,
 * French and German sheet and header names; the ASCII subclass cuts fixed-width fields from each
 * text line. A static helper checks that a DataSet holds a table with the same name and column
 * schema.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.IO;
using System.Linq;
using System.Text;


namespace IxtaVik
{
   #region Base Class
   #region TzBankSynchronizationTable
   /// <summary>
   /// A class to import the SIX Bank Master Data File
   /// <list type="table">
   /// <description>
   /// This class is an abstract base class to import the banking master data refered as "register of banks and postfinance"
   /// made available by SIX in excel and ascii format.
   /// <para>
   /// First you need to import the file and thereafter you could access the content by using the bank data table
   /// </para>
   /// </description>
   /// <item>
   ///  <term>
   ///  <see cref="TzBankSynchronizationTable.FillBankTable(string)"/>
   ///  </term>
   /// </item>
   /// <item>
   /// <term>
   /// <see cref="TzBankSynchronizationTable.Bank"/>
   /// </term>
   /// </item>
   /// </list>
   /// </summary>
   public abstract class TzBankSynchronizationTable
   {
      /// <summary>
      /// Name of the held table, and the table name CheckTable looks up in a DataSet, so changing
      /// it changes which tables GetBankTable accepts.
      /// </summary>
      protected const string tableName = "SourceBank";
      /// <summary>
      /// Created once by Init in every constructor and never replaced; FillBankTable only clears
      /// and refills its rows, so a reference obtained from Bank stays valid across reloads.
      /// </summary>
      private DataTable m_banks;

      /// <summary>
      /// Raised with the path and a percentage: 0 before loading, index * 100 / row count for each
      /// raw row, then 100 at the end. With integer division three rows report 0, 33, 66 and then
      /// 100.
      /// </summary>
      public event TzFileProcessEventHandler OnParseFile;
      #region constructors
      /// <summary>
      /// Init must run before FillBankTable because the load writes into m_banks and the ASCII
      /// loader clones Bank. No handler can be attached yet, so this load raises no events.
      /// </summary>
      public TzBankSynchronizationTable(string path)
      {
         Init();
         FillBankTable(path);
      }

      /// <summary>
      /// Leaves the table empty; call FillBankTable later, after attaching OnParseFile if progress
      /// is wanted.
      /// </summary>
      public TzBankSynchronizationTable()
      {
         Init();
      }

      #endregion
      #region properties
      /// <summary>
      /// Returns the live table itself, so callers see its rows replaced by the next FillBankTable.
      /// </summary>
      public DataTable Bank { get { return m_banks; } }
      #endregion

      #region internal Datatable stuff
      private void Init()
      {
         m_banks = CreateBankTable();
      }

      /// <summary>
      /// Copies each field of a record into a new row of m_banks, column by column.
      /// </summary>
      private void AddRecord(TzBankRecord record)
      {
         DataRow nRow = m_banks.NewRow();
         nRow["code"] = record.Code;
         nRow["codeNew"] = record.CodeNew;
         // Reformats the branch ID through int, so "0012" is stored as "12". A blank or
         // non-numeric value throws FormatException, which ends the fill and leaves the rows added
         // so far in the table.
         nRow["branchID"] = int.Parse(record.BranchID).ToString();// Integer value, make shure to have no int with leading 0
         nRow["name"] = record.Name;
         nRow["address"] = record.Address;
         nRow["postAddress"] = record.PostAddress;
         nRow["city"] = record.City;
         nRow["bankPC"] = record.BankPC;
         nRow["swift"] = record.SWIFT;
         nRow["zipCode"] = record.ZipCode;
         nRow["countryCode"] = record.CountryCode;

         m_banks.Rows.Add(nRow);
      }
      #endregion
      #region Bank Table stuff
      /// <summary>
      /// Order matters: load the raw table, normalise column names, clear the old rows, then
      /// convert and add row by row while reporting progress.
      /// </summary>
      public void FillBankTable(string path)
      {
         if(OnParseFile != null)
         {
            OnParseFile(new TzFileProcessEventArg(path, 0));
         }
         // Loading happens before the clear, so if LoadBankTable throws, the previously loaded
         // rows remain in Bank.
         DataTable src = LoadBankTable(path);
         foreach(DataColumn col in src.Columns)
         {
            // Header names are trimmed before GetBankRecord runs, so name lookups such as "PLZ"
            // still match a header read as "PLZ ".
            col.ColumnName = col.ColumnName.Trim();// because excel is cut spaces at the end ...
         }
         m_banks.Rows.Clear();
         int index = 0; ;
         foreach(DataRow dr in src.Rows)
         {
            // The index counts every raw row, skipped ones included, which lets the Excel mapping
            // drop row 0 as its header line.
            TzBankRecord record = GetBankRecord(index, dr);
            if(record != null)
               AddRecord(record);
            if(OnParseFile != null)
            {
               // The division only happens inside the loop, so an empty source never divides by
               // zero and reports just 0 and 100.
               OnParseFile(new TzFileProcessEventArg(path, (index * 100) / src.Rows.Count));
            }
            index++;
         }
         if(OnParseFile != null)
         {
            OnParseFile(new TzFileProcessEventArg(path, 100));
         }
      }

      /// <summary>
      /// reads one bank record from the data table
      /// </summary>
      /// <param name="index">zero base index, excel table bank data contains line 0 is an header so the first record is index 0</param>
      /// <param name="dr">the <see cref="DataRow"/>containing the desired bank record</param>
      /// <returns>a <see cref="TzBankRecord"/> object filled with all the field set</returns>
      protected abstract TzBankRecord GetBankRecord(int index, DataRow dr);

      /// <summary>
      /// loads the raw bank data from the given file
      /// </summary>
      /// <param name="path">the file to load</param>
      /// <returns>a <see cref="DataTable"/> with the raw content of the file</returns>
      protected abstract DataTable LoadBankTable(string path);
      /// <summary>
      /// Builds the target schema: eleven string columns. It serves both as the held table and as
      /// the template CheckTable compares against, so a column change here also changes validation.
      /// </summary>
      private static DataTable CreateBankTable()
      {

         DataTable src = new DataTable(tableName)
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
         // give a default value for the "simple" not nullable string fields like code, zipCode etc..
         src.Columns["code"].DefaultValue = string.Empty;
         // With these defaults a row left without a value holds an empty string rather than
         // DBNull.
         src.Columns["codeNew"].DefaultValue = string.Empty;
         src.Columns["branchID"].DefaultValue = string.Empty;
         src.Columns["name"].DefaultValue = string.Empty;
         src.Columns["address"].DefaultValue = string.Empty;
         src.Columns["postAddress"].DefaultValue = string.Empty;
         src.Columns["city"].DefaultValue = string.Empty;
         src.Columns["bankPC"].DefaultValue = string.Empty;
         src.Columns["swift"].DefaultValue = string.Empty;
         src.Columns["zipCode"].DefaultValue = string.Empty;
         src.Columns["countryCode"].DefaultValue = string.Empty;
         return src;
      }
      #endregion
      #endregion
      #region Static Utilities
      /// <summary>
      /// Returns the first mismatch found: a missing table name, then for each schema column in
      /// order a missing name before a wrong type. Extra columns in the DataSet's table are
      /// ignored.
      /// </summary>
      private static TzCommandError CheckTable(DataSet ds)
      {
         if(ds.Tables.Contains(tableName))// because : casesensitive of dataset and .Columns.Contains(..) don't accept ignorecase like .Select()
         {
            DataTable dt = ds.Tables[tableName];
            DataTable dtamples = CreateBankTable();
            foreach(DataColumn colx in dtamples.Columns)
            {
               if(!dt.Columns.Contains(colx.ColumnName))
               {
                  return TzCommandError.INVALID_INPUT_FIELD_NAME;
               }

               if(dt.Columns[colx.ColumnName].DataType != colx.DataType)
               {
                  return TzCommandError.INVALID_INPUT_FIELD_TYPE;
               }
            }
         }
         else
         {
            return TzCommandError.INVALID_INPUT_TABLENAME;
         }
         return TzCommandError.OK;

      }


      /// <summary>
      /// On any error dtBanks stays null. On OK it is the DataSet's own table instance, not a copy
      /// and not m_banks.
      /// </summary>
      public static TzCommandError GetBankTable(DataSet ds, out DataTable dtBanks)
      {
         dtBanks = null;
         TzCommandError err = CheckTable(ds);
         if(err != TzCommandError.OK)
            return err;
         dtBanks = ds.Tables[tableName];
         return TzCommandError.OK;
      }
      #endregion
   }
   #endregion
   #region TzExcelBankSyncTable
   /// <summary>
   /// Adds Excel reading on top of the base: a subclass supplies the sheet name and header names,
   /// while column positions have defaults that can be overridden.
   /// </summary>
   public abstract class TzExcelBankSyncTable : TzBankSynchronizationTable
   {
      /// <summary>
      /// Used in the query as [name$], the Jet form for addressing a worksheet.
      /// </summary>
      protected abstract string BankSheetName { get; }

      protected abstract string CodeColumnName { get; }
      protected abstract string CodeNewColumnName { get; }
      protected abstract string BranchIDColumnName { get; }
      protected abstract string NameColumnName { get; }
      protected abstract string AddressColumnName { get; }
      protected abstract string PostAddressColumnName { get; }
      protected abstract string CityColumnName { get; }
      protected abstract string BankPCColumnName { get; }
      protected abstract string SWIFTColumnName { get; }
      protected abstract string ZipCodeColumnName { get; }
      protected abstract string CountryCodeColumnName { get; }

      /// <summary>
      /// Zero-based column positions in the raw DataRow, used only when WithHeader is false.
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
      /// <summary>
      /// The three language subclasses below do not override this, so they read by position and
      /// their header names go unused.
      /// </summary>
      protected virtual bool WithHeader { get { return false; } }

      protected override TzBankRecord GetBankRecord(int index, DataRow dr)
      {
         // With HDR=No the sheet's header line arrives as row 0, so it yields no record.
         if(!WithHeader && index == 0)
            return null;// the first row is header with a lot of not usefull columns without header 
         // Name mapping needs HDR=Yes so that the driver turns the first line into column names.
         if(WithHeader)
            return new TzBankRecord(dr[CodeColumnName].ToString(),
                                    dr[CodeNewColumnName].ToString(),
                                    dr[BranchIDColumnName].ToString(),
                                    dr[NameColumnName].ToString(),
                                    dr[AddressColumnName].ToString(),
                                    dr[PostAddressColumnName].ToString(),
                                    dr[CityColumnName].ToString(),
                                    dr[BankPCColumnName].ToString(),
                                    dr[SWIFTColumnName].ToString(),
                                    dr[ZipCodeColumnName].ToString(),
                                    dr[CountryCodeColumnName].ToString());
         else
            return new TzBankRecord(dr[CodeColumnIndex].ToString(),
                            dr[CodeNewColumnIndex].ToString(),
                            dr[BranchIDColumnIndex].ToString(),
                            dr[NameColumnIndex].ToString(),
                            dr[AddressColumnIndex].ToString(),
                            dr[PostAddressColumnIndex].ToString(),
                            dr[CityColumnIndex].ToString(),
                            dr[BankPCColumnIndex].ToString(),
                            dr[SWIFTColumnIndex].ToString(),
                            dr[ZipCodeColumnIndex].ToString(),
                            dr[CountryCodeColumnIndex].ToString()
                            );
      }
      protected override DataTable LoadBankTable(string path)
      {
         OleDbConnectionStringBuilder ocs = new OleDbConnectionStringBuilder { DataSource = path, Provider = "Microsoft.Jet.OLEDB.4.0" };
         // HDR follows WithHeader. IMEX=1 asks the driver to return mixed-type columns as text,
         // and MaxScanRows sets how many rows it samples to guess column types.
         ocs["Extended Properties"] = "Excel 8.0;HDR=" + (WithHeader ? "Yes" : "No") + ";MaxScanRows=" + (WithHeader ? "0" : "1") + ";IMEX=1";
         OleDbConnection oleDbConnection = new OleDbConnection(ocs.ConnectionString);
         oleDbConnection.Open();

         // Reads the whole worksheet into a new table; the connection is closed and disposed after
         // the adapter has filled it.
         OleDbDataAdapter adapter = new OleDbDataAdapter("SELECT " + GetColumnsSelectString() + " FROM [" + BankSheetName + "$]", oleDbConnection);
         DataTable dt = new DataTable();
         adapter.Fill(dt);
         oleDbConnection.Close();
         oleDbConnection.Dispose();
         return dt;

      }
      /// <summary>
      /// Selects every column, so the position-based mapping depends on the sheet's own column
      /// order.
      /// </summary>
      private string GetColumnsSelectString()
      {
         return "*";
      }
   }
   #endregion

   #region TzEnExcelBankSyncTable
   public class TzEnExcelBankSyncTable : TzExcelBankSyncTable
   {
      #region TzExcelBankSyncTable implementation
      /// <summary>
      /// Sheet and header names below must match the workbook text exactly, apart from the trailing
      /// spaces FillBankTable trims.
      /// </summary>
      protected override string BankSheetName { get { return "BC Bank Master Data"; } }

      protected override string CodeColumnName
      {
         get { return "BC No"; }
      }

      protected override string CodeNewColumnName
      {
         get { return "New BC No"; }
      }

      protected override string BranchIDColumnName
      {
         get { return "Branch ID"; }
      }

      protected override string NameColumnName
      {
         get { return "Bank/Institution"; }
      }

      protected override string AddressColumnName
      {
         get { return "Address"; }
      }

      protected override string PostAddressColumnName
      {
         get { return "Postal Address"; }
      }

      protected override string CityColumnName
      {
         get { return "Place"; }
      }

      protected override string BankPCColumnName
      {
         get { return "Sight deposit account"; }
      }

      protected override string SWIFTColumnName
      {
         get { return "SWIFT"; }
      }

      protected override string ZipCodeColumnName
      {
         get { return "Zip Code"; }
      }

      protected override string CountryCodeColumnName
      {
         get { return "Country Code"; }
      }

      #endregion
   }
   #endregion

   #region TzFrExcelBankSyncTable

   public class TzFrExcelBankSyncTable : TzExcelBankSyncTable
   {
      /// <summary>
      /// French sheet and header names for the same eleven fields.
      /// </summary>
      protected override string BankSheetName { get { return "Fichier des banques CB"; } }

      protected override string CodeColumnName
      {
         get { return "No CB"; }
      }

      protected override string CodeNewColumnName
      {
         get { return "Nouv# No CB"; }
      }

      protected override string BranchIDColumnName
      {
         get { return "Succ#ID"; }
      }

      protected override string NameColumnName
      {
         get { return "Banque/établissement"; }
      }

      protected override string AddressColumnName
      {
         get { return "Domicile/quartier"; }
      }

      protected override string PostAddressColumnName
      {
         get { return "Adresse postale"; }
      }

      protected override string CityColumnName
      {
         get { return "Lieu"; }
      }

      protected override string BankPCColumnName
      {
         get { return "Compte postal"; }
      }

      protected override string SWIFTColumnName
      {
         get { return "SWIFT"; }
      }

      protected override string ZipCodeColumnName
      {
         get { return "NPA"; }
      }

      protected override string CountryCodeColumnName
      {
         get { return "Code de pays"; }
      }
   }
   #endregion
   #region TzDeExcelBankSyncTable

   public class TzDeExcelBankSyncTable : TzExcelBankSyncTable
   {
      /// <summary>
      /// German sheet and header names for the same eleven fields.
      /// </summary>
      protected override string BankSheetName { get { return "BC-Bankenstamm"; } }

      protected override string CodeColumnName
      {
         get { return "BCNr"; }
      }

      protected override string CodeNewColumnName
      {
         get { return "BCNr neu"; }
      }

      protected override string BranchIDColumnName
      {
         get { return "Filial-ID"; }
      }

      protected override string NameColumnName
      {
         get { return "Bank/Institut"; }
      }

      protected override string AddressColumnName
      {
         get { return "Domizil"; }
      }

      protected override string PostAddressColumnName
      {
         get { return "Postadresse"; }
      }

      protected override string CityColumnName
      {
         get { return "Ort"; }
      }

      protected override string BankPCColumnName
      {
         get { return "Postkonto"; }
      }

      protected override string SWIFTColumnName
      {
         get { return "SWIFT"; }
      }

      protected override string ZipCodeColumnName
      {
         get { return "PLZ"; }
      }

      protected override string CountryCodeColumnName
      {
         get { return "Landcode"; }
      }
   }
   #endregion

   #region TzASCIIBankSyncTable
   /// <summary>
   /// Reads a fixed-width text file in which every line is one bank, with no header line to skip.
   /// </summary>
   public class TzASCIIBankSyncTable : TzBankSynchronizationTable
   {
      /// <summary>
      /// Reads by the target schema's own column names, because LoadBankTable builds its raw table
      /// as a clone of Bank.
      /// </summary>
      protected override TzBankRecord GetBankRecord(int index, DataRow dr)
      {
         return new TzBankRecord(dr["code"].ToString(),//code,
                                 dr["codeNew"].ToString(),//codeNew,
                                 dr["branchID"].ToString(),//branchID,
                                 dr["name"].ToString(),//name,
                                 dr["address"].ToString(),//address,
                                 dr["postAddress"].ToString(),//postAddress,
                                 dr["city"].ToString(),//city
                                 dr["bankPC"].ToString(), // bankPC
                                 dr["swift"].ToString(), // swift
                                 dr["zipCode"].ToString(),//zipCode,
                                 dr["countryCode"].ToString());//countryCode
      }

      protected override DataTable LoadBankTable(string path)
      {
         // Encoding.Default is the system's ANSI code page on .NET Framework, so accented names
         // decode according to that code page.
         string[] lines = File.ReadAllLines(path, Encoding.Default);
         // Clone copies only the schema and column defaults, not the rows, so the raw table starts
         // empty.
         DataTable dt = Bank.Clone();
         foreach(string line in lines)
         {
            DataRow nRecord = dt.NewRow();
            // Each field is Substring(start, length) with a zero-based start; for example code
            // takes the five characters from position 2 to 6. A line shorter than 298 characters,
            // blank ones included, throws ArgumentOutOfRangeException and stops the load.
            nRecord["code"] = line.Substring(2, 5).Trim();
            nRecord["codeNew"] = line.Substring(11, 5).Trim();
            // Strips leading zeros here already; AddRecord parses the value again, which gives the
            // same result.
            nRecord["branchID"] = int.Parse(line.Substring(7, 4)).ToString().Trim();
            nRecord["name"] = line.Substring(54, 60).Trim();
            nRecord["address"] = line.Substring(114, 35).Trim();
            nRecord["postAddress"] = line.Substring(149, 35).Trim();
            nRecord["city"] = line.Substring(194, 35).Trim();
            nRecord["bankPC"] = line.Substring(272, 12).Trim();
            nRecord["swift"] = line.Substring(284, 14).Trim();
            // The zip code sits between the postal address and the city in the line, so fields are
            // not read in line order.
            nRecord["zipCode"] = line.Substring(184, 10).Trim();
            nRecord["countryCode"] = line.Substring(270, 2).Trim();
            dt.Rows.Add(nRecord);
         }
         return dt;
      }
   }
   #endregion
   /// <summary>
   /// a class to record a row in the the bank table
   /// </summary>
   public class TzBankRecord
   {
      /// <summary>
      /// Fields are readonly and set only by the constructor, so a record cannot change after it is
      /// built.
      /// </summary>
      public readonly string Code;
      public readonly string CodeNew;
      public readonly string BranchID;
      public readonly string Name;

      public readonly string Address;
      public readonly string PostAddress;
      public readonly string City;

      public readonly string BankPC; //bankPC
      public readonly string SWIFT;

      public readonly string ZipCode;
      public readonly string CountryCode;


      /// <summary>
      /// Trims every argument, so a null argument throws NullReferenceException. Values from a
      /// DataRow's ToString are never null, because DBNull converts to an empty string.
      /// </summary>
      public TzBankRecord(string code, string codeNew, string branchID, string name, string address, string postAddress,
         string city, string bankPC, string swift, string zipCode, string countryCode)
      {
         Code = code.Trim();
         CodeNew = codeNew.Trim();
         BranchID = branchID.Trim();
         Name = name.Trim();
         Address = address.Trim();
         PostAddress = postAddress.Trim();
         City = city.Trim();
         BankPC = bankPC.Trim();
         SWIFT = swift.Trim();
         ZipCode = zipCode.Trim();
         CountryCode = countryCode.Trim();
         // A country code that is blank after trimming becomes "CH", so " " is stored as "CH".
         if(CountryCode == string.Empty)
            CountryCode = "CH"; // default value
      }
   }
}

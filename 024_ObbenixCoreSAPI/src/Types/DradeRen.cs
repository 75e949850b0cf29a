/*
 * Holds one SQL Server database entry: its location and login, backup details and transient check
 * state, most of the state marked XmlIgnore. Entries are named by an ID of the form
 * Database(Instance), which FromID parses back. PathID swaps backslashes for @, and FromFilePath
 * reverses that swap. The password is held in memory as plain text but is persisted only as RSAP,
 * encrypted with Windows DPAPI at machine scope using Salt as entropy. Import and the copy
 * constructor clone an entry, and SetXMLOverrides chooses which fields ToXML writes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Text.RegularExpressions;
using System.Xml.Serialization;

namespace IxtaVik
{
	public class DradeRen : IXmlAttributeOverrides
	{
		/// <summary>
		/// These defaults are read from TzTypesSettings whenever an instance is constructed,
		/// including by XmlSerializer, so fields absent from the XML keep them.
		/// </summary>
		public string Instance = TzTypesSettings.SqlInstance;
		public string Database = TzTypesSettings.DBName;
		public string Login = TzTypesSettings.saUser;
		public bool SSPI = TzTypesSettings.useSSPI;
		[XmlIgnore]
		public string DatabaseSize = "";
		public string Message = string.Empty;
		public string BackupSize = "";
		public string BackupPath = string.Empty;
		public List<string> Backups = new List<string>();
		public bool IsSetInactiveUsers = true;
		/// <summary>
		/// Entropy for both Protect and Unprotect, so it must hold the same bytes at decryption as
		/// at encryption; set it before assigning Password.
		/// </summary>
		public byte[] Salt;
		public byte[] RSAP;
		public bool IsInactive;
		public TzCommandError Error;
		public bool IsLocal;
		public TzRestoreDBAction RestoreAction;
		[XmlIgnore]
		public int CountUsers;
		[XmlIgnore]
		public int CountClients;
		[XmlIgnore]
		public object Tag;
		[XmlIgnore]
		public bool isNew;
		[XmlIgnore]
		public bool UseScript = true;
		[XmlIgnore]
		public bool IsDefaultPath = true;
		[XmlIgnore]
		public bool WithData;
		[XmlIgnore]
		public bool IsRemoveNeeded;
		[XmlIgnore]
		public bool IncludeTemplateClients;
		[XmlIgnore]
		public ObbenixSQLServer Server;
		[XmlIgnore]
		public bool? isUpdateNeeded;
		// in Prüfung (CheckDatabase mit Cache)
		[XmlIgnore]
		public bool isDBLocked;
		public bool Checked;

		[XmlIgnore]
		public string DataPath = string.Empty;
		[XmlIgnore]
		public string LogPath = string.Empty;
		[XmlIgnore]
		public bool Selectable = true;
		[XmlIgnore]
		public TzVersion dbVersion;
		[XmlIgnore]
		public TzVersion reportVersion;
		internal static Boolean IsDefExists;

		private string _password;

		/// <summary>Klartext-Passwort des SQL-Logins; gespeichert wird es verschlüsselt in RSAP.</summary>
		[XmlIgnore]
		public string Password
		{
			get
			{
				// Decrypts lazily on the first read and caches the result; with no RSAP the getter
				// returns an empty string, never null.
				if (_password == null && RSAP != null)
					_password = System.Text.Encoding.UTF8.GetString(System.Security.Cryptography.ProtectedData.Unprotect(RSAP, Salt, System.Security.Cryptography.DataProtectionScope.LocalMachine));
				return _password ?? string.Empty;
			}
			set
			{
				_password = value;
				// A null or empty value clears RSAP, so nothing is persisted for it.
				RSAP = string.IsNullOrEmpty(value) ? null : System.Security.Cryptography.ProtectedData.Protect(System.Text.Encoding.UTF8.GetBytes(value), Salt, System.Security.Cryptography.DataProtectionScope.LocalMachine);
			}
		}

		[XmlIgnore]
		public bool IsNew
		{
			// An entry without a database name counts as new even when isNew is false.
			get { return isNew || string.IsNullOrEmpty(Database); }
		}

		/// <summary>
		/// Get string identifier of database
		/// Don't assign this value to Database or Instance
		/// Example: "Database(Instance)"
		/// </summary>
		[XmlIgnore]
		public string ID
		{
			get
			{
				return ToString(false);
			}
		}

		/// <summary>
		/// Get string identifier of database Для формирования пути
		/// Example: "Database(Server@Instance)"
		/// </summary>
		[XmlIgnore]
		public string PathID
		{
			get
			{
				return ToString(false, true);
			}
		}

		[XmlIgnore]
		public bool IsInvalid
		{
			get { return string.IsNullOrEmpty(Instance) || string.IsNullOrEmpty(Database); }
		}

		[XmlIgnore]
		public bool IsCheckNeeded
		{
			get
			{
				// isUpdateNeeded has three states: null means no check result yet, and true or
				// false is the last result.
				return isUpdateNeeded == null;
			}
			set
			{
				// Setting true discards any earlier result; setting false keeps a known result and
				// turns null into false.
				isUpdateNeeded = value ? null : (isUpdateNeeded ?? false);
			}
		}

		[XmlIgnore]
		public bool IsUpdateNeeded
		{
			get
			{
				return isUpdateNeeded == true;
			}
		}

		/// <summary>
		///  Создает экземпляр дефолтной БД {TzTypesSettings.DBName}({TzTypesSettings.SqlInstance}) по установке
		/// </summary>
		public DradeRen()
		{
		}

		/// <summary>
		/// With isReset, the copy's status, backup and count fields are cleared and it is marked
		/// new, while name, credentials, paths and Backups are kept. isReset also forces Server to
		/// null.
		/// </summary>
		public DradeRen(DradeRen db, bool isReset = false, bool isCleanServer = false)
		{
			Import(db);
			if (isReset)
			{
				isCleanServer = true;
				IsInactive = false;
				Error = TzCommandError.OK;
				Message = string.Empty;
				isNew = true;
				isUpdateNeeded = null;
				Checked = false;
				BackupPath = string.Empty;
				BackupSize = string.Empty;
				Tag = null;
				IsRemoveNeeded = false;
				CountClients = 0;
				CountUsers = 0;
			}
			if (isCleanServer)
				Server = null;
		}

		public static DradeRen FromID(string dbID, bool allowNull = false)
		{
			DradeRen result = new DradeRen();
			if (string.IsNullOrEmpty(dbID))
				return result;
			// The greedy database group makes the last parenthesised part the instance, so A(B)(C)
			// gives database A(B) and instance C. An empty dbID yields the TzTypesSettings
			// defaults.
			Match match = Regex.Match(dbID, @"(?<database>.*)\((?<instance>[^)]*)\)");
			if (match.Success)
			{
				result.Database = match.Groups["database"].Value;
				result.Instance = match.Groups["instance"].Value;
			}
			else
			{
				// An unparseable ID returns null only with allowNull; otherwise it returns an
				// entry with empty Database and Instance, which IsInvalid reports.
				if (allowNull)
					return null;
				result.Database = "";
				result.Instance = "";
			}
			return result;
		}

		public static DradeRen FromFilePath(string filePath)
		{
			// Undoes PathID's @ substitution, then keeps the text up to the last closing
			// parenthesis, so Acc(SRV@SQL)_1.bak becomes Acc(SRV\SQL).
			string dbID = Path.GetFileNameWithoutExtension(filePath).Replace("@", @"\");
			Match match = Regex.Match(dbID, @"(?<dbID>.*\([^)]*\))");
			if (match.Success)
			{
				dbID = match.Groups["dbID"].Value;
			}
			DradeRen result = DradeRen.FromID(dbID);
			if (String.IsNullOrEmpty(result.Database))
				result.Database = dbID;
			return result;
		}

		public bool EqualID(DradeRen db)
		{
			return EqualID(db.ID);
		}

		public bool EqualID(string dbID)
		{
			return TzIxtaVikHelper.EqualNoCase(this.ID, dbID);
		}

		/// <summary>
		/// Übernimmt alle Werte von db (Kopie für DBSettings[dbID] und den Kopierkonstruktor); die Listen werden kopiert
		/// </summary>
		public void Import(DradeRen db)
		{
			if (db == null)
				return;
			Instance = db.Instance;
			Database = db.Database;
			Login = db.Login;
			SSPI = db.SSPI;
			_password = db._password;
			DatabaseSize = db.DatabaseSize;
			Message = db.Message;
			BackupSize = db.BackupSize;
			BackupPath = db.BackupPath;
			// Backups gets its own list, so later edits to one entry's list leave the other's
			// unchanged; Salt, RSAP, Server and Tag remain shared references.
			Backups = db.Backups == null ? new List<string>() : new List<string>(db.Backups);
			IsSetInactiveUsers = db.IsSetInactiveUsers;
			Salt = db.Salt;
			RSAP = db.RSAP;
			IsInactive = db.IsInactive;
			Error = db.Error;
			IsLocal = db.IsLocal;
			RestoreAction = db.RestoreAction;
			CountUsers = db.CountUsers;
			CountClients = db.CountClients;
			Tag = db.Tag;
			isNew = db.isNew;
			UseScript = db.UseScript;
			IsDefaultPath = db.IsDefaultPath;
			WithData = db.WithData;
			IsRemoveNeeded = db.IsRemoveNeeded;
			IncludeTemplateClients = db.IncludeTemplateClients;
			Server = db.Server;
			isUpdateNeeded = db.isUpdateNeeded;
			Checked = db.Checked;
			DataPath = db.DataPath;
			LogPath = db.LogPath;
			Selectable = db.Selectable;
			dbVersion = db.dbVersion;
			reportVersion = db.reportVersion;
		}

		public void GetCredentialsFrom(ObbenixSQLServer server)
		{
			if (server == null)
				return;
			this.Login = server.Login;
			this.SSPI = server.SSPI;
		}

		#region Helper functions

		public override string ToString()
		{
			return ToString(true);
		}

		public void SetXMLOverrides(XmlAttributeOverrides overrides, params TzSettingsKey[] keys)
		{
			XmlAttributes attr = new XmlAttributes { XmlIgnore = true };
			HashSet<TzSettingsKey> ignoreSettings = new HashSet<TzSettingsKey>(keys);
			// withPass works the opposite way to the other keys: passing it excludes Salt and
			// RSAP, while every other group is excluded unless its key is passed. With no keys,
			// the password blobs are written but backup info, paths, Backups, Checked,
			// RestoreAction and IsSetInactiveUsers are not.
			if (ignoreSettings.Contains(TzSettingsKey.withPass))
			{
				TzIxtaVikHelper.Add<DradeRen>(overrides, m => m.Salt, attr);
				TzIxtaVikHelper.Add<DradeRen>(overrides, m => m.RSAP, attr);
			}
			if (!ignoreSettings.Contains(TzSettingsKey.withBackupInfo))
			{
				TzIxtaVikHelper.Add<DradeRen>(overrides, m => m.Error, attr);
				TzIxtaVikHelper.Add<DradeRen>(overrides, m => m.Message, attr);
				TzIxtaVikHelper.Add<DradeRen>(overrides, m => m.BackupSize, attr);
				TzIxtaVikHelper.Add<DradeRen>(overrides, m => m.IsLocal, attr);
			}
			if (!ignoreSettings.Contains(TzSettingsKey.withBackupPath))
			{
				TzIxtaVikHelper.Add<DradeRen>(overrides, m => m.BackupPath, attr);
			}
			if (!ignoreSettings.Contains(TzSettingsKey.withBackups))
			{
				TzIxtaVikHelper.Add<DradeRen>(overrides, m => m.Backups, attr);
			}
			if (!ignoreSettings.Contains(TzSettingsKey.withChecked))
			{
				TzIxtaVikHelper.Add<DradeRen>(overrides, m => m.Checked, attr);
			}
			if (!ignoreSettings.Contains(TzSettingsKey.withRestoreAction))
			{
				TzIxtaVikHelper.Add<DradeRen>(overrides, m => m.RestoreAction, attr);
			}
			if (!ignoreSettings.Contains(TzSettingsKey.withIsSetInactiveUsers))
			{
				TzIxtaVikHelper.Add<DradeRen>(overrides, m => m.IsSetInactiveUsers, attr);
			}
		}

		public static string ToXML(DradeRen db, params TzSettingsKey[] keys)
		{
			XmlAttributeOverrides overrides = new XmlAttributeOverrides();
			db.SetXMLOverrides(overrides, keys);
			XmlSerializer serializer = TzSettings.GetSerializer(typeof(DradeRen), overrides);
			using (StringWriter writer = new Utf8StringWriter())
			{
				serializer.Serialize(writer, db);
				return writer.ToString();
			}
		}

		public static DradeRen FromXML(string xml)
		{
			// No overrides are applied here, so any non-ignored element present in the XML is read
			// regardless of which keys wrote it.
			XmlSerializer serializer = new XmlSerializer(typeof(DradeRen));
			using (StringReader reader = new StringReader(xml))
			{
				return (DradeRen)serializer.Deserialize(reader);
			}
		}

		public DradeRen Next(List<DradeRen> dbList)
		{
			// The first run of digits in the name seeds the counter: Acc2 tries Acc3, Acc4 and so
			// on, and Acc with no digits tries Acc1, then Acc2.
			Match match = Regex.Match(this.Database, @"(?<num>[\d]+)");
			int number = 0;
			string newDBName = null;
			String numberValue = null; ;
			if (match != null && !String.IsNullOrEmpty(match.Value))
			{
				Int32.TryParse(match.Value, out number);
				numberValue = match.Value;
			}
			do
			{
				if (numberValue == null)
				{
					newDBName = this.Database + (++number).ToString();
				}
				else
				{
					// Replace swaps every occurrence of that digit text, so A1B1 becomes A2B2.
					newDBName = this.Database.Replace(numberValue, (++number).ToString());
				}
			} while (dbList.Any(x => x.Database == newDBName));
			// The copy is built with isReset, so it is marked new and has no Server.
			var db = new DradeRen(this, true);
			db.Database = newDBName;
			return db;
		}

		/// <summary>
		/// Get string identifier of database
		/// </summary>
		/// <param name="toGui">Если TRUE, то возвращает ID для GUI. По умолчанию - TRUE</param>
		/// <param name="toPath">Если TRUE, то все обратные слеши заменены на @</param>
		/// <returns>идентификатор базы</returns>
		string ToString(Boolean toGui = true, bool toPath = false)
		{
			string host = String.IsNullOrEmpty(Instance) ? Environment.MachineName : Instance;
			// Only the GUI form puts a localized placeholder in place of an empty Database and a
			// space before the parenthesis.
			string database = toGui && String.IsNullOrEmpty(Database) ? TzLocalization.CreateText(520157, "<New Database>") : Database;
			string result = String.Format("{0}{1}({2})", database, toGui ? " " : "", host);
			if (toPath)
				result = result.Replace('\\', '@');
			return result;
		}

		#endregion Helper functions
	}
}

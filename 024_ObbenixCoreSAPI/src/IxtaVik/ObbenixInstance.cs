/*
 * Holds the settings of one server instance and turns them into XML and back with XmlSerializer;
 * members marked XmlIgnore and the private password stay in memory only. With isInstance true, the
 * public constructor fills defaults from TzTypesSettings and adds a database entry to DBSettings.
 * The copy constructor runs that same path before taking values over from the source. LoadFromXML
 * passes each loaded instance through CheckDBSettings, which fills unset addresses and ports and
 * drops duplicate database IDs. GeneratePassHash must run before GeneratePassKey for the key to
 * use the current login, salt and hash.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq.Expressions;
using System.Text;
using System.Xml.Serialization;

namespace IxtaVik
{
	public class ObbenixInstance : IXmlAttributeOverrides
	{
		[XmlIgnore]
		public bool AutoCreateDB;
		[XmlIgnore]
		public bool DropIfExist;
		[XmlIgnore]
		public string Version { get; set; } = string.Empty;

		/// <summary>
		/// Путь, по которому был установлен сервер
		/// </summary>
		[XmlIgnore]
		public string SetupPath { get; set; } = string.Empty;

		/// <summary>
		/// Never written to XML, since XmlSerializer writes public members only; while null,
		/// SysPassword falls back to TzTypesSettings.SysPassword.
		/// </summary>
		private string _password;
		[XmlIgnore]
		public bool IsRunning;
		public string AliasName;
		public bool AllowRemoteConnections;
		public string ArchivePath;
		public Boolean? AutoShrinkDB;
		/// <summary>
		/// Разрешить автозапуск для этого экземпляра
		/// </summary>
		public Boolean AutoStart;
		public bool AutoBackupDB = true;
		/// <summary>
		/// BizBus custom properties
		/// </summary>
		public BizBusSettings BizBusSettings = new BizBusSettings();
		public string BackupDBPath;
		public int BufferSize;
		public int BufferFileSize;
		public string CertThumbprint = string.Empty;
		public Boolean CheckCertRevocation;
		public bool AllowCertificateLogin;
		public string CertificateLoginField = string.Empty;
		public string CertificateLoginRegex = string.Empty;
		public TzDBSettings DBSettings = new TzDBSettings();
		public String ExternalRestUrl = String.Empty;
		public Boolean HostRestApi;
		public Boolean HostWebApp;
		[XmlIgnore]
		public bool IsInstance = true;
		public int LockCmdWaitDelay;
		public int LogLevel;
		public Boolean LogQuery;
		public string Name;
		public Boolean OnlySSL;
		public bool OverwriteReportStrings;
		public Boolean Portable;
		public Boolean QueryMergeHeader;
		public Boolean QuerySendAll;
		public UInt16 RestApiPort;
		public string RestAddress;
		public String RestCertThumbprint = String.Empty;
		/// <summary>
		/// Random salt from GeneratePassHash, used for SysPassHash and, when GeneratePassKey falls
		/// back to the instance values, for the passkey too.
		/// </summary>
		public byte[] Salt;
		public String ServerIp;
		public UInt16 ServerPort;

		public string SysLogin;
		public string SysPassHash;
		public string SysCertThumbprint = String.Empty;
		public byte[] SysRSAP;
		public Boolean UseBackupDocuments;
		public Boolean UseReindexTransaction = true;
		public Boolean UseReportSynchronization = true;
		public Boolean UseReportSynchronizationAfterDBRestore = true;
		public Boolean? SendSystemInfo;
		public bool AllowMelroVikServices = true;
		public string ApiGatewayUrl = "https://services.example/clientgw/";
		public string IdentityUrl = "https://services.example/identity/";

		#region Nested Structures

		public bool IsLocal
		{
			get { return ServerIP.ToLower() == "localhost" || ServerIP == "127.0.0.1"; }
		}

		public bool IsNetwork
		{
			get { return !IsLocal; }
		}

		public string serverAddressName => TzTypesSettings.GetServerAddress(this);

		public string serverAddress => TzTypesSettings.GetFullServerAddress(ServerIP, ServerPort);

		public Boolean IsDefault
		{
			get { return String.IsNullOrEmpty(Name); }
		}

		[XmlIgnore]
		public string ServerIP
		{
			get
			{
				// A stored "*" stands for this machine: the setter turns the current machine name
				// into "*" and this getter expands it again, so on machine SRV1 setting "SRV1"
				// stores "*" and reading returns "SRV1".
				if (ServerIp == "*")
				{
					return Environment.MachineName;
				}
				else {
					return ServerIp;
				}
			}
			set
			{
				if (TzIxtaVikHelper.EqualNoCase(value, Environment.MachineName))
				{
					ServerIp = "*";
				}
				else
				{
					ServerIp = value;
				}
			}
		}

		/// <summary>
		/// Passwort des Systemlogins (SysLogin); ohne eigenes das Standardpasswort aus TzTypesSettings.
		/// Wie DradeRen.Password nur im Speicher.
		/// </summary>
		[XmlIgnore]
		public string SysPassword
		{
			get { return _password ?? TzTypesSettings.SysPassword; }
			set { _password = value; }
		}

		[XmlIgnore]
		public bool UseHttps
		{
			get
			{
				return !string.IsNullOrEmpty(RestCertThumbprint);
			}
		}

		#endregion Nested Structures

		protected ObbenixInstance()
		{
		}

		/// <summary>
		/// The chained constructor runs first, so for an instance it also sets defaults and adds a
		/// new database entry before the two helper calls take values over from the source.
		/// </summary>
		public ObbenixInstance(ObbenixInstance instance)
			:
			this(instance.Name, instance.IsInstance)
		{
			TzIxtaVikHelper.CopyFieldsTo(instance, this);
			TzIxtaVikHelper.CopyPropertiesTo(instance, this);
		}

		/// <summary>
		/// Kopie der Instanzeinstellungen
		/// </summary>
		public ObbenixInstance Clone()
		{
			return new ObbenixInstance(this);
		}

		/// <summary>
		/// When isInstance is false only Name and IsInstance are set, and DBSettings keeps its
		/// initializer value.
		/// </summary>
		public ObbenixInstance(string name, bool isInstance, DradeRen db = null)
		{
			Name = name;
			IsInstance = isInstance;

			if (isInstance)
			{
				AliasName = string.Empty;
				Portable = false;
				ServerIP = TzTypesSettings.ServerIP;
				ServerPort = TzTypesSettings.ServerPort;
				SysLogin = TzTypesSettings.SysLogin;
				CertThumbprint = string.Empty;
				SysCertThumbprint = string.Empty;
				RestCertThumbprint = string.Empty;
				RestApiPort = TzTypesSettings.RestApiPort;
				RestAddress = TzTypesSettings.RestAddress;
				HostRestApi = false;
				HostWebApp = false;
				BackupDBPath = Path.Combine(TzTypesSettings.ServerBackupDatabaseDirectory(name), "Obbenix.backup");
				ArchivePath = TzTypesSettings.ArchivePath;
				OnlySSL = false;
				CheckCertRevocation = false;
				AllowRemoteConnections = false;
				AutoStart = true;
				LogQuery = TzTypesSettings.LogQuery;
				LogLevel = TzTypesSettings.LogLevel;
				BufferSize = TzTypesSettings.BufferSize;
				BufferFileSize = TzTypesSettings.BufferFileSize;
				QuerySendAll = TzTypesSettings.QuerySendAll;
				QueryMergeHeader = TzTypesSettings.QueryMergeHeader;
				LockCmdWaitDelay = TzTypesSettings.LockCmdWaitDelay;
				// A null or empty name gives the default instance, shown under
				// DefaultInstanceString; any other name is also its alias.
				AliasName = string.IsNullOrEmpty(name) ? TzTypesSettings.DefaultInstanceString : name;
				OverwriteReportStrings = true;

				if (!DradeRen.IsDefExists)
				{
					TzSettings.LoadSettings<TzDBSettings>(false, null, true);
				}

				if (db == null)
				{
					db = new DradeRen();
				}
				DBSettings.AddDB(db, true);

				_password = null;
			}
		}

		#region Helper Functions

		public override string ToString()
		{
			if (IsInstance)
				return AliasName;
			else
				return TzTypesSettings.ManageInstancesString;
		}

		public bool NameIs(string instanceName)
		{
			// Ordinal, case-insensitive match against Name or AliasName: "main" matches Name
			// "MAIN", and an unnamed default instance is found by its alias.
			return (StringComparer.OrdinalIgnoreCase.Compare(Name, instanceName) == 0
				||
				StringComparer.OrdinalIgnoreCase.Compare(AliasName, instanceName) == 0);
		}

		/// <summary>
		/// Lazy iterator, so DBSettings.Databases is read only while the caller enumerates;
		/// onlyWorkable skips entries with IsInactive set, and asCopy yields a new DradeRen built
		/// from each entry instead of the entry itself.
		/// </summary>
		public IEnumerable<DradeRen> GetDatabases(bool onlyWorkable = true, bool asCopy = false)
		{
			foreach (DradeRen db in DBSettings.Databases)
			{
				if (!onlyWorkable || !db.IsInactive)
				{
					yield return (asCopy ? new DradeRen(db) : db);
				}
			}
		}

		public Boolean IsDBExists(string dbID)
		{
			return DBSettings.IsDBExists(dbID);
		}

		#endregion Helper Functions

		public bool CheckDBSettings()
		{
			if (String.IsNullOrEmpty(ServerIP) || ServerIP == "*")
				ServerIP = TzTypesSettings.ServerIP;
			// A zero port counts as unset and takes the shared default, as does an empty
			// RestAddress.
			if (ServerPort == 0)
				ServerPort = TzTypesSettings.ServerPort;
			if (String.IsNullOrEmpty(RestAddress))
				RestAddress = TzTypesSettings.RestAddress;
			if (RestApiPort == 0)
				RestApiPort = TzTypesSettings.RestApiPort;
			Boolean result = true;
			// Entries move from DBList into Databases only when Databases is empty, and DBList is
			// then cleared so the move is not repeated.
			if (DBSettings.Databases.Count == 0 && DBSettings.DBList.Count > 0)
			{
				foreach (var oldDB in DBSettings.DBList)
				{
					DBSettings.AddDB(oldDB, true);
				}
				DBSettings.DBList.Clear();
			}
			HashSet<String> dbIDs = new HashSet<String>();
			// The index advances only when an entry is kept, so after a removal the same index is
			// read again; with IDs A, B, A the third is passed to RemoveDB and the result is
			// false.
			for (Int32 i = 0; i < DBSettings.Databases.Count; )
			{
				DradeRen db = DBSettings.Databases[i];
				if (dbIDs.Contains(db.ID))
				{
					DBSettings.RemoveDB(db);

					TzTypesSettings.LogMessage("ObbenixInstance.CheckDBSettings", "Duplicated DB " + db.ID + " exists");
					result = false;
				}
				else
				{
					dbIDs.Add(db.ID);
					i++;
				}
			}
			return result;
		}

		public void SetXMLOverrides(XmlAttributeOverrides overrides, params TzSettingsKey[] keys)
		{
			DBSettings.SetXMLOverrides(overrides, keys);
		}

		public static String CheckName(String name, out String msg)
		{
			msg = null;
			name = name.Trim();
			if (String.IsNullOrEmpty(name))
			{
				msg = TzLocalization.CreateText(contextId: 302110,
					defUserVal: "Name of Instance is empty");
				return null;
			}
			List<Char> invalidSymbols = new List<Char>();
			foreach (Char currChar in name)
			{
				// Letters, digits, '_', '<' and '>' are allowed; each other character is listed
				// once, in order of first appearance, so "my db!!" reports " !".
				if (!Char.IsLetterOrDigit(currChar) && currChar != '_'
					&& currChar != '<' && currChar != '>'
					&& !invalidSymbols.Contains(currChar))
				{
					invalidSymbols.Add(currChar);
				}
			}
			if (invalidSymbols.Count > 0)
			{
				StringBuilder textInvalidSymbols = new StringBuilder();
				if (invalidSymbols.Count == 1 && invalidSymbols[0] == ' ')
				{
					textInvalidSymbols.Append(TzLocalization.CreateText(contextId: 302141,
						defUserVal: "<SPACE>"));
				}
				else
				{
					foreach (Char invalidSymbol in invalidSymbols)
					{
						textInvalidSymbols.Append(invalidSymbol);
					}
				}
				msg = TzLocalization.CreateText(contextId: 302111,
					defUserVal: "Name of Instance contains invalid symbols: {0}", args: textInvalidSymbols.ToString());
				return null;
			}
			// On success the trimmed name comes back in upper case, so "  main_1 " gives "MAIN_1";
			// on failure null comes back with msg set.
			return name.ToUpper();
		}

		public static string SaveToXML(ObbenixInstance instance)
		{
			XmlSerializer serializer = new XmlSerializer(typeof(ObbenixInstance));
			using (var writer = new StringWriter())
			{
				serializer.Serialize(writer, instance);
				return writer.ToString();
			}
		}

		public static ObbenixInstance LoadFromXML(string xml)
		{
			XmlSerializer serializer = new XmlSerializer(typeof(ObbenixInstance));
			using (StringReader reader = new StringReader(xml))
			{
				ObbenixInstance instance = (ObbenixInstance)serializer.Deserialize(reader);
				// The loaded values are normalized here, but a false result from removed
				// duplicates is not passed on.
				instance.CheckDBSettings();
				return instance;
			}
		}

		/// <summary>
		/// Neuer Hash des Systemlogins (nach einer Änderung von SysLogin): SHA256 aus Login (klein) und Passwort mit neuem Salt, wie die
		/// Hashes der Benutzer. Ohne Passwort das der Instanz (SysPassword). GeneratePassKey baut daraus den Passkey, den die
		/// Systemanmeldung mit Passkey prüft: ein vorher ausgegebener Passkey gilt danach nicht mehr.
		/// </summary>
		public void GeneratePassHash(string password)
		{
			Salt = TzUtils.generateSalt();
			// The hashed text is the lower-case login followed by the password: login "Admin" with
			// password "x" hashes "adminx" under the new salt; a null password uses SysPassword,
			// which may be the shared default.
			SysPassHash = TzUtils.getHashSHA256(SysLogin.ToLower() + (password ?? SysPassword), Salt);
		}

		public string GeneratePassKey(string installCode, string login = null, string pass = null, byte[] salt = null)
		{
			// With no login given, pass and salt arguments are replaced by the instance's
			// SysPassHash and Salt, even if the caller passed them.
			if (String.IsNullOrEmpty(login))
			{
				login = this.SysLogin;
				pass = this.SysPassHash;
				salt = this.Salt;
			}
			// The MD5 input is the lower-case login, then pass, then the upper-cased install code:
			// login "Sys", pass "h1" and code "ab" give "sysh1AB".
			return TzUtils.getHashMD5(login.ToLower() + pass + installCode.ToUpper(), salt);
		}
	}
}

using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Xml.Serialization;

namespace RenvaVex
{
	/// <summary>
	/// Einstellungen, die sich selbst als XML schreiben und lesen (siehe Settings)
	/// </summary>
	public interface ISettings : IXmlSerializable
	{
	}

	/// <summary>
	/// Art einer Automatisierungs-Aktion
	/// </summary>
	public enum ActionType
	{
		ReportAction = 0,
		SyncBanks = 1,
		SyncCurrency = 2,
		Reconciliation = 3,
		// Datensicherung der Datenbanken (DBBackupSettings)
		DatabaseBackup = 4,
		// Indizes der Datenbanken neu aufbauen (DBRebuildIndexesSettings)
		DatabaseRebuildIndexes = 5,
		// Sicherung der Servereinstellungen in eine Datei (BackupDBSettingsSettings)
		BackupDBSettings = 6,
		// Suche nach Programm-Updates (CheckForUpdatesSettings)
		CheckForUpdates = 7,
		// Abgleich der Buchungen und Rechnungen mit dem DMS (DmsTransactionSynchronizationSettings)
		DmsTransactionSynchronization = 8,
		// Kontenabgleich aus Kontoauszügen (AccountSynchronizationSettings)
		AccountSynchronization = 9,

		// Name der Aufgaben-Liste (026 AutomationControl): Kurse für die Mandanten (SyncCurrencySettings)
		SyncRatesForCurrentClient = SyncCurrency
	}

	/// <summary>
	/// Einstellungen einer Automatisierungs-Aktion
	/// </summary>
	public interface IActionSettings : ISettings
	{
		bool ClientDependent { get; }
		bool MultiClientDependent { get; }
		string Details { get; }
		ActionType ActionType { get; }
		bool InitSQL { get; }
	}

	/// <summary>
	/// Reflexions-Hilfen für das Schreiben und Lesen der Einstellungen
	/// </summary>
	public static class ReflectionHelper
	{
		#region Typen

		public static Type GetTypeFrom(string typeName)
		{
			return GetTypeFrom(typeName, null);
		}

		/// <summary>
		/// Typ aus dem gespeicherten Namen; ohne Namen gilt der Standardtyp
		/// </summary>
		public static Type GetTypeFrom(string typeName, Type defaultType)
		{
			if (string.IsNullOrEmpty(typeName))
				return defaultType;

			var type = Type.GetType(typeName, false);
			if (type != null)
				return type;

			// Nur der volle Name ohne Assembly
			var fullName = typeName.Split(',')[0].Trim();
			foreach (var assembly in AppDomain.CurrentDomain.GetAssemblies())
			{
				type = assembly.GetType(fullName, false);
				if (type != null)
					return type;
			}
			return defaultType;
		}

		/// <summary>
		/// Alle les- und schreibbaren öffentlichen Eigenschaften, die nicht mit XmlIgnore markiert sind
		/// </summary>
		public static void GetTypePropertyDic(Type type, out Dictionary<string, PropertyInfo> propertyInfos)
		{
			propertyInfos = new Dictionary<string, PropertyInfo>();
			foreach (var info in type.GetProperties(BindingFlags.Public | BindingFlags.Instance))
			{
				if (!info.CanRead || !info.CanWrite || info.GetIndexParameters().Length > 0)
					continue;
				if (info.GetCustomAttributes(typeof(XmlIgnoreAttribute), true).Any())
					continue;
				if (!propertyInfos.ContainsKey(info.Name))
					propertyInfos.Add(info.Name, info);
			}
		}

		#endregion
		#region Werte

		public static string ValueToString(object value)
		{
			if (value == null)
				return string.Empty;
			if (value is DateTime)
				return ((DateTime)value).ToString("o", CultureInfo.InvariantCulture);
			if (value is IFormattable)
				return ((IFormattable)value).ToString(null, CultureInfo.InvariantCulture);
			return value.ToString();
		}

		public static object StringToValue(string value, Type type)
		{
			var underlying = Nullable.GetUnderlyingType(type);
			if (underlying != null)
			{
				if (string.IsNullOrEmpty(value))
					return null;
				type = underlying;
			}
			if (type == typeof(string))
				return value ?? string.Empty;
			if (string.IsNullOrEmpty(value))
				return type.IsValueType ? Activator.CreateInstance(type) : null;
			if (type.IsEnum)
				return Enum.Parse(type, value);
			if (type == typeof(Guid))
				return new Guid(value);
			if (type == typeof(DateTime))
				return DateTime.Parse(value, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind);
			if (type == typeof(TimeSpan))
				return TimeSpan.Parse(value, CultureInfo.InvariantCulture);
			return Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
		}

		#endregion
	}
}

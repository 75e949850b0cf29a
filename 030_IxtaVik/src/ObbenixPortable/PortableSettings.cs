using System;
using System.Diagnostics;
using System.IO;
using System.Xml.Serialization;

namespace IxtaVik
{
	/// <summary>
	/// Ergebnis der Einrichtung einer portablen Instanz (RegisterPortable)
	/// </summary>
	public enum ObbenixErrors
	{
		OK = 0,
		EXCEPTION,
		PORTABLE_DISALLOW,
		PROCESS_KILLED,
		DIRECTORY_NOT_EXIST,
		FILE_NOT_EXIST,
		WRONG_SETUP_FILE
	}

	/// <summary>
	/// Ob portable Instanzen eingerichtet werden dürfen: Datei PortableConfiguration.xml im gemeinsamen
	/// Datenverzeichnis; ohne sie ist es nicht erlaubt.
	/// </summary>
	public class PortableConfiguration
	{
		public bool Allow;

		public static PortableConfiguration GetConfig()
		{
			string path = Path.Combine(TzTypesSettings.GetCommonAppDirectory(), "PortableConfiguration.xml");
			if (!File.Exists(path))
				return new PortableConfiguration();
			using (FileStream stream = File.OpenRead(path))
				return (PortableConfiguration)new XmlSerializer(typeof(PortableConfiguration)).Deserialize(stream);
		}
	}

	/// <summary>
	/// Einstellungen einer portablen Installation (Datei ".Obbenix" im Programmverzeichnis)
	/// </summary>
	public class ObbenixSettings
	{
		public string Instance;
		public string AppPath;
		public string AppDataPath;
		public string CommonPath;
		public string ProductVersion;
		public ushort ServerPort;
		public ushort RestApiPort;
		public string SetupKind;

		public void Save(string filePath)
		{
			using (FileStream stream = File.Create(filePath))
				new XmlSerializer(typeof(ObbenixSettings)).Serialize(stream, this);
		}
	}

	public static class TzSetupUtils
	{
		/// <summary>
		/// Prüft, ob die Datei ein Obbenix-Setup ist, und liefert ihre Versionsangaben.
		/// </summary>
		public static ObbenixErrors CheckSetupFile(string setupPath, out FileVersionInfo fvInfo)
		{
			fvInfo = null;
			if (string.IsNullOrEmpty(setupPath) || !File.Exists(setupPath))
				return ObbenixErrors.FILE_NOT_EXIST;
			fvInfo = FileVersionInfo.GetVersionInfo(setupPath);
			if (fvInfo.ProductName == null || fvInfo.ProductName.IndexOf("Obbenix", StringComparison.OrdinalIgnoreCase) < 0)
				return ObbenixErrors.WRONG_SETUP_FILE;
			return ObbenixErrors.OK;
		}
	}
}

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

		/// <summary>
		/// Lässt den Benutzer ein Obbenix-Setup wählen; setupPath wird nur bei einer gültigen Datei ersetzt.
		/// </summary>
		public static bool SelectSetupFile(System.Windows.Forms.IWin32Window owner, ref string setupPath)
		{
			using (var dlg = new System.Windows.Forms.OpenFileDialog())
			{
				dlg.Filter = "Setup (*.exe)|*.exe";
				if (!string.IsNullOrEmpty(setupPath) && File.Exists(setupPath))
				{
					dlg.InitialDirectory = Path.GetDirectoryName(setupPath);
					dlg.FileName = Path.GetFileName(setupPath);
				}
				if (dlg.ShowDialog(owner) != System.Windows.Forms.DialogResult.OK)
					return false;
				FileVersionInfo fvInfo;
				if (CheckSetupFile(dlg.FileName, out fvInfo) != ObbenixErrors.OK)
				{
					System.Windows.Forms.MessageBox.Show(owner, TzLocalization.CreateText(0, "'{0}' is not an Obbenix setup", dlg.FileName),
						"Obbenix", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
					return false;
				}
				setupPath = dlg.FileName;
				return true;
			}
		}
	}
}

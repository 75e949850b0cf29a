/*
 * Installs a portable copy: after checking that portable use is allowed and the setup file is
 * valid, it runs the setup into a temp directory and copies the unpacked Obbenix folder to the
 * target. It then writes settings, server settings, license and master database beside that
 * folder. Failures return an ObbenixErrors code instead of throwing, and Unregister removes only
 * the target folder.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Xml.Serialization;

namespace IxtaVik
{
	public static class RegisterPortable
	{
		public static ObbenixErrors Register(string setupPath, ObbenixInstance instance, string targetDir, bool isx64Mode = true)
		{
			try
			{
				PortableConfiguration config = PortableConfiguration.GetConfig();
				// Returns before any file is touched when the configuration disallows portable
				// use.
				if (!config.Allow) return ObbenixErrors.PORTABLE_DISALLOW;

				FileVersionInfo fvInfo;
				// The fvInfo filled here supplies the product version written to the settings
				// later.
				ObbenixErrors error = TzSetupUtils.CheckSetupFile(setupPath, out fvInfo);
				if (error != ObbenixErrors.OK) 
				{
					TzTypesSettings.LogMessage("RegisterPortable", $"CheckSetupFile error: {error}");
					return error;
				}
				
				string tempDir = TzTypesSettings.GetTempDirectory();
				string args = TzTypesSettings.SetupFilePathArgs(false, true, tempDir);
				TzTypesSettings.LogMessage("RegisterPortable", "Run: '" + setupPath + "' " + args);
				var p = Process.Start(setupPath, args ?? "");
				// Waits at most 5 × 60,000 = 300,000 ms; a setup still running then is killed, and
				// nothing is copied.
				if (!p.WaitForExit((int)TimeSpan.FromMinutes(5).TotalMilliseconds)) 
				{
					p.Kill();
					return ObbenixErrors.PROCESS_KILLED;
				}

				// The setup is expected to have unpacked into this subfolder of the temp
				// directory.
				string tempObbenixDir = Path.Combine(tempDir, "program files\\Obbenix");
				if (!Directory.Exists(tempObbenixDir)) 
				{
					string msg = "Temp target directory not exists";
					TzTypesSettings.LogMessage("RegisterPortable", msg);
					return ObbenixErrors.DIRECTORY_NOT_EXIST;
				}
				TzTypesSettings.LogMessage("RegisterPortable", "Move obbenix files to '" + targetDir + "'");
				TzFileUtils.CopyFolder(tempObbenixDir, targetDir);
				// Settings, license and database go to the parent of targetDir, e.g.
				// C:\Apps\Obbenix gives C:\Apps.
				string targetSrvSettingsDir = Path.GetDirectoryName(targetDir);

				IxtaVik.ObbenixSettings obbenixSettings = new IxtaVik.ObbenixSettings();
				obbenixSettings.Instance = instance.Name;
				obbenixSettings.AppPath = targetDir;
				obbenixSettings.AppDataPath = targetSrvSettingsDir;
				obbenixSettings.CommonPath = targetSrvSettingsDir;
				obbenixSettings.ProductVersion = fvInfo.ProductVersion;
				obbenixSettings.ServerPort = instance.ServerPort;
				obbenixSettings.RestApiPort = instance.RestApiPort;
				obbenixSettings.SetupKind = "Portable";

				// Clears the shared GAC flag and saves it before the portable settings are
				// written.
				if (TzTypesSettings.WithGAC) 
				{
					TzTypesSettings.WithGAC = false;
					TzTypesSettings.Save();
				}

				obbenixSettings.Save(Path.Combine(targetDir, ".Obbenix"));
				
				string targetSrvSettingsPath = Path.Combine(targetSrvSettingsDir, "FenvaVikSettings.xml");
				TzServerSettings srvSettings = TzSettings.LoadSettings<TzServerSettings>(false);
				// The saved server settings hold only this instance, whatever the loaded settings
				// contained.
				srvSettings.Instances.Clear();
				srvSettings.Instances.Add(instance);
				srvSettings.Save(false, targetSrvSettingsPath);

				string targetLicPath = Path.Combine(targetSrvSettingsDir, "license.lic");
				// Copied only when a source exists and the target has none, so an existing license
				// or database is kept.
				if (File.Exists(TzTypesSettings.LicFilePath) && !File.Exists(targetLicPath)) 
					File.Copy(TzTypesSettings.LicFilePath, targetLicPath);

				string targetMasterDB = Path.Combine(targetSrvSettingsDir, "ObbenixMaster.db");
				if (File.Exists(TzTypesSettings.MasterDBFilePath) && !File.Exists(targetMasterDB)) 
					File.Copy(TzTypesSettings.MasterDBFilePath, targetMasterDB);
				return ObbenixErrors.OK;
			}
			catch (Exception ex)
			{
				// Any exception, including a failed process start, is logged and returned as
				// EXCEPTION.
				string msg = ex.Message;
				TzTypesSettings.LogMessage("RegisterPortable", msg);
				return ObbenixErrors.EXCEPTION;
			}
		}

		public static ObbenixErrors Unregister(ObbenixInstance instance, string targetDir)
		{
			try
			{
				// Deletes only targetDir; the files Register wrote to its parent remain.
				TzFileUtils.DeleteDirectory(targetDir, true);
				return ObbenixErrors.OK;
			}
			catch (Exception ex)
			{
				string msg = ex.Message;
				TzTypesSettings.LogMessage("UnregisterPortable", msg);
				return ObbenixErrors.EXCEPTION;
			}
		}
	}
}

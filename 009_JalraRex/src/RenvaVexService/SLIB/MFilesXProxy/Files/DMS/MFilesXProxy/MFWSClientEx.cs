/*
 * Extends the M-Files web service client with a cache of online vaults, each holding its
 * file-capable object types and classes, and a current vault chosen from settings. The constructor
 * authenticates with the login credentials. InitBySettings loads the vaults on first use and
 * selects one by ID or name, falling back to the first vault. It then points the authentication
 * token at that vault and resolves the object type and class named in the settings' SubItems. With
 * checkSettings true, a missing or unmatched setting throws instead of falling back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using MFaaP.MFWSClient;
using Newtonsoft.Json.Linq;
using TelbeNix;
using IxtaVik;

namespace RenvaVex
{
	public class MFWSClientEx : MFWSClient, IDisposable
	{
		#region Fields

		/// <summary>
		/// Passed as the session ID at authentication while still unassigned; Dispose only clears
		/// it.
		/// </summary>
		private string _sessionID;

		#endregion

		#region Public Properties

		public List<VaultData> Vaults { get; private set; } = new List<VaultData>();

		public VaultData CurrentVault { get; private set; }

		#endregion

		#region Initialization / Termination

		public MFWSClientEx(MFilesLoginSettings settings) : base(settings.Url)
		{
			MFilesProxy.Log("MFWSClientEx...");

			AuthenticateUsingCredentials(null, settings.User, settings.Password, _sessionID);

			MFilesProxy.Log("MFWSClientEx");
		}

		#endregion

		#region Public Methods

		//////////////////////////////////////
		public void InitBySettings(MFilesProxySettings filesProxySettings, bool checkSettings)
		{
			MFilesProxy.Log("InitBySettings ...");
			try
			{
				if (checkSettings)
				{
					if (string.IsNullOrEmpty(filesProxySettings?.ListName))
					{
						throw new Exception("Vault is empty");
					}
				}

				bool refreshed = false;
				// Vaults are loaded once and reused; they are reloaded only when the requested
				// vault is not in the cache.
				if (Vaults.Count == 0)
				{
					RefreshOnlineVaults();
					refreshed = true;
				}

				SetCurrentVault(filesProxySettings);

				if (CurrentVault == null)
				{
					if (!refreshed)
					{
						RefreshOnlineVaults();
						refreshed = true;
					}

					SetCurrentVault(filesProxySettings);

					if (checkSettings)
					{
						if (CurrentVault == null && !string.IsNullOrEmpty(filesProxySettings?.ListName))
						{
							throw new Exception($"Vault not found: '{filesProxySettings.ListName}'");
						}
					}

					if (CurrentVault == null)
					{
						// Reached without checkSettings, or when no vault name was given, so the
						// first vault is used.
						CurrentVault = Vaults.FirstOrDefault();
					}
					if (CurrentVault == null)
					{
						throw new Exception("Online Vaults not found");
					}
				}

				// RefreshOnlineVaults leaves the token of the last vault it visited, so the token
				// is set to the chosen vault here.
				AuthenticationToken = CurrentVault.Vault.Authentication;




				if (filesProxySettings != null)
				{
					// SubItems[0] names the object type and SubItems[1] the class; missing entries
					// become empty strings.
					string objectTypeName = (filesProxySettings.SubItems == null || filesProxySettings.SubItems.Length == 0) ? string.Empty : filesProxySettings.SubItems[0].Value;
					if (string.IsNullOrEmpty(objectTypeName) && checkSettings)
					{
						throw new Exception("Vault Object type is empty");
					}

					// The lookup runs only when the cached type's name differs, ignoring case; an
					// empty name clears the selection.
					if (CurrentVault.CurrentObjType == null || !(CurrentVault.CurrentObjType.Name.EqualNoCase(objectTypeName)))
					{
						CurrentVault.CurrentObjType = string.IsNullOrEmpty(objectTypeName) ? null :
							CurrentVault.ObjTypes.Where(o => o.Name.EqualNoCase(objectTypeName)).FirstOrDefault();
					}
					if (CurrentVault.CurrentObjType == null && checkSettings)
					{
						throw new Exception("Vault Object type not found: '" + objectTypeName + "'");
					}

					string className = (filesProxySettings.SubItems == null || filesProxySettings.SubItems.Length <= 1) ? string.Empty : filesProxySettings.SubItems[1].Value;
					if (string.IsNullOrEmpty(className) && checkSettings)
					{
						throw new Exception("Vault Class is empty");
					}

					if (CurrentVault.CurrentClass == null || !(CurrentVault.CurrentClass.Name.EqualNoCase(className)))
					{
						CurrentVault.CurrentClass = string.IsNullOrEmpty(className) ? null :
							CurrentVault.Classes.Where(c => c.Name.EqualNoCase(className)).FirstOrDefault();
					}
					if (CurrentVault.CurrentClass == null && checkSettings)
					{
						throw new Exception("Vault Class not found: '" + className + "'");
					}

				}

			}
			finally
			{
				MFilesProxy.Log("InitBySettings");
			}
		}

		#endregion

		#region Private Methods

		////////////////////////////////
		private void RefreshOnlineVaults()
		{
			MFilesProxy.Log("RefreshOnlineVaults ...");

			CurrentVault = null;
			Vaults.Clear();

			var vaults = GetOnlineVaults();
			foreach (var vault in vaults)
			{
				// Object types and classes are read for the vault the token points to, so the
				// token is switched before each query.
				AuthenticationToken = vault.Authentication;

				VaultData vaultData = new VaultData(vault);
				Vaults.Add(vaultData);

				// Only object types that can hold files are kept.
				vaultData.ObjTypes = ObjectTypeOperations.GetObjectTypes().Where(t => t.CanHaveFiles).ToList();
				vaultData.Classes = ClassOperations.GetAllObjectClasses();
			}

			MFilesProxy.Log("RefreshOnlineVaults");
		}

		////////////////////////////////
		private void SetCurrentVault(MFilesProxySettings filesProxySettings)
		{
			MFilesProxy.Log("SetCurrentVault ...");

			CurrentVault = null;
			if (Vaults.Count == 0)
			{
				return;
			}
			if (!string.IsNullOrEmpty(filesProxySettings?.ListID))
			{
				// An ID match wins over a name match; SingleOrDefault throws if two vaults share
				// the ID or name.
				CurrentVault = Vaults.Where(v => v.Vault.GUID == filesProxySettings.ListID).SingleOrDefault();
			}

			if (CurrentVault == null)
			{
				if (!string.IsNullOrEmpty(filesProxySettings?.ListName))
				{
					CurrentVault = Vaults.Where(v => v.Vault.Name == filesProxySettings.ListName).SingleOrDefault();
				}
			}
			MFilesProxy.Log("SetCurrentVault");
		}
		#endregion

		#region IDisposable Methods

		// <inheritdoc />
		public void Dispose()
		{
			_sessionID = string.Empty;
		}

		#endregion
	}
}

/*
 * Keeps a per-license-item activation counter in one table, stored through ILicenseDataService as
 * encrypted UTF-8 text. GetData reads and decrypts the stored record, using the record's Id as the
 * key. SaveData encrypts with the Id of the existing record, or of a newly created one, and saves
 * it. ActivateFeatures reads the table, checks the counter against its limit, raises it and writes
 * the table back. CheckData rebuilds the store when it cannot be read.
 */
using System;
using System.Data;
using System.Text;

namespace IxtaVik
{
	public class ActivationErrorMetadata
	{
		public int Count { get; set; }
		public TzLicenseItemType ItemType { get; set; }
	}

	public static class EncryptedLicenseDataManager
	{
		/// <summary>
		/// An item's activation limit is its RestrictionCount times this value, so a
		/// RestrictionCount of 2 allows 6 activations.
		/// </summary>
		public static int restrictionMultiplier = 3;
		public static string licenseTableName = "LicenseTable";

		public static TzCommandError ActivateFeatures(ILicenseDataService service, TzLicenseInstance instance, TzLicenseItemType itemType, out ActivationErrorMetadata metaData)
		{
			metaData = null;
			TzCommandError result = TzCommandError.OK;
			if (instance == null)
			{
				return TzCommandError.LICENSE_UNKNOWN_CODE;
			}

			DataSet ds;
			result = GetData(service, out ds);

			if (result != TzCommandError.OK)
			{
				return result;
			}

			DataTable licensersData = ds.Tables[licenseTableName];
			DataRow newRow = licensersData.NewRow();
			newRow["licenseCode"] = instance.LicenseCode;
			newRow["protectCode"] = (instance.AllLicenseItems[itemType] as TzLicenseItem).ProtectCode;
			newRow["licenseItem"] = (int)itemType;
			newRow["activationCount"] = 0;

			// Rows are matched on license code, protect code and item type. They are sorted by
			// count, highest first, so if duplicate rows exist the highest counter is the one
			// checked and raised.
			DataRow[] foundRows = licensersData.Select(
				string.Format("licenseCode = '{0}' AND protectCode = '{1}' AND licenseItem = {2}",
					instance.LicenseCode, (instance.AllLicenseItems[itemType] as TzLicenseItem).ProtectCode, (int)itemType),
				"activationCount desc");
			// When no row matches, the new row with count 0 is added, so the first activation
			// stores 1.
			if (foundRows.Length > 0)
			{
				newRow = foundRows[0];
			}
			else
			{
				licensersData.Rows.Add(newRow);
			}

			int activationCount = (int)newRow["activationCount"];

			// With RestrictionCount 2 the limit is 6. A stored count of 6 returns the error with
			// metadata and saves nothing, while a count of 5 becomes 6 and is saved.
			if (activationCount >= (instance.AllLicenseItems[itemType] as TzLicenseItem).RestrictionCount * restrictionMultiplier)
			{
				metaData = new ActivationErrorMetadata() { ItemType = itemType, Count = activationCount };
				return TzCommandError.LICENSE_CLIENT_ACTIVATION_COUNT;
			}

			newRow["activationCount"] = (int)newRow["activationCount"] + 1;

			return SaveData(service, ds);
		}

		/// <summary>
		/// Only LICENSE_DATA_CORRUPTED (a missing, empty or undecryptable record) causes a rewrite,
		/// and any other result is returned as it is. With createEmpty false, each client-dependent
		/// item is pre-filled at its limit, so ActivateFeatures refuses those items.
		/// </summary>
		public static TzCommandError CheckData(ILicenseDataService service, bool createEmpty)
		{
			DataSet ds;
			TzCommandError result = GetData(service, out ds);

			if (result == TzCommandError.LICENSE_DATA_CORRUPTED)
			{
				return SaveData(service, createEmpty ? CreateEmptyLicenseData() : CreateRestrictedLicenseData());
			}

			return result;
		}

		private static TzCommandError GetData(ILicenseDataService service, out DataSet ds)
		{
			// ds is assigned before the first return, so callers get an empty DataSet on the
			// failure paths.
			ds = new DataSet();

			ILicenseData liveLicenseData = service.GetLicenseData();
			
			if (liveLicenseData == null || liveLicenseData.Data == null || liveLicenseData.Data.Length == 0)
			{
				return TzCommandError.LICENSE_DATA_CORRUPTED;
			}

			try
			{
				ds = TzSecuredConfig.LoadDecrypted(Encoding.UTF8.GetString(liveLicenseData.Data), liveLicenseData.Id.ToString());
			}
			catch
			{
				// Any exception from decryption is reported as corrupted data rather than
				// rethrown.
				return TzCommandError.LICENSE_DATA_CORRUPTED;
			}

			return TzCommandError.OK;
		}
		
		private static TzCommandError SaveData(ILicenseDataService service, DataSet ds)
		{
			ILicenseData liveLicenseData = service.GetLicenseData();
			if (liveLicenseData == null)
			{
				liveLicenseData = service.GetLicenseDataFactory().CreateLicenseData();
			}

			// The key is the Id of the record being written, which is the same Id GetData later
			// uses to decrypt.
			liveLicenseData.Data = Encoding.UTF8.GetBytes(TzSecuredConfig.SaveEncrypted(ds, liveLicenseData.Id.ToString()));

			service.SaveLicenseData(liveLicenseData);

			return TzCommandError.OK;
		}

		private static DataSet CreateRestrictedLicenseData()
		{
			// Covers the current license instance plus each instance returned by
			// GetCompanyLicenses(String.Empty).
			DataSet ds = CreateEmptyLicenseData();
			TzLicenseInstance licenseInstance = TzLicenseManager.LicenseInstance;
			
			AddAllResrtictedItem(ds, licenseInstance);

			LicenseCompanyCollection licCollection = TzLicenseManager.GetCompanyLicenses(String.Empty);
			foreach (TzLicenseInstance li in licCollection)
			{
				AddAllResrtictedItem(ds, li);
			}

			return ds;
		}

		private static void AddAllResrtictedItem(DataSet ds, TzLicenseInstance instance)
		{
			foreach (object lic in instance.AllLicenseItems.Values)
			{
				TzClientDependentLicenseItem one = (ITzServerLicenseItem)lic as TzClientDependentLicenseItem;
				if (one!=null)
				{
					AddRestrictedItem(ds, instance, (TzLicenseItemType)one.Type);
				}
			}
		} 

		private static void AddRestrictedItem(DataSet ds, TzLicenseInstance licenseInstance, TzLicenseItemType item)
		{
			// The values must follow the column order set in CreateEmptyLicenseData: licenseCode,
			// protectCode, licenseItem, activationCount.
			ds.Tables[licenseTableName].Rows.Add(
				licenseInstance.LicenseCode,
				(licenseInstance.AllLicenseItems[item] as TzLicenseItem).ProtectCode,
				(int)item,
				(licenseInstance.AllLicenseItems[item] as TzLicenseItem).RestrictionCount * restrictionMultiplier);
		}
	
		public static DataSet CreateEmptyLicenseData()
		{
			DataSet ds = new DataSet();
			DataTable dt = ds.Tables.Add(licenseTableName);
			dt.Columns.Add("licenseCode", typeof(string));
			dt.Columns.Add("protectCode", typeof(string));
			dt.Columns.Add("licenseItem", typeof(int));
			dt.Columns.Add("activationCount", typeof (int));
			return ds;
		}
	}
}

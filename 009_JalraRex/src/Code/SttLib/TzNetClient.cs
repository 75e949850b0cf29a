/*
 * Handles user-account commands on the client. Each method checks a one-row "UserAccount" input
 * table with CheckInputValues, reads the login from it and loads the user through
 * sqlHelper.UserService.GetUser. It then either saves chosen columns with SaveUser under a column
 * filter, or hands a result table to AddOutTable. Passwords are stored as a fresh salt plus a
 * SHA-256 hash of the lower-cased login joined to the password. Per-application custom settings
 * live in one serialized TzCustomUserSettings value in the user's customUserSettings column, and
 * each settings method deserializes it, finds the item for the application ID, and re-serializes
 * it after any change. The first two methods read ds_in and store results in the shared err field,
 * while the others read TZ_CI.ds_in.
 */
using System;
using System.Collections.Generic;
using System.Data;

using System.Linq;
using JalraRex.MasterDB;
using IxtaVik;

namespace JalraRex
{
	public partial class TzNetClient : INetClient
	{
        #region UserManager

        #region UserAccount

		/// <summary>
		/// This helps in change of the password.
		/// </summary>
		/// <returns></returns>
		internal TzCommandError bllChangeUserAccountPassword()
		{
			// Requires exactly one row with login, newPassword and verifyPassword. A failed check
			// returns its error code unchanged.
			if ((err =
				    CheckInputValues(ds_in, "UserAccount", 1, new TzParameter("login", typeof(string)),
					    new TzParameter("newPassword", typeof(string)), new TzParameter("verifyPassword", typeof(string))))
			    != TzCommandError.c_no_error)
			{
				return err;
			}

            DataTable dt = ds_in.Tables["UserAccount"];
            string login = (string)dt.Rows[0]["login"];
            string newPassword = dt.Rows[0]["newPassword"].ToString();
            string verifyPassword = dt.Rows[0]["verifyPassword"].ToString();
            // Both entries are compared before any lookup, so a mismatch returns c_check_password
            // without reading or writing the store.
            if (newPassword != verifyPassword)
            {
                return TzCommandError.c_check_password;
            }
            
            var user = sqlHelper.UserService.GetUser(login);
            
            if (user == null)
            {
				return TzCommandError.c_dms_user_does_not_exists;
			}
            
            TzDataRow usr = new(user.Row, true);

			// A new salt is drawn on every change. For example, login "Admin" with password "x1"
			// hashes the string "adminx1" with that salt, so the same password gets a different
			// hash each time it is set.
			user.salt = TzUtils.generateSalt();
			user.passHash = TzUtils.getHashSHA256(login.ToLower() + newPassword, user.salt);
			
			// Only the PassHash and Salt columns are written, and the other fields of the loaded
			// user are left out of the save.
			err = sqlHelper.UserService.SaveUser(user, TzFilter.EmptyFilter | TzUserAccountFilter.PassHash | TzUserAccountFilter.Salt, true);
			if (err != TzCommandError.c_no_error)
			{
				return err;
			}

			// The login try count is reset on the in-memory user after a successful save. It is
			// not among the saved columns, and the updated object is then passed to
			// ProcessCacheData.
			user.loginTryCount = 0;
			sqlHelper.UserService.ProcessCacheData(user, false, true, false);
			
			return err;
		}
		
		/// <summary>
		/// This get the details of the user.
		/// </summary>
		/// <returns></returns>
		internal TzCommandError bllGetProfile()
		{
			if ((err =
				    CheckInputValues(ds_in, "UserAccount", 1, new TzParameter("login", typeof(string))))
			    != TzCommandError.c_no_error)
			{
				return err;
			}
			
			DataTable dt = ds_in.Tables["UserAccount"];
			string login = (string)dt.Rows[0]["login"];
			var user = sqlHelper.UserService.GetUser(login);
			
			if (user == null)
			{
				return TzCommandError.c_dms_user_does_not_exists;
			}
			
			// Each XOR flips that column's flag in All. Where All has them set, the salt, password
			// hash and settings blob are left out of the exported profile.
			AddOutTable(
				user.Row.ExportToDataTable(
					user.Row.TableInfo.FilterPrimary.All
					^ TzUserAccountFilter.Salt
					^ TzUserAccountFilter.PassHash
					^ TzUserAccountFilter.CustomUserSettings));
			
			return err;
		}
		
		/// <summary>
		/// This allows the user to update its profile.
		/// </summary>
		/// <returns></returns>
		internal TzCommandError bllChangeProfile()
		{
			TzCommandError error = TzCommandError.c_no_error;
			
			// Needs all address, contact and password fields, even when changePassword is false,
			// because every parameter is checked.
			if ((error =
				    CheckInputValues(TZ_CI.ds_in, "UserAccount", 1, new TzParameter("login", typeof(string)),
					    new TzParameter("name", typeof(string)), new TzParameter("street", typeof(string)),
					    new TzParameter("zipCode", typeof(string)), new TzParameter("city", typeof(string)),
					    new TzParameter("country", typeof(string)), new TzParameter("businessEMail", typeof(string)),
					    new TzParameter("businessEMail2", typeof(string)), new TzParameter("privateEMail", typeof(string)),
					    new TzParameter("businessPhone", typeof(string)),
					    new TzParameter("mobilePhone", typeof(string)), new TzParameter("changePassword", typeof(bool)),
					    new TzParameter("passwordUser", typeof(string)), new TzParameter("passwordNew", typeof(string)),
					    new TzParameter("passwordConfirm", typeof(string)))) != TzCommandError.c_no_error)
			{
				return error;
			}

			DataTable dt = TZ_CI.ds_in.Tables["UserAccount"];

			bool changePassword = (bool)dt.Rows[0]["changePassword"];
			// The user to save is built from the input row, so the saved values come from the
			// request. The filter further down limits which columns are written.
			UserAccount user = new(dt.Rows[0]);
			string login = user.login;

			var currUser = sqlHelper.UserService.GetUser(login);
			// The stored record is needed both to confirm the user exists and to supply the
			// current salt and hash for the old-password check.
			if (currUser == null)
			{
				return TzCommandError.c_dms_user_does_not_exists;
			}
			
			TzFilter filt;
			
			if (changePassword)
			{
				// New and confirmation passwords must match before the old password is even
				// checked.
				if ((string)dt.Rows[0]["passwordNew"] !=
				    (string)dt.Rows[0]["passwordConfirm"])
				{
					return TzCommandError.c_check_password;
				}

				string password = (string)dt.Rows[0]["passwordUser"];
				string passHash = currUser.passHash;
				byte[] salt = currUser.salt;
				
				// The old password is hashed with the stored salt in the same lower-cased
				// login-plus-password form, and the result must equal the stored hash.
				if (TzUtils.getHashSHA256(login.ToLower() + password, salt) != passHash)
				{
					return TzCommandError.c_password_does_not_match;
				}

				// The new hash and salt are set on the request-built user, not on currUser,
				// because that is the object saved.
				password = (string)dt.Rows[0]["passwordNew"];
				salt = TzUtils.generateSalt();
				user.salt = salt;
				user.passHash = TzUtils.getHashSHA256(login.ToLower() + password, salt);
			}
			
			filt =
				TzFilter.EmptyFilter | TzUserAccountFilter.Name | TzUserAccountFilter.Street |
				TzUserAccountFilter.ZipCode | TzUserAccountFilter.City | TzUserAccountFilter.Country |
				TzUserAccountFilter.BusinessEMail | TzUserAccountFilter.BusinessEMail2 |
				TzUserAccountFilter.PrivateEMail | TzUserAccountFilter.BusinessPhone | TzUserAccountFilter.MobilePhone;
			// Hash and salt columns join the filter only when a password change passed both
			// checks.
			if (changePassword)
			{
				filt |= TzUserAccountFilter.PassHash | TzUserAccountFilter.Salt;
			}

			error = sqlHelper.UserService.SaveUser(user, filt, false);
			if (error != TzCommandError.c_no_error)
			{
				return error;
			}
			
			// Exports currUser, the record fetched before the save, with the same column
			// exclusions as bllGetProfile.
			AddOutTable(
				currUser.Row.ExportToDataTable(
					user.Row.TableInfo.FilterPrimary.All
					^ TzUserAccountFilter.Salt
					^ TzUserAccountFilter.PassHash
					^ TzUserAccountFilter.CustomUserSettings));
			
			return error;
		}

        #endregion
		
		#region UserGroup

		#endregion

		#region UserCustomSettings
		
		/// <summary>
		/// This saves the custom user settings so that these can be populated next time user logs into the application.
		/// </summary>
		/// <returns></returns>
		internal TzCommandError bllSaveUserCustomSettings()
		{
			TzDBManager dbmSet = new(this);

			TzCommandError error = TzCommandError.c_no_error;
			error = CheckInputValues(TZ_CI.ds_in, "UserAccount", 1, new TzParameter("login", typeof(string)),
				new TzParameter("applicationID", typeof(string)), new TzParameter("settings", typeof(string)));
			if (error != TzCommandError.c_no_error)
			{
				return error;
			}

			DataTable dt = TZ_CI.ds_in.Tables["UserAccount"];
			string applicationID = dt.Rows[0]["applicationID"].ToString();
			string settings = dt.Rows[0]["settings"].ToString();
			string login = dt.Rows[0]["login"].ToString();
			
			UserAccount usr = sqlHelper.UserService.GetUser(login);
			if (usr == null)
			{
				// A missing user gives c_server_common_error here, not the
				// c_dms_user_does_not_exists code used by the profile methods.
				return TzCommandError.c_server_common_error;
			}

			TzCustomUserSettings customUserSettings = new();
			// The stored text is loaded into a new TzCustomUserSettings, and it is written back
			// later with Serialize.
			TzConfigManager.Deserialize(customUserSettings, usr.customUserSettings);

			TzCustomSettingsConfigItem customSettItem = null;
			
			// The first item whose ApplicationID matches wins. Any later duplicates for the same
			// application are left as they are.
			foreach (TzCustomSettingsConfigItem customSettiItem in customUserSettings.SettingArray)
			{
				if (customSettiItem.ApplicationID == applicationID)
				{
					customSettItem = customSettiItem;
					break;
				}
			}

			// With no item for this application, one is created and added, so saving works both as
			// insert and as update.
			if (customSettItem == null)
			{
				customSettItem = new();
				customSettItem.ApplicationID = applicationID;
				customUserSettings.SettingArray.Add(customSettItem);
			}
			
			customSettItem.Settings = settings;

			// The whole settings collection is re-serialized and saved, so items for other
			// applications are kept.
			usr.customUserSettings = TzConfigManager.Serialize(customUserSettings);

			sqlHelper.UserService.SaveUser(usr, TzFilter.EmptyFilter | TzUserAccountFilter.CustomUserSettings, false);
			
			return error;
		}
		
		/// <summary>
		/// This helps in deleting the user sepecific settings for a particular application
		/// </summary>
		/// <returns></returns>
		internal TzCommandError bllDeleteUserCustomSettings()
		{
			TzDBManager dbmSet = new(this);

			TzCommandError error = TzCommandError.c_no_error;
			error = CheckInputValues(TZ_CI.ds_in, "UserAccount", 1, new TzParameter("login", typeof(string)),
				new TzParameter("applicationID", typeof(string)));
			if (error != TzCommandError.c_no_error)
			{
				return error;
			}
			
			DataTable dt = TZ_CI.ds_in.Tables["UserAccount"];
			string applicationID = dt.Rows[0]["applicationID"].ToString();
			string login = dt.Rows[0]["login"].ToString();
			
			UserAccount usr = sqlHelper.UserService.GetUser(login);
			if (usr == null)
			{
				return TzCommandError.c_server_common_error;
			}
			
			TzCustomUserSettings customUserSettings = new();
			TzConfigManager.Deserialize(customUserSettings, usr.customUserSettings);

			TzCustomSettingsConfigItem customSettItem = null;
			
			foreach (TzCustomSettingsConfigItem customSettiItem in customUserSettings.SettingArray)
			{
				if (customSettiItem.ApplicationID == applicationID)
				{
					customSettItem = customSettiItem;
					break;
				}
			}

			// Deleting settings for an application that has none returns c_data_not_found and
			// saves nothing.
			if (customSettItem == null)
			{
				return TzCommandError.c_data_not_found;
			}
			
			// Only the first matching item is removed.
			customUserSettings.SettingArray.Remove(customSettItem);

			usr.customUserSettings = TzConfigManager.Serialize(customUserSettings);

			sqlHelper.UserService.SaveUser(usr, TzFilter.EmptyFilter | TzUserAccountFilter.CustomUserSettings, false);
			return error;
		}

		/// <summary>
		/// This helps to fetch the settings that are saved previously by the user.
		/// </summary>
		/// <returns></returns>
		internal TzCommandError bllGetUserCustomSettings()
		{
			TzDBManager dbmSet = new(this);

			TzCommandError error = TzCommandError.c_no_error;
			error = CheckInputValues(TZ_CI.ds_in, "UserAccount", 1, new TzParameter("applicationID", typeof(string)),
				new TzParameter("login", typeof(string)));
			if (error != TzCommandError.c_no_error)
			{
				return error;
			}

			DataTable dt = TZ_CI.ds_in.Tables["UserAccount"];
			string applicationID = dt.Rows[0]["applicationID"].ToString();
			string login = dt.Rows[0]["login"].ToString();
			UserAccount usr = sqlHelper.UserService.GetUser(login);

			if (usr == null)
			{
				return TzCommandError.c_server_common_error;
			}

			TzCustomUserSettings customUserSettings = new();
			TzConfigManager.Deserialize(customUserSettings, usr.customUserSettings);

			// When no item matches, the output still holds one row whose settings value is an
			// empty string.
			string settings = String.Empty;

			foreach (TzCustomSettingsConfigItem customSettItem in customUserSettings.SettingArray)
			{
				if (customSettItem.ApplicationID == applicationID)
				{
					settings = customSettItem.Settings;
					break;
				}
			}
			// The output table is named "UserAccount" with a single string column "settings".
			DataTable outTable = new("UserAccount");
			outTable.Columns.Add("settings", typeof(string));

			outTable.Rows.Add(settings);
			AddOutTable(outTable);
			return error;
		}

		/// <summary>
		/// This helps in getting all the settings specific to a particular user.
		/// </summary>
		/// <returns></returns>
		internal TzCommandError bllGetUserCustomSettingsList()
		{
			TzDBManager dbmSet = new(this);

			TzCommandError error = TzCommandError.c_no_error;
			error = CheckInputValues(TZ_CI.ds_in, "UserAccount", 1, new TzParameter("login", typeof(string)));
			if (error != TzCommandError.c_no_error)
			{
				return error;
			}
			
			DataTable dt = TZ_CI.ds_in.Tables["UserAccount"];
			string login = dt.Rows[0]["login"].ToString();
			UserAccount usr = sqlHelper.UserService.GetUser(login);

			if (usr == null)
			{
				return TzCommandError.c_server_common_error;
			}

			TzCustomUserSettings customUserSettings = new();
			TzConfigManager.Deserialize(customUserSettings, usr.customUserSettings);

			// The table is registered before the loop and filled afterwards. A user with no saved
			// settings gets a table with no rows.
			DataTable outTable = new("UserAccount");
			outTable.Columns.Add("applicationID", typeof(string));
			AddOutTable(outTable);

			foreach (TzCustomSettingsConfigItem customSettItem in customUserSettings.SettingArray)
			{
				// One row per stored item, in stored order, holding only its application ID and
				// not the settings text.
				outTable.Rows.Add(customSettItem.ApplicationID);
			}
			return error;
		}
		#endregion

        #endregion
    }
}

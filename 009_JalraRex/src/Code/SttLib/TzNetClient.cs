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
        /// This helps in saving the user accounts into the database
        /// </summary>
        /// <returns></returns>
        internal TzCommandError bllSaveUserAccount()
		{
			err = TzDataManager.CheckInputValues(
				this,
				TzTable.UserAccount,
				1,
				TzFilter.EmptyFilter |
				TzUserAccountFilter.UserID |
				TzUserAccountFilter.IsInactive |
				TzUserAccountFilter.CurrLocLanguageFID |
				TzUserAccountFilter.Name |
				TzUserAccountFilter.Login |
				TzUserAccountFilter.IsObbenixUser |
				TzUserAccountFilter.IsAutoAssign |
				TzUserAccountFilter.LicenseName |
				TzUserAccountFilter.Sspi |
				TzUserAccountFilter.UseGroupLicense |
				TzUserAccountFilter.IsBusinessUser |
				TzUserAccountFilter.IsAPIUser |
				TzUserAccountFilter.IsWebUser |
				TzUserAccountFrnFilter.UserGroupName);
			if (err != TzCommandError.c_no_error)
			{
				return err;
			}
			
			DataTable usr = ds_in.Tables["UserAccount"];
			usr.Rows[0]["licenseName"] = usr.Rows[0]["licenseName"].ToString().Trim().ToLower();
			
			TzDataRow drUser = new TzDataRow(usr.Rows[0]);
			int userID = (int)usr.Rows[0]["userID"];
			string userGroupName = (string)usr.Rows[0]["userGroupName"];
			int languageFID = (int)usr.Rows[0]["currLocLanguageFID"];
			string userName = usr.Rows[0]["name"].ToString();
			string login = usr.Rows[0]["login"].ToString();
			bool useGroupLicense = (bool)usr.Rows[0]["useGroupLicense"];
			bool sspi = (bool)usr.Rows[0]["sspi"];
			bool isInactive = (bool)usr.Rows[0]["isInactive"];
			bool isAPIUser = (bool)usr.Rows[0]["isAPIUser"];
			bool isWebUser = (bool)usr.Rows[0]["isWebUser"];
			bool isObbenixUser = (bool)usr.Rows[0]["isObbenixUser"];
			bool isAutoAssign = (bool)usr.Rows[0]["isAutoAssign"];
			string licenseName = (string)usr.Rows[0]["licenseName"];
			
			if (!isObbenixUser & !isAPIUser && !isWebUser)
			{
				return TzCommandError.c_log_in_no_access;
			}
			
			if (useGroupLicense & licenseName == String.Empty)
			{
				return TzCommandError.c_dms_license_does_not_exists;
			}

			if (languageFID == -1)
			{
				drUser[TzUserAccountFilter.CurrLocLanguageFID].Value = 1;
			}
			
			if (sqlHelper.UserGroupService.GetUserGroup(userGroupName) == null && !isInactive)
			{
				return TzCommandError.c_dms_group_does_not_exists;
			}

			UserAccount currUser = sqlHelper.UserService.GetUser(login);

			List<INetClient> loggedClients = new();
			
			TzFilter saveFilter;

			if (userID == -1)
			{
				if (!Access(TzAccessMethod.create_new_users))
				{
					return TzCommandError.c_no_save_access;
				}
				
				if (!(currUser == null))
				{
					return TzCommandError.c_dms_user_exists;
				}
				
				string password = drUser[TzUserAccountFrnFilter.Password].StringTrimValue;
				byte[] salt = TzUtils.generateSalt();

				string passHash = TzUtils.getHashSHA256(login.ToLower() + password, salt);
				drUser[TzUserAccountFilter.PassHash].Value = passHash;
				drUser[TzUserAccountFilter.Salt].Value = salt;
				drUser[TzUserAccountFilter.CreateTime].Value = TzIxtaVikHelper.SqlDateTime(DateTime.Now);
				
				currUser = new(drUser);
				err = sqlHelper.UserService.NewUser(currUser, true);
				if (err != TzCommandError.c_no_error)
				{
					return err;
				}

				if (currUser.isAutoAssign)
				{
					DataSet ds = new();
					var uct = ds.Tables.Add("UserClient");
					uct.Columns.Add("userLogin", typeof(string));
					uct.Columns.Add("userGroupName", typeof(string));
					uct.Columns.Add("clientGUID", typeof(Guid));

					if (TZ_CI.IsSysLogin)
					{
						foreach (TzDataRow dc in sqlHelper.ClientCache.Clients)
						{
							uct.Rows.Add(currUser.login, currUser.userGroupName, dc[TzClientFilter.ClientGUID].GuidValue);
						}
					}
					else
					{
						foreach (TzDataRow duc in sqlHelper.UserClientCache.FindUserClients(((IDBInfo)TZ_CI).Login))
						{
							uct.Rows.Add(currUser.login, currUser.userGroupName,
								duc[TzUserClientFrnFilter.ClientGuid].GuidValue);
						}
					}

					err = bllSetUsedClient(ds);

					if (err != TzCommandError.c_no_error)
					{
						return err;
					}
				}
			}
			else
			{
				if (!Access(TzAccessMethod.modify_users))
				{
					return TzCommandError.c_no_save_access;
				}


			   if (currUser == null)
				{
					return TzCommandError.c_dms_user_does_not_exists;
				}

				if (currUser.IsAdmin)
				{
					if (!TzIxtaVikHelper.EqualNoCase(userGroupName, "Administrator")
					    || (!currUser.isInactive && isInactive))
					{
						if (sqlHelper.UserAccounts.FindAll(x => !x.IsLogin(login) && x.IsAdmin && !x.isInactive && !x.useGroupLicense).Count == 0)
						{
							return TzCommandError.c_dms_last_admin_in_group;
						}
					}
				} 
				
				saveFilter =
					TzFilter.EmptyFilter |
					TzUserAccountFilter.IsInactive |
					TzUserAccountFilter.CurrLocLanguageFID |
					TzUserAccountFilter.Name |
					TzUserAccountFilter.IsObbenixUser |
					TzUserAccountFilter.IsAutoAssign |
					TzUserAccountFilter.LicenseName |
					TzUserAccountFilter.Sspi |
					TzUserAccountFilter.UseGroupLicense |
					TzUserAccountFilter.IsBusinessUser |
					TzUserAccountFilter.IsAPIUser |
					TzUserAccountFilter.IsWebUser |
					TzUserAccountFrnFilter.UserGroupName;

				bool groupChanged = !TzIxtaVikHelper.EqualNoCase(userGroupName, currUser.userGroupName);

				if (groupChanged)
				{
					foreach (string ugn in sqlHelper.UserClientCache.FindUserClients(currUser.login).Select(uc => uc[TzUserClientFrnFilter.ClientGroupName].StringTrimValue).Distinct())
					{
						err = sqlHelper.GetUserGroupOrCreate(userGroupName, ugn, out _);
						if (err != TzCommandError.c_no_error)
						{
							return err;
						}
					}
				}

				currUser.Import(drUser, saveFilter);
				err = sqlHelper.UserService.SaveUser(currUser, saveFilter, true);
				if (err != TzCommandError.c_no_error)
				{
					return err;
				}

				if (groupChanged)
				{
					foreach (INetClient netClient in Server.FindAllClientsByUserID(currUser.login))
					{
						TzNetClient tzNetClient = netClient as TzNetClient;
						tzNetClient.SAR = new(currUser.sar);
						loggedClients.Add(tzNetClient);
					}
				}
			}

			if (useGroupLicense && licenseName != String.Empty)
			{
				int countUsersOfGroup = sqlHelper.UserAccounts.Where(x => x.useGroupLicense && !x.isInactive && TzIxtaVikHelper.EqualNoCase(licenseName, x.licenseName)).Count();
				
				string licenseFileName = TzLicenseManager.GetFileNameByGroup(licenseName);
				if (licenseFileName.ToLower().Trim() == "license.lic")
				{
					return TzCommandError.c_group_license_can_not_use_default_file;
				}

				TzLicenseInstance groupLicInstance = new(licenseFileName);

                if (((ITzServerLicenseItem)groupLicInstance.AllLicenseItems[TzLicenseItemType.Users]).RestrictionCount > -1 && 
                    ((ITzServerLicenseItem)groupLicInstance.AllLicenseItems[TzLicenseItemType.Users]).RestrictionCount < countUsersOfGroup)
				{
					return TzCommandError.c_user_limit;
				}
			}
			
			#region send sar

			foreach (TzNetClient netClient in loggedClients)
			{
				netClient.SendSar();
			}
			
			#endregion
			
			currUser.userID = 0;
			saveFilter =
				currUser.Row.TableInfo.FilterPrimary.All |
				TzUserAccountFrnFilter.UserGroupName;
			saveFilter ^=
				TzFilter.EmptyFilter |
				TzUserAccountFilter.Salt |
				TzUserAccountFilter.PassHash |
				TzUserAccountFilter.ClientGUID |
				TzUserAccountFilter.CustomUserSettings;
			
			AddOutTable(currUser.Row.ExportToDataTable(saveFilter));

			return err;
		}

		/// <summary>
		/// This helps in change of the password.
		/// </summary>
		/// <returns></returns>
		internal TzCommandError bllChangeUserAccountPassword()
		{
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

			user.salt = TzUtils.generateSalt();
			user.passHash = TzUtils.getHashSHA256(login.ToLower() + newPassword, user.salt);
			
			err = sqlHelper.UserService.SaveUser(user, TzFilter.EmptyFilter | TzUserAccountFilter.PassHash | TzUserAccountFilter.Salt, true);
			if (err != TzCommandError.c_no_error)
			{
				return err;
			}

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
			
			AddOutTable(
				user.Row.ExportToDataTable(
					user.Row.TableInfo.FilterPrimary.All
					^ TzUserAccountFilter.Salt
					^ TzUserAccountFilter.PassHash
					^ TzUserAccountFilter.ClientGUID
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
			UserAccount user = new(dt.Rows[0]);
			string login = user.login;

			var currUser = sqlHelper.UserService.GetUser(login);
			if (currUser == null)
			{
				return TzCommandError.c_dms_user_does_not_exists;
			}
			
			TzFilter filt;
			
			if (changePassword)
			{
				if ((string)dt.Rows[0]["passwordNew"] !=
				    (string)dt.Rows[0]["passwordConfirm"])
				{
					return TzCommandError.c_check_password;
				}

				string password = (string)dt.Rows[0]["passwordUser"];
				string passHash = currUser.passHash;
				byte[] salt = currUser.salt;
				
				if (TzUtils.getHashSHA256(login.ToLower() + password, salt) != passHash)
				{
					return TzCommandError.c_password_does_not_match;
				}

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
			if (changePassword)
			{
				filt |= TzUserAccountFilter.PassHash | TzUserAccountFilter.Salt;
			}

			error = sqlHelper.UserService.SaveUser(user, filt, false);
			if (error != TzCommandError.c_no_error)
			{
				return error;
			}
			
			AddOutTable(
				currUser.Row.ExportToDataTable(
					user.Row.TableInfo.FilterPrimary.All
					^ TzUserAccountFilter.Salt
					^ TzUserAccountFilter.PassHash
					^ TzUserAccountFilter.ClientGUID
					^ TzUserAccountFilter.CustomUserSettings));
			
			return error;
		}

        #endregion
		
		#region UserGroup

		/// <summary>
		/// This make changes in a user group
		/// </summary>
		/// <returns></returns>
		internal TzCommandError bllSaveUserGroup()
		{
			TzCommandError error = TzCommandError.c_no_error;
			TzTable outTableID = TzTable.UserGroup;
			error = TzDataManager.CheckInputValues(
				this,
				outTableID,
				1,
				TzFilter.EmptyFilter |
				TzUserGroupFilter.UserGroupID |
				TzUserGroupFilter.Name |
				TzUserGroupFilter.IsSystem |
				TzUserGroupFrnFilter.ClonedUserGroupName);
			if (error != TzCommandError.c_no_error)
			{
				return error;
			}


			TzDataRow drUserGroup = new(GetDataTableIn(outTableID).Rows[0]);
			int userGroupID = drUserGroup.ID;
			string userGroupName = drUserGroup[TzUserGroupFilter.Name].StringTrimValue;
			
			if (string.IsNullOrEmpty(userGroupName))
			{
				return TzCommandError.c_server_common_error;
			}
			
			var group = sqlHelper.UserGroupService.GetUserGroup(userGroupName);

			if (userGroupID == -1)
			{
				if (group != null)
				{
					return TzCommandError.c_dms_group_exists;
				}

				group = new(drUserGroup);
				group.isSystem = false;
				group.syncTime = TzIxtaVikHelper.SqlDateTime(DateTime.Now);

				string clonedUserGroupGame = drUserGroup[TzUserGroupFrnFilter.ClonedUserGroupName].StringTrimValue;
				if (string.IsNullOrEmpty(clonedUserGroupGame))
				{
					return TzCommandError.c_server_common_error;
				}
				
				UserGroup cloned = sqlHelper.UserGroupService.GetUserGroup(clonedUserGroupGame);

				if (cloned == null)
				{
					return TzCommandError.c_server_common_error;
				}
				
				// we clone the SaR of the cloned group.
				group.sar = cloned.sar;
				
				error = sqlHelper.UserGroupService.NewUserGroup(group);
				if (error != TzCommandError.c_no_error)
				{
					return error;
				}
				
				group.Row[TzUserGroupFrnFilter.IsNew].Value = true;
			}
			else
			{
				if (group == null)
				{
					return TzCommandError.c_dms_user_group_does_not_exists;
				}

				TzFilter filt = group.isSystem ?
					TzFilter.EmptyFilter|TzUserGroupFilter.Description :
					TzFilter.EmptyFilter|TzUserGroupFilter.Description|TzUserGroupFilter.IsSystem;

				group.syncTime = TzIxtaVikHelper.SqlDateTime(DateTime.Now);
				group.Import(drUserGroup, filt);
				sqlHelper.UserGroupService.SaveUserGroup(group, filt);
				group.Row[TzUserGroupFrnFilter.IsNew].Value = false;
			}
			
			AddOutTable(group.Row.ExportToDataTable());

			return error;
		}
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

			if (customSettItem == null)
			{
				customSettItem = new();
				customSettItem.ApplicationID = applicationID;
				customUserSettings.SettingArray.Add(customSettItem);
			}
			
			customSettItem.Settings = settings;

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

			if (customSettItem == null)
			{
				return TzCommandError.c_data_not_found;
			}
			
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

			string settings = String.Empty;

			foreach (TzCustomSettingsConfigItem customSettItem in customUserSettings.SettingArray)
			{
				if (customSettItem.ApplicationID == applicationID)
				{
					settings = customSettItem.Settings;
					break;
				}
			}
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

			DataTable outTable = new("UserAccount");
			outTable.Columns.Add("applicationID", typeof(string));
			AddOutTable(outTable);

			foreach (TzCustomSettingsConfigItem customSettItem in customUserSettings.SettingArray)
			{
				outTable.Rows.Add(customSettItem.ApplicationID);
			}
			return error;
		}
		#endregion

        #endregion
    }
}

using System;
using System.Collections.Generic;
using System.Data;

using System.Linq;
using JalraRex.MasterDB;
using IxtaVik;

namespace JalraRex
{
	/// <summary>
	/// Benutzer und Gruppen speichern, aus TzNetClient.cs daneben hierher verschoben: der Rest jener Datei (Kennwort,
	/// Profil, Benutzereinstellungen) braucht noch CheckInputValues mit TzParameter und ist nicht im Build.
	/// </summary>
	public partial class TzNetClient : INetClient
	{
		#region UserManager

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
				// CreateTime: Spalte eines anderen Schemas, das Benutzerkonto hier hat sie nicht
				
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
						foreach (TzDataRow duc in sqlHelper.UserClientCache.FindUserClients(((IDBInfo)TZ_CI).Login, Guid.Empty))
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
					foreach (string ugn in sqlHelper.UserClientCache.FindUserClients(currUser.login, Guid.Empty).Select(uc => uc[TzUserClientFrnFilter.ClientGroupName].StringTrimValue).Distinct())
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
				TzUserAccountFilter.CustomUserSettings;
			
			AddOutTable(currUser.Row.ExportToDataTable(saveFilter));

			return err;
		}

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
	}
}

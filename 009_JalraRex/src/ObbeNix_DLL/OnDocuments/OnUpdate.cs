/*
 * Answers two client requests about the setup package: one reports the version of the server's
 * setup file, the other attaches that file to the outgoing query. Both methods first turn off
 * config saving on the client. Both read an optional "is64" flag from row 0 of the "Version" input
 * table to choose the setup path, and both return FileNotFound when that file is missing. They act
 * only when the setup file's version equals the version from TzUtils.GetFileVersion. Results leave
 * through AddOutTable or through sendQuery.Attachments.
 */
using System;
using System.Data;
using System.IO;
using IxtaVik;

namespace JalraRex
{
    static class OnUpdate
    {
        #region GetVersionList
        /// <summary>
        /// Γεμίζει το dataset
        /// στη μορφή:
        /// Table Versions
        ///     Column version
        /// </summary>
        internal static TzCommandError GetVersionList(TzNetClient TZ_CI)
        {
            TZ_CI.CanSaveConfigs = false;

            bool is64 = false;
            // is64 stays false unless the optional column passes the check, and only then is row 0
            // read and cast.
            if (SQLTransaction.CheckOnOptionalInputValues(TZ_CI.ds_in, "Version", 1, new object[] { "is64", typeof(System.Boolean).ToString() }) == TzCommandError.NoError)
            {
                is64 = (bool)TZ_CI.ds_in.Tables["Version"].Rows[0]["is64"];
            }

            //GENERATE Version list
            DataTable dt = new DataTable("Versions");
            dt.Columns.Add("version", typeof(string));

            string filePath = TzTypesSettings.GetSetupPath(is64);
            // This returns before AddOutTable runs, so the client gets no Versions table at all in
            // this case.
            if (filePath == null || !File.Exists(filePath))
            {
                return TzCommandError.FileNotFound;
            }

            TzVersion ver;
            if (TzVersionUtils.GetVersion(filePath, out ver))
            {
                if (ver.Value == new Version(TzUtils.GetFileVersion()))
                {
                    DataRow newRow = dt.NewRow();
                    newRow["version"] = ver.Value.ToString();

                    dt.Rows.Add(newRow);
                }
            }

            TZ_CI.AddOutTable(dt);

            return TzCommandError.NoError;
        }
        #endregion GetVersionList

        #region GetSetupFile
        /// <summary>
        /// Φορτώνει την εγκατάσταση με τη ζηητσμενη έκδοση
        /// </summary>
        internal static TzCommandError GetSetupFile(TzNetClient TZ_CI)
        {
            TZ_CI.CanSaveConfigs = false;

            // "version" is required, and any failing check result is handed back to the caller
            // unchanged.
            TzCommandError er = SQLTransaction.CheckOnInputValues(TZ_CI.ds_in, "Version", 1, new object[] { "version", typeof(string).ToString(), -1 });
            if (er != TzCommandError.NoError)
                return er;

            string version = System.IO.Path.GetDirectoryName(TZ_CI.ds_in.Tables["Version"].Rows[0]["version"].ToString().Trim()); bool is64 = false;
            if (SQLTransaction.CheckOnOptionalInputValues(TZ_CI.ds_in, "Version", 1, new object[] { "is64", typeof(bool).ToString() }) == TzCommandError.NoError)
            {
                is64 = (bool)TZ_CI.ds_in.Tables["Version"].Rows[0]["is64"];
            }

            TzVersion ver;

            string serverPath = TzTypesSettings.GetSetupPath(is64);
            if (serverPath == null || !File.Exists(serverPath))
            {//εαν ο φαηλος του σερβερ που λείπει
                return TzCommandError.FileNotFound;
            }

            // All three must hold: a readable setup version, that version equal to GetFileVersion,
            // and the requested version equal to it too. If any one fails, nothing is attached but
            // the method still returns NoError.
            if (TzVersionUtils.GetVersion(serverPath, out ver) && ver.Value == new Version(TzUtils.GetFileVersion()) && new Version(version) == new Version(TzUtils.GetFileVersion()))
            {//αν η έκδοση που πολεί ο πελάτης είναι αυτή που έχει ο σέρβερ και είναι ίδια με του cleint
                
                // withZip is optional, and only an explicit true takes this branch. Absence or
                // false sends the server file as is.
                if (SQLTransaction.CheckOnOptionalInputValues(TZ_CI.ds_in, "Version", 1, new object[] { "withZip", typeof(bool).ToString() }) == TzCommandError.NoError &&
                    (bool)TZ_CI.ds_in.Tables["Version"].Rows[0]["withZip"])
                {
                    string tmpFilePath = TzTypesSettings.GetTempFileName(false);
                    TzUtils.ZipFile(1, serverPath, tmpFilePath);

                    TzQueryAttachment attachFile = new TzQueryAttachment("updateFile", tmpFilePath, false, 0);
                    // removable is set only on the temporary zip copy, never on the attachment
                    // that points at serverPath.
                    attachFile.removable = true;
                    TZ_CI.sendQuery.Attachments.Add(attachFile);
                }
                else
                {
                    TZ_CI.sendQuery.Attachments.Add(new TzQueryAttachment("updateFile", serverPath, false, 0));
                }
            }

            return TzCommandError.NoError;
        }
        #endregion GetSetupFile
    }
}

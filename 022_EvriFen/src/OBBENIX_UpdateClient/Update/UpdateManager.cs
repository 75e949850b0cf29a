/*
 * Reads the process command line to pick an update mode and the auto and rollback flags, gets the
 * TzUpdateAction for that mode, and passes Init, Begin and RollBack on to it. The intended order
 * is construct, Init, then StartCurrentAction or RollbackCurrentAction. Command-line matching is
 * driven by TzTextAttribute texts on enum fields, each compared as "-" plus the text. Static
 * helpers read attributes off enum fields, walk, delete and create directories through an
 * ITzUpdateFileProvider (moving its CurrentDirectory as they go), and write to a log shared by the
 * whole process.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using IxtaVik;
using EvriFen;

namespace EvriFen
{
    public class TzUpdateManager
	{
        public const string LogSourceName = "EvriFen";

        /// <summary>
        /// Static initializers run in textual order, so LogPath is set before m_logManager below is
        /// built from it.
        /// </summary>
        public static string LogPath = Path.Combine(TzTypesSettings.AppDataDirectory, "UpdateManager.log");

	    #region Privates

        /// <summary>
        /// Manager for update logging
        /// </summary>
        private static TzLogManager m_logManager = new TzLogManager(LogPath, LogSourceName, null, false);

        private readonly TzUpdateMode m_updateMode;
        
        private TzUpdateAction m_action;

        private bool m_isRolledBack;

        private bool m_canAutoProcess;

        private string m_currentUpdateManagerPath =string.Empty;

        #endregion

        public TzUpdateManager()
        {
            //получаем текущее направление
            this.m_updateMode = GetStartMode();
            // With no mode argument on the command line, the manager falls back to
            // TempDownloading.
            this.m_updateMode = (m_updateMode == TzUpdateMode.None) ? TzUpdateMode.TempDownloading : m_updateMode;
            this.m_canAutoProcess = IsArgExists(TzUpdateCommandArg.auto);
            this.m_isRolledBack = IsArgExists(TzUpdateCommandArg.rollback);
            // Rollback implies automatic processing, whether or not the auto argument was given.
            if (m_isRolledBack)
                this.m_canAutoProcess = true;
            // The action, and with it Config and ConfigItem, is fixed for this manager's lifetime
            // because m_updateMode is readonly.
            this.m_action = TzUpdateAction.GetAction(m_updateMode);

            //write in log
            WriteLogSeparator();
            WriteLogWithDate("Update Manager starts");
            WriteLog("Action: " + m_updateMode.ToString());
            WriteLog("Is Rollback: " + m_isRolledBack.ToString());
        }

        #region Properties

        /// <summary>
        /// Gets the action.
        /// </summary>
        /// <value>The action.</value>
        public TzUpdateAction Action
        {
            get { return this.m_action; }
        }

        /// <summary>
        /// Gets the config item.
        /// </summary>
        /// <value>The config item.</value>
        public TzUpdateItem ConfigItem
        {
            get { return this.Config.UpdateConfigItem; }
        }

        /// <summary>
        /// Gets the config.
        /// </summary>
        /// <value>The config.</value>
        public TzUpdateConfig Config
        {
            get { return m_action.Config; }
        }

        /// <summary>
        /// Gets the update mode.
        /// </summary>
        /// <value>The update mode.</value>
        public TzUpdateMode UpdateMode
        {
            get { return this.m_updateMode; }
        }

        /// <summary>
        /// Gets a value indicating whether [can auto process].
        /// </summary>
        /// <value>
        /// 	<c>true</c> if [can auto process]; otherwise, <c>false</c>.
        /// </value>
        public bool CanAutoProcess
        {
            get { return m_canAutoProcess; }
        }
	    #endregion

        private TzUpdateMode GetStartMode()
        {
            // The first argument that names a mode wins; later mode arguments are ignored.
            foreach (string commandParam in Environment.GetCommandLineArgs())
            {
                TzUpdateMode findMode = this.FindModeAttribute(commandParam);
                if (findMode != TzUpdateMode.None)
                {
                    return findMode;
                }
            }
            return TzUpdateMode.None;
        }

        /// <summary>
        /// Finds the mode attribute.
        /// </summary>
        /// <param name="param">The param.</param>
        /// <returns></returns>
        private TzUpdateMode FindModeAttribute(string param)
        {
            // Starts at numeric value 1, so the enum value 0 is never matched; this assumes the
            // values run 0, 1, 2 … in order.
            for (int i = 1; i < Enum.GetValues(typeof(TzUpdateMode)).Length; i++)
            {
                string[] commands = GetEnumText((TzUpdateMode)i);
                foreach (string commandParam in commands)
                {
                    // The text x in the attribute matches the argument "-x"; both sides are
                    // trimmed and compared case-sensitively.
                    if (commandParamMask.Replace(commandArgString, commandParam.Trim()) == param.Trim())
                    {
                        return (TzUpdateMode)i;
                    }
                }
            }
            return TzUpdateMode.None;
        }

        public const string commandParamMask = "-[arg]";
        public const string commandArgString = "[arg]";

        /// <summary>
        /// True when any command-line argument equals "-" followed by one of argEnum's
        /// TzTextAttribute texts. A value without that attribute gets an empty text array and so is
        /// always false.
        /// </summary>
        public static bool IsArgExists(Enum argEnum)
        {
            string[] args = Environment.GetCommandLineArgs();
            string[] commands = GetEnumText(argEnum);

            foreach (string commandParam in args)
            {
                foreach (string commandType in commands)
                {
                    if (commandParamMask.Replace(commandArgString, commandType.Trim()) == commandParam.Trim())
                    {
                        return true;
                    }  
                }
            }

            return false;
        }

        /// <summary>
        /// Fills url, login and pass from arguments shaped like -name="value". Names are matched
        /// through GetValueEnum, unknown names are skipped, and a later argument overrides an
        /// earlier one. Any of the three that never appears stays empty.
        /// </summary>
        private void GetCredentials(ref string url, ref string login, ref string pass)
        {
            url = string.Empty;
            login = string.Empty;
            pass = string.Empty;
            // The pattern allows spaces around '=' and requires the value in double quotes with no
            // quote inside; one argument may hold several such pairs.
            System.Text.RegularExpressions.Regex regex = new System.Text.RegularExpressions.Regex("\\s*-(?<argName>[\\w]+)\\s*=\\s*\\\"(?<value>[^\"]*)\\\"\\s*");

            foreach (string commandParam in Environment.GetCommandLineArgs())
            {
                System.Text.RegularExpressions.MatchCollection matches =
                    regex.Matches(commandParam);

                foreach (System.Text.RegularExpressions.Match match in matches)
                {
                    switch(GetValueEnum(match.Groups["argName"].Value))
                    {
                        case TzValueCommandArg.login:
                            login = match.Groups["value"].Value;
                            break;
                        case TzValueCommandArg.pass:
                            pass = match.Groups["value"].Value;
                            break;
                        case TzValueCommandArg.server:
                            url = match.Groups["value"].Value;
                            break;
                    }

                }
            }

        }

        private TzValueCommandArg GetValueEnum(string argName)
        {
            // Compares the bare name, without the "-" prefix, against each value's texts, skipping
            // numeric value 0; none is returned when nothing matches.
            for (int i = 1; i < Enum.GetValues(typeof(TzValueCommandArg)).Length; i++)
            {
                string[] commands = GetEnumText((TzValueCommandArg)i);
                foreach (string commandParam in commands)
                {
                    if (commandParam.Trim() == argName.Trim())
                    {
                        return (TzValueCommandArg)i;
                    }
                }
            }
            return TzValueCommandArg.none;
        }

        /// <summary>
        /// Inits this instance.
        /// </summary>
        /// <returns></returns>
        public bool Init()
        {
            // The flags come from the command line, read once in the constructor.
            m_action.Init(m_canAutoProcess, m_isRolledBack);

            // Success here means only that the action reports being connected after its Init.
            return m_action.Connected;
        }

        /// <summary>
        /// Starts the current action.
        /// </summary>
        public void StartCurrentAction()
        {
            this.m_action.Begin();
        }

        public void RollbackCurrentAction()
        {
            this.m_action.RollBack();
        }


        /// <summary>
        /// Gets the description of the enumerator elements
        /// </summary>
        /// <param name="enumValue"></param>
        /// <returns></returns>
        public static string GetEnumDescription(Enum enumValue)
        {
            TzDescriptionAttribute attribute = GetAttribute(enumValue, typeof(TzDescriptionAttribute)) as TzDescriptionAttribute;
            if (attribute != null)
            {
                // Resolves the attribute's LocalizationID to localized text; a value without the
                // attribute gives an empty string.
                return TzLocalization.GetLocalization(attribute.LocalizationID).Text;
            }
            return string.Empty;
        }

        /// <summary>
        /// Gets the status string of the enumerator elements
        /// </summary>
        /// <param name="enumValue"></param>
        /// <returns></returns>
        public static string GetStatusString(Enum enumValue)
        {
            TzStatusStringAttribute attribute = GetAttribute(enumValue, typeof(TzStatusStringAttribute)) as TzStatusStringAttribute;
            if (attribute != null)
            {
                return TzLocalization.GetLocalization(attribute.LocalizationID).Text;
            }
            return string.Empty;
        }

        public static Attribute GetAttribute(Enum enumField, System.Type attributType)
        {
            // Looks up the enum field named like the value, then returns the requested attribute
            // or null when the field doesn't carry it.
            System.Reflection.MemberInfo member = enumField.GetType().GetField(enumField.ToString());
            if (Attribute.IsDefined(member, attributType))
            {
                return Attribute
                    .GetCustomAttribute(member, attributType);
            }
            return null;
        }

        public static string[] GetEnumText(Enum enumField)
        {
            TzTextAttribute attribute = GetAttribute(enumField, typeof(TzTextAttribute)) as TzTextAttribute;
            if (attribute != null)
            {
                return attribute.Text;
            }
            // A fresh empty array instead of null, so the matching loops in this class need no
            // null check.
            return new string[0];
        }

        public static string GetModeMessage(Enum enumField)
        {
            TzModeMessageAttribute attribute = GetAttribute(enumField, typeof(TzModeMessageAttribute)) as TzModeMessageAttribute;
            if (attribute != null)
            {
                return attribute.Message;
            }
            return string.Empty;
        }

        /// <summary>
        /// Depth-first: appends the current directory's files to the end of files, then recurses
        /// into each subdirectory. The caller must pass a non-null array, e.g. one with zero
        /// elements. Afterward the provider's CurrentDirectory is left at the last directory
        /// visited.
        /// </summary>
        public static void GetAllFilesFromDir(ITzUpdateFileProvider fileProvider, string currentDirectory, ref TzFileInfo[] files)
        {
            fileProvider.CurrentDirectory = currentDirectory;
            TzFileInfo[] currentFiles = fileProvider.GetFileList();
            // The array grows by one Array.Resize per directory, and the new files fill the slots
            // just added at the end.
            Array.Resize(ref files, files.Length + currentFiles.Length);
            
            for (int i = 0; i < currentFiles.Length; i++)
            {
                files[files.Length - currentFiles.Length + i] = currentFiles[i];
            }

            // The subdirectory list is taken once, before the recursive calls move
            // CurrentDirectory, and each path is built from the currentDirectory parameter rather
            // than from provider state.
            foreach (string directory in fileProvider.GetDirectoryList())
            {
                GetAllFilesFromDir(fileProvider, fileProvider.Combine(currentDirectory, directory), ref files);
            }
        }

        /// <summary>
        /// Gets all directiries from dir.
        /// </summary>
        /// <param name="fileProvider">The file provider.</param>
        /// <param name="currentDirectory">The current directory.</param>
        /// <param name="dirs">The dirs.</param>
        public static void GetAllDirectoriesFromDir(ITzUpdateFileProvider fileProvider, string currentDirectory, ref string[] dirs)
        {
            // Collects full paths (currentDirectory combined with each name) for this level, then
            // recurses, so each level's directories come before their descendants.
            fileProvider.CurrentDirectory = currentDirectory;
            string[] currentDirs = fileProvider.GetDirectoryList();
            Array.Resize(ref dirs, dirs.Length + currentDirs.Length);
            
            for (int i = 0; i < currentDirs.Length; i++)
            {
                dirs[dirs.Length - currentDirs.Length + i] = fileProvider.Combine(currentDirectory, currentDirs[i]);
            }

            foreach (string directory in currentDirs)
            {
                GetAllDirectoriesFromDir(fileProvider, fileProvider.Combine(currentDirectory, directory), ref dirs);
            }
        }

        /// <summary>
        /// Gets the directories from dir.
        /// </summary>
        /// <param name="fileProvider">The file provider.</param>
        /// <param name="currentDirectory">The current directory.</param>
        /// <param name="dirs">The dirs.</param>
        public static void GetDirectoriesFromDir(ITzUpdateFileProvider fileProvider, string currentDirectory, ref string[] dirs)
        {
            // One level only: appends the combined paths of currentDirectory's direct
            // subdirectories to dirs, with no recursion.
            fileProvider.CurrentDirectory = currentDirectory;
            string[] currentDirs = fileProvider.GetDirectoryList();
            Array.Resize(ref dirs, dirs.Length + currentDirs.Length);

            for (int i = 0; i < currentDirs.Length; i++)
            {
                dirs[dirs.Length - currentDirs.Length + i] = fileProvider.Combine(currentDirectory, currentDirs[i]);
            }
        }

        /// <summary>
        /// Removes all directories from dir.
        /// </summary>
        /// <param name="fileProvider">The file provider.</param>
        /// <param name="currentDirectory">The current directory.</param>
        /// <param name="deleteInit">if set to <c>true</c> the current directory is deleted too.</param>
        public static void RemoveAllDirectoriesFromDir(ITzUpdateFileProvider fileProvider, string currentDirectory,bool deleteInit)
        {
            // Deletes bottom-up: each subdirectory is emptied and removed before this directory's
            // own files are deleted.
            fileProvider.CurrentDirectory = currentDirectory;
            //Delete sub dirs with files
            foreach (string directory in fileProvider.GetDirectoryList())
            {
                // The recursive call below runs RemoveFilesFromDir again on the same directory
                // before deleting it.
                RemoveFilesFromDir(fileProvider, fileProvider.Combine(currentDirectory,directory));
                RemoveAllDirectoriesFromDir(fileProvider, fileProvider.Combine(currentDirectory, directory),true);
            }
            //Delete files
            RemoveFilesFromDir(fileProvider, currentDirectory);
            
            //Delete current dir if need
            if (deleteInit)
            {
                // Reset because the recursive calls left CurrentDirectory at the last child;
                // DeleteDirectory takes no argument and acts on the current directory.
                fileProvider.CurrentDirectory = currentDirectory;
                fileProvider.DeleteDirectory();
            }
        }

        /// <summary>
        /// Removes all files from dir.
        /// </summary>
        /// <param name="fileProvider">The file provider.</param>
        /// <param name="currentDirectory">The current directory.</param>
        public static void RemoveFilesFromDir(ITzUpdateFileProvider fileProvider, string currentDirectory)
        {
            // After the first deletion CurrentDirectory follows each file's ParentDirectory, so
            // DeleteFile gets just the file name.
            fileProvider.CurrentDirectory = currentDirectory;

            foreach (TzFileInfo file in fileProvider.GetFileList())
            {
                fileProvider.CurrentDirectory = file.ParentDirectory;
                fileProvider.DeleteFile(file.Name);
            }
        }

        /// <summary>
        /// Checks the directory.
        /// </summary>
        /// <param name="provider">The provider.</param>
        /// <param name="initDir">The init dir.</param>
        /// <param name="directory">The directory.</param>
        /// <param name="autoCreate">if set to <c>true</c> [auto create].</param>
        /// <returns></returns>
        public static bool CheckDirectory(ITzUpdateFileProvider provider, string initDir, string directory,bool autoCreate)
        {
            // Walks a relative path one segment at a time, checking that each segment exists under
            // initDir and creating it when autoCreate is set. A single leading separator is
            // dropped first.
            if (directory.StartsWith("\\") || directory.StartsWith("/"))
                directory = directory.Remove(0, 1);

            provider.CurrentDirectory = initDir;
            // First segment of the path, e.g. "a" for "a/b/c".
            string findDir = GetRootDirectory(directory);
            string[] dirs = provider.GetDirectoryList();
            bool isExist = false;

            foreach (string dir in dirs)
            {
                if (dir.Trim() == findDir.Trim())
                {
                    isExist = true;
                    break;
                }
            }

            // A missing segment is created by moving CurrentDirectory to the new path, then
            // calling CreateDirectory.
            if (!isExist & autoCreate)
            {
                provider.CurrentDirectory = provider.Combine(initDir, findDir);
                provider.CreateDirectory();
            }

            // For the last segment the result is whether that segment existed before this call,
            // even if it has just been created.
            if (directory.Trim() == findDir.Trim())
                return isExist;

            // Recurses into initDir/segment with the rest of the path; for "a/b" the rest is "/b",
            // whose leading separator the next call strips.
            return CheckDirectory(provider, provider.Combine(initDir, findDir), directory.Remove(0, findDir.Length), autoCreate);
        }

        /// <summary>
        /// Gets the root directory.
        /// </summary>
        /// <param name="directory">The directory.</param>
        /// <returns></returns>
        private static string GetRootDirectory(string directory)
        {
            // Repeatedly takes Path.GetDirectoryName until it is empty, which yields the first
            // segment: "a/b/c" goes to "a/b", then to "a", and "a" is returned.
            if (directory.StartsWith("\\") || directory.StartsWith("/"))
                directory = directory.Remove(0, 1);

            if (Path.GetDirectoryName(directory).Trim() == string.Empty)
                return directory;

            return TzUpdateManager.GetRootDirectory(Path.GetDirectoryName(directory).Trim());
        }

        /// <summary>
        /// Gets the provider.
        /// </summary>
        /// <param name="providerSettings">The provider settings.</param>
        /// <returns></returns>
        public static ITzUpdateFileProvider GetProvider(TzFileProviderSettings providerSettings)
        {
            // The provider type is an enum whose TzFileProviderAttribute builds the provider from
            // the settings.
            return (GetAttribute(providerSettings.ProviderType, typeof(TzFileProviderAttribute)) as TzFileProviderAttribute).GetFileProvider(providerSettings);
        }

        public static void WriteLog(String message)
        {
            // Locks on the shared log manager so log calls from different threads, such as copy
            // retries, don't interleave.
            lock (m_logManager)
            {
                m_logManager.WriteLog(new TzLogItem(message, string.Empty, false));
            }
        }

        public static void WriteLogSeparator()
        {
            WriteLog(Environment.NewLine + "--------------------------------------------------------------------------");
        }

        public static void WriteLogWithDate(string message)
        {
            lock (m_logManager)
            {
                // Differs from WriteLog only in passing true as the third TzLogItem argument.
                m_logManager.WriteLog(new TzLogItem(message, string.Empty, true));
            }
        }
    }
}

/*
 * Static file-system helpers: recursive copy and delete of folders, clearing of temp directories,
 * instance path building, and upkeep of the shared localization folder. That upkeep covers copying
 * with a ".bak" backup, moving aside JSON files at or below a minimum version, and deleting the
 * folder. Errors are handled in different ways: DeleteDirectory can rethrow, ClearDirectory
 * returns -1, and the localization methods log through TzTypesSettings.LogException.
 */
using System;
using System.IO;
using System.Text;
using static IxtaVik.TzFileUtils;

namespace IxtaVik
{
    public static class TzFileUtils
    {
        /// <summary>
        /// Deserialization target that picks only the version field from a localization JSON file.
        /// </summary>
        public class LocLanguageVer
        {
            public string version
            {
                get;
                set;
            }
        }

        /// <summary>
        /// Copies files first and then recurses into subfolders. File.Copy is called without
        /// overwrite, so a file that already exists at the destination throws and stops the copy.
        /// </summary>
        public static void CopyFolder(string sourceFolder, string destFolder)
        {
            if (!Directory.Exists(destFolder))
                Directory.CreateDirectory(destFolder);
            string[] files = Directory.GetFiles(sourceFolder);
            foreach (string file in files)
            {
                string name = Path.GetFileName(file);
                string dest = Path.Combine(destFolder, name);
                File.Copy(file, dest);
            }
            string[] folders = Directory.GetDirectories(sourceFolder);
            foreach (string folder in folders)
            {
                string name = Path.GetFileName(folder);
                string dest = Path.Combine(destFolder, name);
                CopyFolder(folder, dest);
            }
        }

        /// <summary>
        /// Files are deleted one by one before the recursive Directory.Delete. Subfolders are
        /// deleted with exceptions on, so an error inside them reaches this call's catch and is
        /// rethrown only if throwExceptions is set.
        /// </summary>
        public static void DeleteDirectory(string directory, bool throwExceptions = true)
        {
            try
            {
                if (!Directory.Exists(directory)) return;
                string[] files = Directory.GetFiles(directory);
                foreach (string file in files)
                    TzUtils.DeleteFile(file, false);

                string[] directories = Directory.GetDirectories(directory);
                foreach (string folder in directories)
                    DeleteDirectory(folder);

                Directory.Delete(directory, true);
            }
            catch (Exception ex)
            {
                if (throwExceptions) throw ex;
            }
        }

        public static String GetInstanceAppPath(String instanceName)
        {
            return Path.Combine(TzTypesSettings.GetCommonAppDirectory(instanceName), "App");
        }

        public static String GetInstanceServerPath(String instanceName)
        {
            return Path.Combine(GetInstanceAppPath(instanceName), "OBBENIX Server.exe");
        }

        /// <summary>
        /// Clears both temp roots completely and removes each root if it ends up empty; the result
        /// codes are ignored.
        /// </summary>
        public static void ClearTemp()
        {
            String[] tempDirs = new string[] {TzTypesSettings.GetTempRoot(false), TzTypesSettings.GetCommonTempRoot(false)};
            foreach (String tempDir in tempDirs)
            {
                ClearDirectory(tempDir, null, true);
            }
        }

        /// <summary>
        /// Returns 0 when the directory does not exist, 1 when clearing finishes and -1 when
        /// anything throws. Files are always deleted; the mask filters only subfolder names, as a
        /// substring that ignores case. For example, mask "tmp" removes "Job_Tmp1" but keeps
        /// "cache".
        /// </summary>
        public static Int32 ClearDirectory(string directory, String mask = null, Boolean deleteIfEmpty = false)
        {
            try
            {
                if (!Directory.Exists(directory)) return 0;
                string[] files = Directory.GetFiles(directory);
                foreach (string file in files)
                    TzUtils.DeleteFile(file, false);

                string[] directories = Directory.GetDirectories(directory);
                foreach (string folder in directories)
                    if (mask == null || Path.GetFileName(folder).Contains(mask, StringComparison.OrdinalIgnoreCase))
                    {
                        DeleteDirectory(folder);
                    }

                if (deleteIfEmpty)
                {
                    // The existence check is repeated before the folder is counted and deleted.
                    if (!Directory.Exists(directory)) return 0;
                    // Any remaining subfolder that did not match the mask, or any file that could
                    // not be deleted, keeps the directory in place.
                    if (Directory.GetFiles(directory).Length + Directory.GetDirectories(directory).Length == 0)
                    {
                        Directory.Delete(directory, true);
                    }
                }
                return 1;
            }
            catch
            {
                return -1;
            }
        }

        public static void CopyLocalization()
        {
            try
            {
                // The current shared folder is kept as "<path>.bak" by deleting the old backup,
                // copying the folder and then deleting it. The fresh copy from LocalizationPath
                // then lands in an empty place.
                if (Directory.Exists(TzTypesSettings.CommonLocalizationPath))
                {
                    DeleteDirectory(TzTypesSettings.CommonLocalizationPath + ".bak");
                    CopyFolder(TzTypesSettings.CommonLocalizationPath, TzTypesSettings.CommonLocalizationPath + ".bak");
                    DeleteDirectory(TzTypesSettings.CommonLocalizationPath);
                }

                // If any earlier step throws, the rest is skipped and only a log entry remains.
                CopyFolder(TzTypesSettings.LocalizationPath, TzTypesSettings.CommonLocalizationPath);
            }
            catch (Exception ex)
            {
                TzTypesSettings.LogException("LocLanguage.CopyLocalization", ex);
            }
        }

        public static void BackupLocalization(String minVersion)
        {
            try
            {
                if (!Directory.Exists(TzTypesSettings.CommonLocalizationPath))
                    return;
                // Only top-level *.json files are checked.
                foreach (var file in Directory.GetFiles(TzTypesSettings.CommonLocalizationPath, "*.json", SearchOption.TopDirectoryOnly))
                {
                    // Any error with a single file, such as a bad version string, skips only that
                    // file.
                    try
                    {
                        String fileContent = File.ReadAllText(file, Encoding.UTF8);

                        // Everything between the first '[' and the last ']' is cut out, so only
                        // the top-level fields are parsed. For example,
                        // {"version":"1.2","items":[...]} becomes {"version":"1.2","items":[]}. A
                        // file without '[' makes Substring throw, which skips that file.
                        var start = fileContent.IndexOf('[');
                        var end = fileContent.LastIndexOf(']');
                        fileContent = fileContent.Substring(0, start + 1) + fileContent.Substring(end);

                        LocLanguageVer locLang = new ObbenixObjectSerializer().Deserialize(fileContent, typeof(LocLanguageVer)) as LocLanguageVer;
                        // A file that parses to null, or whose version is at or below minVersion,
                        // is moved aside. For example, version 1.2 with minVersion 1.3 is
                        // replaced, and 1.4 is kept.
                        if (locLang == null || new Version(locLang.version) <= new Version(minVersion))
                        {
                            TzUtils.CreateDirectory(TzTypesSettings.CommonLocalizationBakPath, true);
                            String fileName = Path.GetFileName(file);
                            // The backup name is the file stem, a local timestamp in
                            // yyyyMMddHHmmss format and ".json.bak", so repeated runs do not
                            // collide at second resolution.
                            String bakFileName = String.Format("{0}.{1:yyyyMMddHHmmss}.json.bak", Path.GetFileNameWithoutExtension(fileName), DateTime.Now);
                            File.Move(file, Path.Combine(TzTypesSettings.CommonLocalizationBakPath, bakFileName));

                            String newFilePath = Path.Combine(TzTypesSettings.LocalizationPath, fileName);
                            // When LocalizationPath has no file of that name, the shared folder is
                            // left without it.
                            if (File.Exists(newFilePath))
                                File.Copy(newFilePath, Path.Combine(TzTypesSettings.CommonLocalizationPath, fileName), true);
                        }
                    }
                    catch
                    {
                    }
                }
            }
            catch (Exception ex)
            {
                TzTypesSettings.LogException("LocLanguage.BackupLocalization", ex);
            }
        }

        /// <summary>
        /// DeleteDirectory rethrows by default, so failures end up in the log here.
        /// </summary>
        public static void DeleteLocalization()
        {
            try
            {
                DeleteDirectory(TzTypesSettings.CommonLocalizationPath);
            }
            catch (Exception ex)
            {
                TzTypesSettings.LogException("LocLanguage.DeleteLocalization", ex);
            }
        }

    }
}

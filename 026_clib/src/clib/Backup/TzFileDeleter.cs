/*
 * Removes aged backup files beneath the backup path held by the supplied TzXMLWizard, following
 * the rules in a TzFileDeleterSettings object. Execute resets the two counters and starts a
 * depth-first walk at that path. In each folder, the matching old files are deleted first, then
 * each subfolder is processed the same way, and finally, if empty folders are to be removed, the
 * folder itself is deleted once it has no files or subfolders left. The starting folder is never
 * removed. Every attempted deletion is logged through the wizard, and a failure is logged and
 * skipped instead of stopping the walk.
 */
using System;
using System.IO;
using IxtaVik;

namespace TelbeNix
{
    public class TzFileDeleter
    {
        private TzFileDeleterSettings m_settings;
        /// <summary>
        /// Supplies both the root path, through its Settings, and the log that receives every
        /// message.
        /// </summary>
        private TzXMLWizard m_xmlWizard;
        private int m_deletedFilesCount;
        private int m_deletedFoldersCount;

        /// <summary>
        /// ConstructorEx
        /// </summary>
        /// <param name="settings">TzFileDeleterSettings</param>
        /// <param name="xmlWizard">TzXMLWizard</param>
        public TzFileDeleter(TzFileDeleterSettings settings, TzXMLWizard xmlWizard)
        {
            m_settings = settings;
            m_xmlWizard = xmlWizard;
        }

        /// <summary>
        /// DeletedFilesCount
        /// </summary>
        public int DeletedFilesCount
        {
            get { return m_deletedFilesCount; }
        }

        /// <summary>
        /// DeletedFoldersCount
        /// </summary>
        public int DeletedFoldersCount
        {
            get { return m_deletedFoldersCount; }
        }

        /// <summary>
        /// Execute
        /// </summary>
        public void Execute()
        {
            // The counters reset on each run, so the properties report only the latest Execute.
            m_deletedFilesCount = 0;
            m_deletedFoldersCount = 0;

            //User can't delete root backup folder with settings.
            ClearFolder(m_xmlWizard.Settings.BackupPath, true);
        }

        /// <summary>
        /// ClearFolder
        /// </summary>
        /// <param name="folderPath">folderPath</param>
        /// <param name="isFirst">isFirst</param>
        private void ClearFolder(string folderPath, bool isFirst)
        {
            this.DeleteFiles(folderPath);
            this.DeleteFolders(folderPath);

            // Checked after the children are handled, which makes removal bottom-up: if root/a/b
            // holds only old matching files, b is emptied and deleted, then a has nothing left and
            // is deleted too, while root is kept because isFirst is true. GetDirectories and
            // GetFiles here ignore the mask, so a folder holding any unmatched or recent file
            // stays.
            if (m_settings.DeleteEmptyFolders && !isFirst && Directory.GetDirectories(folderPath).Length == 0 && Directory.GetFiles(folderPath).Length == 0)
            {
                this.DeleteFolder(folderPath);
            }
        }

        /// <summary>
        /// DeleteFiles
        /// </summary>
        /// <param name="folder">folder</param>
        private void DeleteFiles(string folder)
        {
            string[] masks = m_settings.FileMask.Split(';');
            if (masks.Length == 0)
            {
                masks = new string[] { "*.*" };
            }

            foreach (string mask in masks)
            {
                // An empty mask segment, such as the one after the trailing semicolon in "*.xml;",
                // searches "*.*". Each mask runs its own GetFiles after the earlier masks have
                // deleted their matches, so a file matched by two masks is found again only if its
                // first deletion failed.
                foreach (string filePath in Directory.GetFiles(folder, string.Equals(mask, string.Empty) ? "*.*" : mask))
                {
                    FileInfo file = new FileInfo(filePath);

                    // Age counts calendar days between today's date and the last-write date,
                    // ignoring times: with DeleteFileAge 360, a file last written 360 days ago at
                    // 23:59 is deleted, and one written 359 days ago is kept.
                    if (DateTime.Today.Subtract(file.LastWriteTime.Date).TotalDays >= (double)m_settings.DeleteFileAge)
                    {
                        DeleteFile(file);
                    }
                }
            }
        }

        /// <summary>
        /// DeleteFolders
        /// </summary>
        /// <param name="folder">folder</param>
        private void DeleteFolders(string folder)
        {
            foreach (string dirPath in Directory.GetDirectories(folder))
            {
                ClearFolder(dirPath, false);
            }
        }

        /// <summary>
        /// DeleteFile
        /// </summary>
        /// <param name="file">file</param>
        private void DeleteFile(FileInfo file)
        {
            // Without DeleteReadOnly the attribute stays set and File.Delete throws, which lands
            // in the catch below and is logged as a failure.
            if (file.IsReadOnly && m_settings.DeleteReadOnly)
            {
                file.IsReadOnly = false;
            }

            try
            {
                // Logged before the attempt, so a failed deletion shows this line followed by the
                // failure lines; the counter moves only after File.Delete returns.
                m_xmlWizard.LogMessage(TzLocalization.CreateText(281734, "Delete file: ") + file.FullName);

                File.Delete(file.FullName);
                m_deletedFilesCount++;
            }
            catch (Exception ex)
            {
                m_xmlWizard.LogMessage(TzLocalization.CreateText(281735, "Can't delete file : ") + file.FullName);
                m_xmlWizard.LogMessage(ex.Message);
                m_xmlWizard.LogMessage(Environment.NewLine + Environment.NewLine);
            }
        }

        /// <summary>
        /// DeleteFolder
        /// </summary>
        /// <param name="dirPath">dirPath</param>
        private void DeleteFolder(string dirPath)
        {
            try
            {
                m_xmlWizard.LogMessage(TzLocalization.CreateText(281736, "Delete folder: ") + dirPath);

                // A non-recursive delete: it throws if anything appeared in the folder after the
                // emptiness check, and that case is logged and skipped.
                Directory.Delete(dirPath);
                m_deletedFoldersCount++;
            }
            catch (Exception ex)
            {
                m_xmlWizard.LogMessage(TzLocalization.CreateText(281737, "Can't delete folder : ") + dirPath);
                m_xmlWizard.LogMessage(ex.Message);
                m_xmlWizard.LogMessage(Environment.NewLine + Environment.NewLine);
            }
        }
    }
}

/*
 * Backs up and restores single update files as one-entry zip archives held in memory, moving bytes
 * between two file providers. ZipFile reads the item's file from the source provider, compresses
 * it, and writes it to the target under the same name plus ".tzbackup". UnZipFile reads the item's
 * file from the source as an archive and writes its first entry to the target under the entry's
 * own name, after CheckEntryName vets it. Both methods first point each provider at the given
 * directory, since providers keep the current directory as state. When a handler is given, each
 * raises Begin (0) and End (100) events around the work.
 */
using System;
using System.IO;
using IxtaVik;
using ICSharpCode.SharpZipLib.Zip;
using TelbeNix;

namespace EvriFen
{
    public class TzUpdateArchiveManager
    {
        /// <summary>
        /// Deflate level on SharpZipLib's 0–9 scale.
        /// </summary>
        public const int    CopressionLevel =    6;

        public static Boolean ZipFile(TzUpdateItemActionEventHandler OnAction, ITzUpdateFileProvider sourceProvider, string sourceProviderInitDir,
            ITzUpdateFileProvider tagretProvider, string tagretProviderInitDir, TzUpdateItem item)
        {
            

                if (OnAction != null)
                    OnAction(new UpdateItemEventsArgs(item, TzItemActionKind.Backup, TzItemActionMode.Begin, 0));


                sourceProvider.CurrentDirectory = sourceProviderInitDir;
                tagretProvider.CurrentDirectory = tagretProviderInitDir;

                MemoryStream fileStream = null;
                ZipOutputStream zipOutStream = null;


                Boolean result = false;

                try
                {
                    byte[] fileBuffer = sourceProvider.ReadStream(item.FileName);

                    fileStream = new MemoryStream();
                    zipOutStream = new ZipOutputStream(fileStream);

                    zipOutStream.SetLevel(CopressionLevel);

                    ZipEntry fileEntry = new ZipEntry(item.FileName);
                   
                    zipOutStream.PutNextEntry(fileEntry);
                    zipOutStream.Write(fileBuffer, 0, fileBuffer.Length);
                    // Finish writes the archive's trailing directory; calling ToArray before it
                    // would yield an incomplete zip.
                    zipOutStream.Finish();

                    // For example, "a.dll" is stored as "a.dll.tzbackup".
                    tagretProvider.WriteStream(item.FileName + ".tzbackup", fileStream.ToArray());
                    result = true;
                }
                catch (TzUpdateCancelationException)
                {
                    // There is no other catch, so any failure propagates after the finally block
                    // and the End event is not raised.
                    throw;
                }
                finally
                {
                    // Runs on both success and failure, closing the zip stream before its
                    // underlying memory stream.
                    if (zipOutStream != null)
                    {
                        zipOutStream.Close();
                        zipOutStream = null;
                    }

                    if (fileStream != null)
                    {
                        fileStream.Close();
                        fileStream = null;
                    }
            
                }

                if (OnAction != null)
                    OnAction(new UpdateItemEventsArgs(item, TzItemActionKind.Backup, TzItemActionMode.End, 100));

                return result;
        }

        public static void UnZipFile(TzUpdateItemActionEventHandler OnAction, ITzUpdateFileProvider sourceProvider, string sourceProviderInitDir,
            ITzUpdateFileProvider tagretProvider, string tagretProviderInitDir, TzUpdateItem item)
        {
            if (OnAction != null)
                OnAction(new UpdateItemEventsArgs(item, TzItemActionKind.Restore, TzItemActionMode.Begin, 0));

            sourceProvider.CurrentDirectory = sourceProviderInitDir;
            tagretProvider.CurrentDirectory = tagretProviderInitDir;


            

            MemoryStream archiveStream = null;
            MemoryStream fileStream = null;
            ZipInputStream zipInputStream = null;

            try
            {
                archiveStream = new MemoryStream(sourceProvider.ReadStream(item.FileName));
                zipInputStream = new ZipInputStream(archiveStream);
                // Only the first entry is read; any further entries are ignored.
                ZipEntry fileEntry = zipInputStream.GetNextEntry();
                // Checked before any write so the target name stays inside the target directory:
                // "lib/x.dll" passes, while "../x.dll" throws.
                string entryName = CheckEntryName(fileEntry.Name);
                
                // Initial capacity comes from the entry's declared size; the stream grows if more
                // bytes arrive.
                fileStream = new MemoryStream((int)fileEntry.Size);

                int size = 0;
                byte[] buffer = new byte[1024];

                do
                {
                    // Reads in 1024-byte chunks until Read returns 0; a 2500-byte entry takes
                    // 1024, 1024 and 452, then 0.
                    size = zipInputStream.Read(buffer, 0, buffer.Length);
                    if (size > 0)
                        fileStream.Write(buffer, 0, size);
                }
                while (size > 0);

                // Written under the name stored in the archive, not under item.FileName.
                tagretProvider.WriteStream(entryName, fileStream.ToArray());
                
            }
            finally
            {
                if (zipInputStream != null)
                {
                    zipInputStream.Close();
                    zipInputStream = null;
                }

                if (archiveStream != null)
                {
                    archiveStream.Close();
                    archiveStream = null;
                }

                if (fileStream != null)
                {
                    fileStream.Close();
                    fileStream = null;
                }
            }
            
            if (OnAction != null)
                OnAction(new UpdateItemEventsArgs(item, TzItemActionKind.Restore, TzItemActionMode.End, 100));
        }

        private static string CheckEntryName(string name)
        {
            // Rejects empty names, names rooted with either slash, and any colon, which covers
            // drive letters such as "C:".
            if (string.IsNullOrEmpty(name) || name.StartsWith("/") || name.StartsWith("\\") || name.IndexOf(':') >= 0)
                throw new InvalidDataException("Invalid entry name in archive: " + name);

            // Splitting on both separators catches "a\..\b" as well as "a/../b".
            foreach (string part in name.Split('/', '\\'))
            {
                if (part == "..")
                    throw new InvalidDataException("Invalid entry name in archive: " + name);
            }

            return name;
        }
    }
}

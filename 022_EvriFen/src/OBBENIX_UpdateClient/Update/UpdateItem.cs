/*
 * Wraps one update entry (a TzUpdateItemAttribute) and moves its file between two
 * ITzUpdateFileProvider instances, either as a direct copy, a zip backup or an unzip restore.
 * Every transfer first runs PrepareToSave. That method points both providers at the item's
 * directory and creates the matching subdirectory under the target root, so the file keeps its
 * position relative to the source root. Copy and BackUp retry failed attempts, log each failure
 * through TzUpdateManager.WriteLog, and turn a thread abort into TzUpdateCancelationException.
 * Progress goes out through the OnAction event. Shared, lazily built image lists are indexed by
 * the numeric item and group type, and CompareTo sorts items by type.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using IxtaVik;
using System.IO;
using System.Threading;

namespace EvriFen
{
    /// <summary>
    /// Update item object for registration and putting in database.
    /// </summary>
    public class TzUpdateItem:IComparable
    {
        /// <summary>
        /// Plain flag with no link to FileVersion; nothing in this class sets it except the
        /// IsVersionChanged setter.
        /// </summary>
        private bool isVersionChanged;

        /// <summary>
        /// Backing data for almost every property below, so the Description, FileVersion and Name
        /// setters write straight into this attribute object.
        /// </summary>
        private TzUpdateItemAttribute m_innerItem;

        /// <summary>
        /// Upper bound on attempts in Copy and BackUp; with copyTryInterval this means up to about
        /// 20 seconds of sleeping before giving up.
        /// </summary>
        private const int copyTryCount = 20;

        /// <summary>
        /// Pause in milliseconds (Thread.Sleep) between failed attempts.
        /// </summary>
        private const int copyTryInterval = 1000;

        /// <summary>
        /// Initializes a new instance of the <see cref="TzUpdateItem"/> class.
        /// </summary>
        /// <param name="updateItem">The inner item.</param>
        public TzUpdateItem(TzUpdateItemAttribute updateItem)
        {
            m_innerItem = updateItem;
        }

        /// <summary>
        /// Gets the inner item.
        /// </summary>
        /// <value>The inner item.</value>
        public TzUpdateItemAttribute InnerItem
        {
            get { return this.m_innerItem; }
        }

        /// <summary>
        /// Gets the file info.
        /// </summary>
        /// <value>The file info.</value>
        public TzFileInfo FileInfo
        {
            get { return m_innerItem.FileInfo; }
        }
        /// <summary>
        /// Gets the type of the update item.
        /// </summary>
        /// <value>The type.</value>
        public TzUpdateItemType Type
        {
            get { return m_innerItem.Type; }
        }

        /// <summary>
        /// Gets or sets the description.
        /// </summary>
        /// <value>The description.</value>
        public string Description
        {
            get { return m_innerItem.Description; }
            set { m_innerItem.Description = value; }
        }

        /// <summary>
        /// Gets or sets the version of the update item file
        /// </summary>
        public Version FileVersion
        {
            get { return m_innerItem.FileVersion; }
            set { m_innerItem.FileVersion = value; }
        }

        /// <summary>
        /// Gets the absolute path to the file.
        /// </summary>
        /// <value>The full path.</value>
        public string FullPath
        {
            get { return m_innerItem.FullPath; }
        }

        /// <summary>
        /// Gets the directory of the file.
        /// </summary>
        /// <value>The directory.</value>
        public string Directory
        {
            get { return m_innerItem.Directory; }
        }

        /// <summary>
        /// Gets the name of the file.
        /// </summary>
        /// <value>The name of the file.</value>
        public string FileName
        {
            get { return m_innerItem.FileName; }
        }

        /// <summary>
        /// Gets or sets the name of the real update item file
        /// </summary>
        public string Name
        {
            get{return m_innerItem.Name;} 
            set{m_innerItem.Name = value;}
        }

        /// <summary>
        /// Gets the index of the group.
        /// </summary>
        /// <value>The index of the group.</value>
        public virtual int GroupIndex
        {
            // The group value is cast to its number, so GroupIndex lines up with GroupImageList
            // only while the group enum's values run 0, 1, 2 … in declaration order.
            get { return (int)m_innerItem.GroupIndex; }
        }

        /// <summary>
        /// Gets the index of the image according to item type.
        /// </summary>
        /// <value>The index of the image.</value>
        public int ImageIndex
        {
            // Works as an index into ImageList because InitImageList adds one image per item-type
            // value, in numeric order starting at 0.
            get { return (int)this.Type; }
        }

        /// <summary>
        /// Gets the type of the group.
        /// </summary>
        /// <value>The type of the group.</value>
        public TzUpdateGroupType UpdateGroup
        {
            get {return m_innerItem.UpdateGroup;}
        }

        /// <summary>
        /// Gets or sets whether the version of the item was changed
        /// </summary>
        public bool IsVersionChanged
        {
            get{return isVersionChanged;}
            set{ isVersionChanged = value;}
        }

        /// <summary>
        /// Determines whether [is similar] [the specified item to compare].
        /// </summary>
        /// <param name="itemToCompare">The item to compare.</param>
        /// <returns></returns>
        public virtual bool IsSimilar(TzUpdateItem itemToCompare)
        {
            // Uses ordinal, case-sensitive string equality on the file name only, so items in
            // different directories with the same name count as similar.
            return this.FileName == itemToCompare.FileName;
        }

        /// <summary>
        /// Occurs when item action in occured
        /// </summary>
        public event TzUpdateItemActionEventHandler OnAction;

        /// <summary>
        /// Convenience overload that always removes an existing target file of the same name first.
        /// </summary>
        public virtual void Copy(TzItemActionKind actionKind,ITzUpdateFileProvider sourceProvider, string sourceProviderInitDir,
            ITzUpdateFileProvider tagretProvider, string targetProviderInitDir)
        {
            Copy(actionKind, sourceProvider, sourceProviderInitDir, tagretProvider, targetProviderInitDir, true);
        }

        public virtual void Copy(TzItemActionKind actionKind, ITzUpdateFileProvider sourceProvider, string sourceProviderInitDir,
            ITzUpdateFileProvider tagretProvider, string targetProviderInitDir, bool deleteExisting)
        {
            // Must run first: it sets both providers' CurrentDirectory, and the read, write and
            // CheckExisting calls below all work relative to those directories.
            PrepareToSave(sourceProvider, sourceProviderInitDir, tagretProvider, targetProviderInitDir);
            if (deleteExisting)
            {
                // Runs once before the retry loop, not on every attempt.
                CheckExisting(tagretProvider);
            }

            int tryCount = 0;
            bool saved = false;
            do
            {
                // The Begin event (0%) is raised again on every retry, so listeners may see
                // several Begin events for one copy.
                if (OnAction != null)
                    OnAction(new UpdateItemEventsArgs(this, actionKind, TzItemActionMode.Begin, 0));

                try
                {
                    // The whole file is read into one byte array and written in a single call; no
                    // Process events are raised on this path.
                    byte[] readedStream = sourceProvider.ReadStream(FileName);
                    tagretProvider.WriteStream(FileName,readedStream);
                    saved = true;
                }
                catch (TzUpdateCancelationException)
                {
                    throw;
                }
                catch (System.Threading.ThreadAbortException)
                {
                    // Cancels the pending abort so the thread keeps running and the caller gets
                    // the update layer's own cancellation exception instead.
                    System.Threading.Thread.ResetAbort();
                    throw new TzUpdateCancelationException();
                }
                catch (Exception exc)
                {
                    // Any other exception only counts as a failed attempt; the message shows the
                    // attempt number starting at 1, e.g. "Try 3 of 20".
                    TzUpdateManager.WriteLog("Copy error. Try " + (tryCount + 1).ToString() + " of " + copyTryCount.ToString() + Environment.NewLine + "Reason: " + exc.Message);
                    saved = false;
                }

                if (!saved)
                {
                    tryCount++;
                    // Sleeps after every failed attempt, including the last, so a total failure
                    // costs 20 × 1000 ms before the exception below.
                    System.Threading.Thread.Sleep(copyTryInterval);
                }
            }
            while (!saved && (tryCount < copyTryCount));

            // Reached only after copyTryCount failures; the localized text is followed directly by
            // the file name.
            if (!saved)
                throw new Exception(TzLocalization.CreateText(275537,"Can't copy file :") + FileName);

            //копирование завершено

            if (OnAction != null)
                OnAction(new UpdateItemEventsArgs(this,actionKind, TzItemActionMode.End, 100));
        }

        /// <summary>
        /// Stream-based path that reports progress in BufferSize chunks, unlike the byte-array copy
        /// in Copy.
        /// </summary>
        private bool SaveStream(TzItemActionKind actionKind, Stream sourceStream, Stream targetStream, long streamLenght)
        {
            return CopyStream(actionKind, sourceStream, targetStream, streamLenght);
        }

        /// <summary>
        /// Copies the stream.
        /// </summary>
        /// <param name="actionKind">Kind of the action.</param>
        /// <param name="sourceStream">The source stream.</param>
        /// <param name="targetStream">The target stream.</param>
        /// <param name="streamLenght">The stream lenght.</param>
        /// <returns></returns>
        private bool CopyStream(TzItemActionKind actionKind,Stream sourceStream, Stream targetStream, long streamLenght)
        {
            try
            {
                // The target stream is disposed when the block ends, and the source stream in the
                // finally below, so this method takes ownership of both streams.
                using (targetStream)
                {
                    //записываем содержимое в поток
                    byte[] buffer = new byte[BufferSize];
                    int currByte;
                    int allByte = 0;

                    do
                    {
                        currByte = sourceStream.Read(buffer, 0, buffer.Length);
                        // Called for every read, including the final zero-byte read, so the last
                        // Process event reports the full total.
                        int percent = GetProcessPercent(streamLenght, currByte, ref allByte);

                        if (OnAction != null)
                            OnAction(new UpdateItemEventsArgs(this, actionKind, TzItemActionMode.Process, (int)percent));

                        // A zero-byte read means end of stream; it is reported but not written,
                        // and it ends the loop.
                        if (currByte != 0)
                            targetStream.Write(buffer, 0, currByte);
                    }
                    while (currByte != 0);
                }
            }
            catch (TzUpdateCancelationException)
            {
                throw;
            }
            catch
            {
                // Any failure other than cancellation is turned into a false result, and the
                // exception is lost.
                return false;
            }
            finally
            {
                // Runs on success, failure and cancellation alike, so the source is always closed
                // here.
                DisposeStream(sourceStream);
            }

            return true;
        }

        private void DisposeStream(Stream stream)
        {
            if (stream != null)
            {
                stream.Close();
                stream.Dispose();
            }
        }

        /// <summary>
        /// Adds the current chunk to the running total held by the caller and returns the share
        /// read so far. Example: fileSize 4096 with reads of 1024 gives 25, 50, 75, 100. A fileSize
        /// of 0 always yields 100.
        /// </summary>
        public static int GetProcessPercent(long fileSize, int currByte, ref int readedByte)
        {
            readedByte += currByte;
            if (fileSize == 0)
                return 100;

            // Multiplying by the long 100L keeps the product from overflowing int for files larger
            // than about 21 MB.
            return (int)(readedByte * 100L / fileSize);
        }
        /// <summary>
        /// Gets the relative path.
        /// </summary>
        /// <param name="initPath">The init path.</param>
        /// <param name="absolutePath">The absolute path.</param>
        /// <returns></returns>
        public static string GetRelativePath(string initPath, string absolutePath)
        {
            // Strips initPath's characters off the front of absolutePath for as long as they
            // match, with '\\' and '/' treated as equal. Example: initPath "C:\\App" and
            // absolutePath "C:/App/Bin": the seven matching characters are removed, leaving
            // "/Bin", which becomes "Bin" below. Comparison is case-sensitive.
            for (int i=0;i<initPath.Length;i++)
            {
                // Stop at the first character that differs, unless both characters are path
                // separators of either kind.
                if (initPath[i] != absolutePath[0]
                    && ((initPath[i].ToString() != "\\" && initPath[i].ToString() != "/")
                    || (absolutePath[0].ToString() != "\\" && absolutePath[0].ToString()!="/")))
                    break;

                absolutePath = absolutePath.Remove(0, 1);

                // Ends early when absolutePath is used up, e.g. when both paths are equal, giving
                // an empty result.
                if (absolutePath.Length == 0)
                    break;
            }

            // Removes one leading separator left over from the shared prefix, so the result can be
            // joined to another root.
            if (absolutePath.StartsWith("\\") || absolutePath.StartsWith("/"))
                absolutePath = absolutePath = absolutePath.Remove(0, 1);

            return absolutePath;
        }

        /// <summary>
        /// Zips the item into the target through TzUpdateArchiveManager.ZipFile using the same
        /// retry policy as Copy. A false return counts as a failure just like an exception.
        /// OnAction is handed to the archiver, which is left to raise any progress events.
        /// </summary>
        public virtual void BackUp(ITzUpdateFileProvider sourceProvider, string sourceProviderInitDir, ITzUpdateFileProvider tagretProvider, string targetProviderInitDir)
        {
            PrepareToSave(sourceProvider, sourceProviderInitDir, tagretProvider, targetProviderInitDir);

            int tryCount = 0;
            bool saved = false;
            do
            {
                try
                {
                    // Both providers' CurrentDirectory were set by PrepareToSave: the source to
                    // the item's directory, the target to the mirrored subdirectory.
                    saved = TzUpdateArchiveManager.ZipFile(OnAction, sourceProvider, sourceProvider.CurrentDirectory,
                        tagretProvider, tagretProvider.CurrentDirectory, this);
                }
                catch (TzUpdateCancelationException)
                {
                    throw;
                }
                catch(ThreadAbortException)
                {
                    Thread.ResetAbort();
                    throw new TzUpdateCancelationException();
                }
                catch (Exception exc)
                {
                    TzUpdateManager.WriteLog("Backup error. Try " + (tryCount + 1).ToString() + " of " + copyTryCount.ToString() + Environment.NewLine + "Reason: " + exc.Message);
                    saved = false;
                }

                if (!saved)
                {
                    tryCount++;
                    System.Threading.Thread.Sleep(copyTryInterval);
                }
            }
            while (!saved && (tryCount<copyTryCount));

            if (!saved)
                throw new Exception(TzLocalization.CreateText(275537,"Can't copy file :")+ FileName);

        }

        /// <summary>
        /// Checks the existing.
        /// </summary>
        /// <param name="provider">The provider.</param>
        private void CheckExisting(ITzUpdateFileProvider provider)
        {
            // Lists the target provider's current directory and deletes the first file whose name
            // equals the item's FileInfo.Name; later duplicates are left alone.
            foreach (TzFileInfo existFile in provider.GetFileList())
            {
                if (existFile.Name == this.FileInfo.Name)
                {
                    provider.DeleteFile(existFile.Name);
                    break;
                }
            }
        }

        /// <summary>
        /// Unzips without any retry loop, so any exception from UnZipFile goes straight to the
        /// caller.
        /// </summary>
        public virtual void Restore(ITzUpdateFileProvider sourceProvider, string sourceProviderInitDir, ITzUpdateFileProvider tagretProvider, string targetProviderInitDir)
        {
            PrepareToSave(sourceProvider, sourceProviderInitDir, tagretProvider, targetProviderInitDir);

            TzUpdateArchiveManager.UnZipFile(OnAction,sourceProvider, sourceProvider.CurrentDirectory,
                tagretProvider, tagretProvider.CurrentDirectory, this);
        }



        /// <summary>
        /// Prepares to save.
        /// </summary>
        private void PrepareToSave(ITzUpdateFileProvider sourceProvider, string sourceProviderInitDir, ITzUpdateFileProvider tagretProvider, string targetProviderInitDir)
        {
            // Both init directories are set first because GetDirectoriesFromDir and CheckDirectory
            // below start from the target's root.
            sourceProvider.CurrentDirectory = sourceProviderInitDir;
            tagretProvider.CurrentDirectory = targetProviderInitDir;
            // Path of the item's directory relative to the source root, e.g. source root "C:\\App"
            // and Directory "C:\\App\\Bin" give "Bin".
            string itemRelativePath = GetRelativePath(sourceProviderInitDir,Directory);
            sourceProvider.CurrentDirectory = this.Directory;

            //Check catch directory
            string[] existDir = new string[0];
            TzUpdateManager.GetDirectoriesFromDir(tagretProvider, tagretProvider.CurrentDirectory, ref existDir);
            // An empty relative path means the item sits in the source root, so the target root
            // itself is used and nothing needs creating.
            bool isContain =(itemRelativePath==string.Empty)? true:false;

            foreach (string dir in existDir)
            {
                // Only the target root's immediate subdirectories are checked, so a nested path
                // such as "Bin\\x" never matches here and is passed to CheckDirectory, which
                // creates only the missing levels.
                if (GetRelativePath(targetProviderInitDir, dir) == itemRelativePath)
                {
                    isContain = true;
                    break;
                }
            }
            if (!isContain)
                TzUpdateManager.CheckDirectory(tagretProvider, targetProviderInitDir, itemRelativePath, true);

            // The target's working directory becomes the mirrored location, e.g. target root
            // "D:\\Backup" with "Bin" gives "D:\\Backup\\Bin".
            tagretProvider.CurrentDirectory = tagretProvider.Combine(targetProviderInitDir,itemRelativePath);
        }

        /// <summary>
        /// Gets the relative directory.
        /// </summary>
        /// <param name="intiDir">The init dir.</param>
        /// <returns></returns>
        public string GetRelativeDirectory(string intiDir)
        {
            return GetRelativePath(intiDir, this.Directory);
        }

        /// <summary>
        /// Chunk size, in bytes, used by CopyStream.
        /// </summary>
        public const int BufferSize = 1024;

        private static ImageList m_imageList;
        
        /// <summary>
        /// Gets the image list.
        /// </summary>
        /// <value>The image list.</value>
        public static ImageList ImageList
        {
            get
            {
                // Built on the first access and then shared by every caller in the process.
                if (m_imageList == null)
                    InitImageList();
                return m_imageList;
            }
        }

        private static ImageList m_groupImageList;
        
        /// <summary>  
        /// Gets the group image list.
        /// </summary>
        /// <value>The group image list.</value>
        public static ImageList GroupImageList
        {
            get
            {
                if (m_groupImageList == null)
                    InitGroupImageList();
                return m_groupImageList;
            }
        }

        /// <summary>
        /// Inits the group image list.
        /// </summary>
        private static void InitGroupImageList()
        {
            m_groupImageList = new ImageList();

            m_groupImageList.ImageSize = new System.Drawing.Size(40, 40);
            m_groupImageList.ColorDepth = ColorDepth.Depth24Bit;

            // Adds one image per enum value, casting the index 0 … Length-1 to the enum, so image
            // i belongs to the group type whose numeric value is i.
            for (int i = 0; i < Enum.GetValues(typeof(TzUpdateGroupType)).Length; i++)
            {
                TzStringAttribute stringType = TzUpdateManager.GetAttribute((TzUpdateGroupType)i, typeof(TzStringAttribute)) as TzStringAttribute;
                // The manifest resource name is built from the value's TzStringAttribute text
                // under the GroupTypeImages folder.
                string sourcePath = "EvriFen.Resources.GroupTypeImages." + stringType.Text;
                System.Drawing.Bitmap source = new System.Drawing.Bitmap(System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream(sourcePath));
                m_groupImageList.Images.Add(source);
            }
        }

        /// <summary>
        /// Inits the image list.
        /// </summary>
        private static void InitImageList()
        {
            m_imageList = new ImageList();
            m_imageList.ImageSize = new System.Drawing.Size(40, 40);
            m_imageList.ColorDepth = ColorDepth.Depth24Bit;

            // Same layout as the group list: image i belongs to the item type with numeric value
            // i, which is what ImageIndex depends on.
            for (int i = 0; i < Enum.GetValues(typeof(TzUpdateItemType)).Length; i++)
            {
                TzStringAttribute stringType = TzUpdateManager.GetAttribute((TzUpdateItemType)i, typeof(TzStringAttribute)) as TzStringAttribute;
                string sourcePath = "EvriFen.Resources.ItemTypeImages." + stringType.Text;
                System.Drawing.Bitmap source = new System.Drawing.Bitmap(System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream(sourcePath));

                m_imageList.Images.Add(source);
            }
        }

        public int CompareTo(Object obj)
        {
            
            // Orders by the numeric item type only: negative, zero or positive as this type is
            // lower, equal or higher. The cast throws InvalidCastException for any object that is
            // not a TzUpdateItem.
            return (int)this.Type - (int)((TzUpdateItem)obj).Type;
        }
    }
}

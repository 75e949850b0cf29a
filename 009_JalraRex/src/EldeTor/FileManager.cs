/*
 * Manages files and folders below one root folder, MappedPath. Most methods join their path parts
 * with the platform separator through GeneratePath and then prefix the root, so callers pass
 * relative parts and never full paths. Names that have no extension are matched against any
 * extension through FindFilePath, which DeleteFile also uses, while SaveFile adds the source
 * file's extension. ChangeRoot and CopyPath share the recursive DirectoryCopy, which overwrites
 * files at the target. Other helpers strip illegal characters and make an alias unique by adding a
 * number.
 */
using System;
using System.Text.RegularExpressions;
using System.IO;
using IxtaVik;
using System.Collections.Generic;
using System.Linq;

namespace EldeTor
{
    public class FileManager
    {
        /// <summary>
        /// Only the constructor and ChangeRoot set this root, and every relative path in the class
        /// is resolved against its current value.
        /// </summary>
        public string MappedPath
        {
            get;
            private set;
        }

        /// <summary>
        /// Sets how many candidates GenerateUniqueAlias tries: suffixes run at most up to 999
        /// before it gives up.
        /// </summary>
        public readonly int incrementCount = 1000;
                
        /// <summary>
        /// A character class that matches any single character the current platform rejects in a
        /// file name or a path, escaped so it can sit inside the brackets.
        /// </summary>
        private Regex _illegalRegexp = new Regex(
            string.Format("[{0}]",
                Regex.Escape(new string(Path.GetInvalidFileNameChars()) + new string(Path.GetInvalidPathChars())))
            );

        public FileManager(string mappedPath)
        {
            this.MappedPath = mappedPath;
        }

        /// <summary>
        /// Removes every illegal character and then trims whitespace, so " re/port " becomes
        /// "report" on any platform.
        /// </summary>
        public string RemoveIllegalCharacters(string name)
        {
            return _illegalRegexp.Replace(name, "").Trim();
        }

        /// <summary>
        /// Returns the first candidate not found in existingCodes, compared case-sensitively.
        /// Example: "report" with ["report","report1"] tries "report", then "report1", and returns
        /// "report2".
        /// </summary>
        public string GenerateUniqueAlias(string alias, List<string> existingCodes)
        {
            alias = RemoveIllegalCharacters(alias);
            for (int j = 0; j < incrementCount; j++)
            {
                // An alias that is empty after cleaning is never returned on its own: j jumps to
                // 1, so the first candidate is "1".
                if (j == 0 && alias == string.Empty)
                {
                    j++;
                }

                string vcode = j == 0 ? alias : alias + j;
                if (!existingCodes.Contains(vcode))
                {
                    return vcode;
                }
            }

            // This is reached only when all candidates up to suffix 999 are already taken.
            throw new ArgumentException("Can't generate unique alias with such parameters");
        }

        /// <summary>
        /// True only for an existing directory, because a file at the same path returns false.
        /// </summary>
        public bool IsPathExists(params string[] pathPatrts)
        {
            return Directory.Exists(Path.Combine(this.MappedPath, GeneratePath(pathPatrts)));
        }

        /// <summary>
        /// A missing source folder is silently ignored. Directory.Move also fails when the target
        /// folder already exists.
        /// </summary>
        public void ChangePath(string oldname, string newname)
        {
            string oldPath = Path.Combine(this.MappedPath, oldname);
            string newPath = Path.Combine(this.MappedPath, newname);
            if (Directory.Exists(oldPath))
            {
                Directory.Move(oldPath, newPath);
            }
        }

        /// <summary>
        /// Copies the whole tree recursively, and files of the same name at the target are
        /// replaced. A missing source does nothing.
        /// </summary>
        public void CopyPath(string oldname, string newname)
        {
            string oldPath = Path.Combine(this.MappedPath, oldname);
            string newPath = Path.Combine(this.MappedPath, newname);
            if (Directory.Exists(oldPath))
            {
                DirectoryCopy(oldPath, newPath, true);
            }
        }

        /// <summary>
        /// Deletes the folder and everything under it, and does nothing when the folder is absent.
        /// </summary>
        public void DeletePath(string name)
        {
            string path = Path.Combine(this.MappedPath, name);
            if (Directory.Exists(path))
            {
                Directory.Delete(path, true);
            }
        }

        /// <summary>
        /// Only joins the parts and does not add the root. On Linux, ("inv","42") gives "inv/42".
        /// </summary>
        public string GeneratePath(params string[] pathParts)
        {
            return string.Join(Path.DirectorySeparatorChar.ToString(), pathParts);
        }

        public string GenerateFullPath(params string[] pathParts)
        {
            return Path.Combine(this.MappedPath, string.Join(Path.DirectorySeparatorChar.ToString(), pathParts));
        }

        /// <summary>
        /// When the last part has no extension, it is treated as a base name and matched against
        /// any extension. Example: ("inv","42") searches the inv folder for "42.*" and returns the
        /// first file found, such as "42.pdf". A name with a dot is looked up only as an exact
        /// file. The method returns null when nothing matches.
        /// </summary>
        public string FindFilePath(params string[] pathParts)
        {
            string name = GeneratePath(pathParts);
            string fileName = Path.GetFileName(name);
            string fileDir = Path.Combine(this.MappedPath, name);
            if (Path.GetFileNameWithoutExtension(fileName) == fileName)
            {
                string path = Path.GetDirectoryName(fileDir);
                string[] files = Directory.GetFiles(path, fileName + ".*");
                if (files.Length > 0)
                {
                    return Path.Combine(path, files[0]);
                }

                return null;
            }
            else
            {
                if (File.Exists(fileDir))
                {
                    return fileDir;
                }
                return null;
            }
        }

        /// <summary>
        /// Null parts are skipped. Each folder is created before the next part is appended, so for
        /// ("a","b") the root and root/a are created, but root/a/b itself is not. An existing file
        /// at a step is left alone.
        /// </summary>
        public void CreatePath(params string[] pathParts)
        {
            string newPath = this.MappedPath;
            foreach (string part in pathParts)
            {
                if (part != null)
                {
                    if (!Directory.Exists(newPath) && !File.Exists(newPath))
                    {
                        Directory.CreateDirectory(newPath);
                    }

                    newPath = Path.Combine(newPath, part);
                }
            }
        }

        /// <summary>
        /// The target's last part decides the name. Without an extension, the source's extension is
        /// added, so source "scan.pdf" with ("inv","42") gives root/inv/42.pdf. With an extension,
        /// the target is used as given. File.Copy does not overwrite, so an existing target throws,
        /// and the folder has to exist already.
        /// </summary>
        public string SaveFile(string sourcePath, params string[] pathParts)
        {
            string filePath = Path.Combine(this.MappedPath, GeneratePath(pathParts));
            string fileName = Path.GetFileNameWithoutExtension(filePath);
            string dirName = Path.GetDirectoryName(filePath);
            string extention = Path.GetExtension(sourcePath);

            string newFilePath = Path.Combine(dirName, fileName + extention);
            if (Path.GetFileNameWithoutExtension(filePath) != Path.GetFileName(filePath))
            {
                newFilePath = filePath;
            }

            File.Copy(sourcePath, newFilePath);
            return newFilePath;
        }

        /// <summary>
        /// Returns null when both part lists are equal, ignoring case, or when the old file is
        /// missing. If newPathParts is null or its last element is null, the file is renamed to the
        /// old name plus ".bak". Any file already at the target is deleted first, so the move
        /// cannot collide with it.
        /// </summary>
        public string RenameFile(string[] newPathParts, string[] pathParts)
        {
            pathParts = (string[])pathParts.Clone();
            if (ComparePathParts(newPathParts, pathParts))
            {
                return null;
            }

            string fileNameOld = Path.Combine(this.MappedPath, GeneratePath(pathParts));
            string fileNameNew = Path.Combine(this.MappedPath, GeneratePath(pathParts));
            if (newPathParts != null && newPathParts[newPathParts.Length - 1] != null)
            {
                fileNameNew = Path.Combine(this.MappedPath, GeneratePath(newPathParts));
            }
            else
            {
                fileNameNew = fileNameNew + ".bak";
            }

            if (!File.Exists(fileNameOld))
            {
                return null;
            }

            if (File.Exists(fileNameNew))
            {
                TzUtils.DeleteFile(fileNameNew, false);
            }

            File.Move(fileNameOld, fileNameNew);
            return fileNameNew;
        }

        /// <summary>
        /// A null newPathParts yields a null length, which never equals pathParts.Length, so it
        /// counts as different. Elements are compared ignoring case, so ("A","b") equals ("a","B").
        /// </summary>
        private bool ComparePathParts(string[] newPathParts, string[] pathParts)
        {
            if (newPathParts?.Length != pathParts.Length)
            {
                return false;
            }

            for (int i = 0; i < pathParts.Length; i++)
            {
                string oldParts = pathParts[i];
                string newPart = newPathParts[i];
                if (string.Compare(oldParts, newPart, true) != 0)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Resolves the name through FindFilePath, so a part without an extension deletes the first
        /// file with that base name and any extension.
        /// </summary>
        public void DeleteFile(params string[] pathParts)
        {
            string fileName = FindFilePath(pathParts);
            if (fileName != null)
            {
                File.Delete(fileName);
            }
        }

        /// <summary>
        /// Leading or trailing whitespace also makes an alias count as not legal, because
        /// RemoveIllegalCharacters trims it.
        /// </summary>
        private bool IsLegal(string alias)
        {
            return RemoveIllegalCharacters(alias) == alias;
        }

        /// <summary>
        /// Verschiebt die Ablage in einen neuen Stammordner (die alte wird entfernt)
        /// </summary>
        public void ChangeRoot(string newPath)
        {
            // Keeps the old root's removal on by default.
            ChangeRoot(newPath, true);
        }

        public void ChangeRoot(string newPath, bool removeOld)
        {
            // The whole tree is copied before anything is deleted. Errors while deleting the old
            // root are swallowed, so the switch to the new root still happens. A missing old root
            // only creates an empty new one.
            if (Directory.Exists(this.MappedPath))
            {
                DirectoryCopy(this.MappedPath, newPath, true);
                if (removeOld)
                {
                    try
                    {
                        Directory.Delete(this.MappedPath, true);
                    }
                    catch
                    {
                    }
                }
            }
            else
            {
                Directory.CreateDirectory(newPath);
            }

            // The root is updated last, so an exception during the copy leaves MappedPath pointing
            // at the old folder.
            this.MappedPath = newPath;
        }

        private static void DirectoryCopy(string sourceDirName, string destDirName, bool copySubDirs)
        {
            // Get the subdirectories for the specified directory.
            DirectoryInfo sourceDir = new DirectoryInfo(sourceDirName);
            DirectoryInfo[] subDirs = sourceDir.GetDirectories();

            if (!sourceDir.Exists)
            {
                throw new DirectoryNotFoundException("Source directory does not exist or could not be found: " + sourceDirName);
            }

            // If the destination directory doesn't exist, create it. 
            if (!Directory.Exists(destDirName))
            {
                Directory.CreateDirectory(destDirName);
            }

            // Get the files in the directory and copy them to the new location.
            FileInfo[] files = sourceDir.GetFiles();
            foreach (FileInfo file in files)
            {
                string temppath = Path.Combine(destDirName, file.Name);
                // An existing file at the target is deleted first, so the copy with overwrite set
                // to false still succeeds and the target is replaced. Target files that do not
                // exist in the source are kept.
                if (File.Exists(temppath))
                {
                    File.Delete(temppath);
                }

                file.CopyTo(temppath, false);
            }

            // If copying subdirectories, copy them and their contents to new location. 
            if (copySubDirs)
            {
                foreach (DirectoryInfo subdir in subDirs)
                {
                    string temppath = Path.Combine(destDirName, subdir.Name);
                    // Recursion goes one level per subfolder, and each copy keeps the subfolder's
                    // name under the target.
                    DirectoryCopy(subdir.FullName, temppath, copySubDirs);
                }
            }
        }

        /// <summary>
        /// Lists only the files directly in the folder, as full paths and not subfolder contents. A
        /// missing folder gives an empty array.
        /// </summary>
        public string[] GetFileList(params string[] pathParts)
        {
            string path = GeneratePath(pathParts);
            List<string> files = new List<string>();
            string fileDir = Path.Combine(this.MappedPath, path);
            if (Directory.Exists(fileDir))
            {
                string[] names = Directory.GetFiles(fileDir);
                foreach (string name in names)
                {
                    files.Add(name);
                }
            }

            return files.ToArray();
        }

        public List<string[]> FindFiles(params string[] pathParts)
        {
            List<string[]> pathList = new List<string[]>();
            string basePath = Path.Combine(this.MappedPath, GeneratePath(pathParts));
            List<string> fileNames = GetFiles(basePath);
            foreach (string file in fileNames)
            {
                // Each path starts with the root, because basePath was built from it. Cutting off
                // the root and splitting on both separators turns "/data/a/b.zip" under root
                // "/data" into ["a","b.zip"], with empty pieces dropped.
                string[] relativePath = file.Substring(this.MappedPath.Length).Split(new[] { Path.DirectorySeparatorChar.ToString(), "\\" }, StringSplitOptions.RemoveEmptyEntries);
                pathList.Add(relativePath);
            }

            return pathList;
        }

        /// <summary>
        /// A folder yields only the .zip files directly inside it. A file path is returned as it
        /// is, whatever its extension, and a missing path gives an empty list.
        /// </summary>
        private List<string> GetFiles(string path)
        {
            List<string> files = new List<string>();
            if (Directory.Exists(path))
            {
                files.AddRange(Directory.GetFiles(path, "*.zip"));
            }
            else if (File.Exists(path))
            {
                files.Add(path);
            }

            return files;
        }
    }
}

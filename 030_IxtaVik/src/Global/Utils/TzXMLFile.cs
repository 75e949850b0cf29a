/*
 * Base class for one XML-backed data file. A subclass supplies OnGetVersion to read the file's
 * name and version, and Init stores that result together with isValid. The database-side state
 * (dbVersion, IsImport, DatabaseID) is filled in later by TzXMLFiles.Synchronize. GetDS loads the
 * DataSet lazily, and CopyFrom shares it by reference between copies.
 */
using System.Data;
using System.IO;

namespace IxtaVik
{
    public abstract class TzXMLFile
    {
        protected DataSet ds;

        public TzFileEnum fileEnum { get; private set; }
        public string FilePath { get; private set; }
        public string FileName { get; private set; }
        public TzNameVersion version { get; private set; }
        public TzNameVersion dbVersion { get; private set; }
        public bool isValid { get; private set; }
        public bool IsImport { get; set; }
        public int DatabaseID { get; set; }
        public virtual bool DefImport { get; protected set; }

        /// <summary>
        /// The constructor only records the path and the defaults; version stays unset until Init
        /// or CopyFrom runs, and Name reads from version.
        /// </summary>
        public TzXMLFile(string filePath, TzFileEnum fileEnum)
        {
            this.FilePath = filePath;
            this.fileEnum = fileEnum;
            FileName = Path.GetFileNameWithoutExtension(filePath);
            isValid = false;
            IsImport = false;
            DatabaseID = -1;
            DefImport = true;
        }

        public virtual string Name
        {
            get
            {
                return version.Name;
            }
        }

        public virtual string DisplayName
        {
            get
            {
                return Name;
            }
        }

        public virtual bool IsDefault
        {
            get
            {
                return false;
            }
        }

        public abstract bool OnGetVersion(string filePath, out TzNameVersion version);
        internal void Init()
        {
            TzNameVersion ver;
            isValid = OnGetVersion(FilePath, out ver);
            version = ver;
            // dbVersion starts with the file's name and a null version string; Synchronize later
            // overwrites its Value.
            dbVersion = new TzNameVersion(Name, (string)null);
        }

        /// <summary>
        /// Copies the file data, including the DataSet reference, but resets the database-side
        /// state so each copy is synchronized on its own.
        /// </summary>
        internal void CopyFrom(TzXMLFile file)
        {
            fileEnum = file.fileEnum;
            FilePath = file.FilePath;
            FileName = file.FileName;
            version = file.version;
            isValid = file.isValid;
            ds = file.ds;

            dbVersion = new TzNameVersion(Name, (string)null);
            IsImport = false;
            DatabaseID = -1;
        }

        public virtual DataSet GetDS()
        {
            // The DataSet is loaded on the first call and kept; copies made after that load share
            // this same instance.
            if (ds == null)
            {
                ds = new DataSet();
                ds.ReadXml(FilePath);
            }
            return ds;
        }

        public override string ToString()
        {
            return Name;
        }

    }
}

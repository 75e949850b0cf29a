namespace IxtaVik.Ftp
{
    /// <summary>
    /// Helper-Class for recursive ftp-operations using an <see cref="IFileTransferClient"/>.
    /// </summary>
    /// <remarks>Uses the FTP-Connection from the underlying <see cref="IFileTransferClient"/> to perform.</remarks>
    internal class ClientRecursiveOperations : AbstractRecursiveOperations
    {
        /// <summary>
        /// Every operation goes through this one client, so working-directory changes made here
        /// persist on that client's connection after the recursive operation ends.
        /// </summary>
        private IFileTransferClient ftp;

        /// <summary>
        /// Constructor with <see cref="IFileTransferClient"/> for ftp-operations.
        /// </summary>
        /// <param name="ftp">The <see cref="IFileTransferClient"/> on that the recursive operations are performed</param>
        internal ClientRecursiveOperations(IFileTransferClient ftp)
        {
            this.ftp = ftp;
        }

        internal override void ChangeWorkingDirectory(string directory)
        {
            ftp.ChDir(directory);
        }

        internal override void ChangeWorkingDirectoryUp()
        {
            ftp.CdUp();
        }

        /// <summary>
        /// Takes no directory: it lists whatever directory the last ChangeWorkingDirectory or
        /// ChangeWorkingDirectoryUp call left current.
        /// </summary>
        internal override string[] ClientDir()
        {
            return ftp.Dir();
        }

        internal override FTPFile[] ClientDirDetails(string directory)
        {
            return ftp.DirDetails(directory);
        }

        internal override void CreateDirectory(string directory)
        {
            ftp.MkDir(directory);
        }

        internal override void DeleteDirectory(string directory)
        {
            ftp.RmDir(directory);
        }

        internal override void DeleteFile(string filename)
        {
            ftp.Delete(filename);
        }

        internal override void DownloadFile(string path, string remotefile)
        {
            ftp.Get(path, remotefile);
        }

        internal override void UploadFile(string path, string remotefile)
        {
            ftp.Put(path, remotefile);
        }

        /// <summary>
        /// Not a separate setting: assigning it changes the client's own transfer type, which stays
        /// in effect for its later transfers.
        /// </summary>
        internal override FTPTransferType TransferType
        {
            get { return ftp.TransferType; }
            set { ftp.TransferType = value; }
        }
    }
}

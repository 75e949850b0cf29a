/*
 * Adapts an FTPConnection to the AbstractRecursiveOperations contract, so that the base class's
 * recursive directory walks, deletes and transfers run over that connection. Every override passes
 * its arguments unchanged to the connection method of the same name and returns that method's
 * result. The working directory and the transfer type are stored only in the connection. Changes
 * made during a recursive operation are therefore seen by any other code using the same
 * connection, and the reverse also holds.
 */
using System.IO;

namespace IxtaVik.Ftp
{
    /// <summary>
    /// Helper class for recursive ftp-operations using an <see cref="FTPConnection"/>.
    /// </summary>
    /// <remarks>Uses the FTP-Connection from the underlying <see cref="FTPConnection"/> to perform ftp-operations.</remarks>
    public class ConnRecursiveOperations : AbstractRecursiveOperations
    {
        /// <summary>
        /// Every forwarded call runs on this connection. It is assigned once in the constructor and
        /// never null-checked, so a null argument fails only at the first forwarded call.
        /// </summary>
        private FTPConnection conn;

        /// <summary>
        /// Constructor with <see cref="FTPConnection"/> for ftp-operations.
        /// </summary>
        /// <param name="conn">The connection object for the ftp-operations.</param>
        public ConnRecursiveOperations(FTPConnection conn)
        {
            this.conn = conn;
        }

        internal override void ChangeWorkingDirectory(string directory)
        {
            conn.ChangeWorkingDirectory(directory);
        }

        internal override void ChangeWorkingDirectoryUp()
        {
            conn.ChangeWorkingDirectoryUp();
        }

        /// <summary>
        /// Lists names in the connection's current working directory, so the result depends on
        /// earlier ChangeWorkingDirectory calls.
        /// </summary>
        internal override string[] ClientDir()
        {
            return conn.GetFiles();
        }

        internal override FTPFile[] ClientDirDetails(string directory)
        {
            return conn.GetFileInfos(directory);
        }

        internal override void CreateDirectory(string directory)
        {
            conn.CreateDirectory(directory);
        }

        internal override void DeleteDirectory(string directory)
        {
            conn.DeleteDirectory(directory);
        }

        internal override void DeleteFile(string filename)
        {
            conn.DeleteFile(filename);
        }

        internal override void DownloadFile(string path, string remotefile)
        {
            conn.DownloadFile(path, remotefile);
        }

        internal override void UploadFile(string path, string remotefile)
        {
            conn.UploadFile(path, remotefile);
        }

        /// <summary>
        /// Reads and writes the connection's own setting, so a mode chosen here stays in effect for
        /// later transfers on that connection.
        /// </summary>
        internal override FTPTransferType TransferType
        {
            get { return conn.TransferType; }
            set { conn.TransferType = value; }
        }
    }
}

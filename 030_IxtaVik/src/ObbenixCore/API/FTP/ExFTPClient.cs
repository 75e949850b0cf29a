/*
 * Extends FTPClient with multi-file and recursive delete, download and upload, proxy and SOCKS
 * settings, and a login that takes only a password. Each Multiple* method hands its work to a
 * ClientRecursiveOperations bound to this client. The get and put variants also pass the current
 * detectTransferMode flag. CountBeforeSleep, SleepEnabled and SleepTime are stored in that helper
 * rather than in this class. Connect runs CheckConnection(false), checks the host and port, and
 * then opens the control channel with an FTPControlSocket. The ProxySettings and SocksContext
 * setters run the same CheckConnection(false) call before they store a value.
 */
using System;
using IxtaVik.Util.Debug;
using IxtaVik.Util.Socks;
using Encoding = System.Text.Encoding;
using IxtaVik.Proxy;

namespace IxtaVik.Ftp
{
    /// <summary>
    /// This class extends <see cref="FTPClient"/> and implements <see cref="IExFileTransferClient"/>.
    /// </summary>
    public class ExFTPClient : FTPClient, IExFileTransferClient
    {
        /// <summary>
        /// Written together with owner by Unlock, which replaces both values on every call.
        /// </summary>
        protected string key;
        protected string owner;
        /// <summary>
        /// Created in the constructor with this client, so its recursive operations act on this
        /// client's session. It also holds the sleep-related settings exposed below.
        /// </summary>
        private ClientRecursiveOperations rops;
        private Logger log = Logger.GetLogger("ExFTPClient");
        protected internal SocksContext socks;
        private ProxySettings proxySettings = new ProxySettings();
        /// <summary>
        /// Starts as true and is read on each MultipleGet and MultiplePut call, so a change applies
        /// to the next multi-file transfer.
        /// </summary>
        private bool detectTransferMode = true;

        /// <summary>
        /// Creates a new <code>FTPClient</code>.
        /// </summary>
        public ExFTPClient()
        {
            // Built before any connection exists, so the sleep properties can be set before
            // Connect.
            rops = new ClientRecursiveOperations(this);
        }

        /// <summary>
        /// Connects to the remote host.
        /// </summary>
        /// <seealso cref="RemoteHost"/>
        /// <seealso cref="ControlPort"/>
        /// <summary>
        /// Anmeldung nach User(login) wie im älteren edtFTPnet (022 TzFtpUpdateFileProvider).
        /// </summary>
        public new void Password(string password)
        {
            // Sends the previously assigned UserName together with this password in one Login
            // call, so UserName must be set first.
            Login(UserName, password);
        }

        public override void Connect()
        {
            // Runs before any validation, using the same check that guards the proxy and SOCKS
            // setters.
            CheckConnection(false);
            if (remoteHost == null)
                throw new FTPException("RemoteHost not set.");
            // Only a negative value counts as unset. For example, -1 becomes the standard FTP
            // control port 21, while 0 is kept unchanged.
            if (controlPort < 0)
                controlPort = 21;
            if (log.DebugEnabled)
                log.Debug("Connecting to " + remoteHost + ":" + controlPort);
            // Steuerkanal über FluentFTP (stubs/EdtFtp); die edtFTPnet-Socketschicht (ExFTPControlSocket) ist nicht im Build
            Initialize(new FTPControlSocket(remoteHost, controlPort, timeout, ControlEncoding));
        }

        /// <seealso cref="IxtaVik.Ftp.IExFileTransferClient.MultipleDelete(IxtaVik.Ftp.FileFilter)"/>
        public void MultipleDelete(FileFilter filter)
        {
            // Acts only on the current remote directory and does not descend into subdirectories.
            rops.DeleteFilesCurrentDir(filter);
        }

        /// <seealso cref="IxtaVik.Ftp.IExFileTransferClient.MultipleDelete(string)"/>
        public void MultipleDelete(string wildcard)
        {
            rops.DeleteFilesCurrentDir(wildcard);
        }

        /// <seealso cref="IxtaVik.Ftp.IExFileTransferClient.MultipleDelete(string, IxtaVik.Ftp.FileFilter, bool)"/>
        public void MultipleDelete(string remoteDir,FileFilter filter, bool recurse)
        {
            // When recurse is true, the helper also applies the filter inside subdirectories of
            // remoteDir.
            rops.DeleteFiles(remoteDir,filter,recurse);
        }

        /// <seealso cref="IxtaVik.Ftp.IExFileTransferClient.MultipleDelete(string, string, bool)"/>
        public void MultipleDelete(string remoteDir,string wildcard, bool recurse)
        {
            rops.DeleteFiles(remoteDir,wildcard,recurse);
        }

        /// <seealso cref="IxtaVik.Ftp.IExFileTransferClient.MultipleDeleteDirectories(string)"/>
        public void MultipleDeleteDirectories(string remoteDir)
        {
            // Passes only the path, with no filter or recurse flag, to the helper's Delete.
            rops.Delete(remoteDir);
        }

        /// <seealso cref="IxtaVik.Ftp.IExFileTransferClient.MultipleGet(string, IxtaVik.Ftp.FileFilter)"/>
        public void MultipleGet(string localDir,FileFilter filter)
        {
            // Downloads matching files from the current remote directory into localDir, without
            // recursion.
            rops.GetFilesFromCurrentDir(localDir,filter,detectTransferMode);
        }

        /// <seealso cref="IxtaVik.Ftp.IExFileTransferClient.MultipleGet(string, string)"/>
        public void MultipleGet(string localDir,string wildcard)
        {
            rops.GetFilesFromCurrentDir(localDir,wildcard,detectTransferMode);
        }

        /// <seealso cref="IxtaVik.Ftp.IExFileTransferClient.MultipleGet(string, string, IxtaVik.Ftp.FileFilter, bool)"/>
        public void MultipleGet(string localDir,string remoteDir,FileFilter filter, bool recurse)
        {
            // The transfer-mode flag is passed between the filter and the recurse flag, matching
            // the helper's parameter order.
            rops.Get(localDir,remoteDir,filter,detectTransferMode,recurse);
        }

        /// <seealso cref="IxtaVik.Ftp.IExFileTransferClient.MultipleGet(string, string, string, bool)"/>
        public void MultipleGet(string localDir,string remoteDir,string wildcard, bool recurse)
        {
            rops.Get(localDir,remoteDir,wildcard,detectTransferMode,recurse);
        }

        /// <seealso cref="IxtaVik.Ftp.IExFileTransferClient.MultiplePut(string, IxtaVik.Ftp.FileFilter)"/>
        public void MultiplePut(string localDir,FileFilter filter)
        {
            // Uploads matching files from localDir into the current remote directory, without
            // recursion.
            rops.PutFilesIntoCurrentDir(localDir,filter,detectTransferMode);
        }

        /// <seealso cref="IxtaVik.Ftp.IExFileTransferClient.MultiplePut(string, string)"/>
        public void MultiplePut(string localDir,string wildcard)
        {
            rops.PutFilesIntoCurrentDir(localDir,wildcard,detectTransferMode);
        }

        /// <seealso cref="IxtaVik.Ftp.IExFileTransferClient.MultiplePut(string, string, IxtaVik.Ftp.FileFilter, bool)"/>
        public void MultiplePut(string localDir,string remoteDir,FileFilter filter,bool recurse)
        {
            rops.Put(localDir,remoteDir,filter,detectTransferMode,recurse);
        }

        /// <seealso cref="IxtaVik.Ftp.IExFileTransferClient.MultiplePut(string, string, string, bool)"/>
        public void MultiplePut(string localDir,string remoteDir, string wildcard, bool recurse)
        {
            rops.Put(localDir,remoteDir,wildcard,detectTransferMode,recurse);
        }

        /// <seealso cref="IxtaVik.Ftp.IExFileTransferClient.Unlock"/>
        public void Unlock(string owner, string key)
        {
            // Stores the values exactly as given, with no validation, and replaces any earlier
            // pair.
            this.owner = owner;
            this.key = key;
        }

        /// <seealso cref="IxtaVik.Ftp.IExFileTransferClient.CountBeforeSleep"/>
        public int CountBeforeSleep
        {
            // The value is stored in the helper, not in this class.
            get { return rops.CountBeforeSleep; }
            set { rops.CountBeforeSleep = value; }
        }

        /// <seealso cref="IxtaVik.Ftp.IExFileTransferClient.DetectTransferMode"/>
        public bool DetectTransferMode
        {
            get { return detectTransferMode; }
            set { detectTransferMode = value; }
        }

        /// <summary>
        /// ProxySettings-Object for configuring this ExFtpClient utilizing a proxy.
        /// </summary>
        public ProxySettings ProxySettings
        {
            get { return proxySettings; }
            // The connection check runs before the assignment, so a failed check leaves the
            // earlier settings in place.
            set { CheckConnection(false); proxySettings = value; }
        }

        /// <seealso cref="IxtaVik.Ftp.IExFileTransferClient.SleepEnabled"/>
        public bool SleepEnabled
        {
            // Forwarded to the helper, like CountBeforeSleep and SleepTime.
            get { return rops.SleepEnabled; }
            set { rops.SleepEnabled = value; }
        }

        /// <seealso cref="IxtaVik.Ftp.IExFileTransferClient.SleepTime"/>
        public int SleepTime
        {
            get { return rops.SleepTime; }
            set { rops.SleepTime = value; }
        }

        /// <summary>
        /// SocksContext-Object for configuring this ExFtpClient utilizing a SOCKS-Server.
        /// </summary>
        [System.Obsolete("Use ProxySettings")]
        public SocksContext SocksContext
        {
            get { return socks; }
            // Uses the same check as ProxySettings. The field is protected internal, so subclasses
            // and other types in the assembly can read it directly.
            set { CheckConnection(false); socks = value; }
        }
    }
}

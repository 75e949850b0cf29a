/*
 * Serves update files from an FTP server through the ITzUpdateFileProvider interface. Connecting,
 * disconnecting and directory listings run as numbered commands through the inherited query
 * processor, while reads, writes, deletes and directory creation call the FTP client directly. The
 * constructor splits the server string into a host and an initial path prefix, and every remote
 * path is built from that prefix combined with the current directory. The client and the file and
 * folder lists are shared state: the command cases fill the lists, and the public methods return
 * copies of them. Of the listing and file methods, only GetFileList reconnects on its own.
 */
#region Using

using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using IxtaVik;
using IxtaVik.Ftp;
using IxtaVik.Proxy;

#endregion //Using

namespace EvriFen
{
    class TzFtpUpdateFileProvider : TzCommandManager, ITzUpdateFileProvider
    {
        /// <summary>
        /// Defaults only; the constructor overwrites login, password and server.
        /// </summary>
        string server = "ftp.vendor.example";
        string login = "anonymous";
        string password = "";

        enum CmdEnum
        {
            /// <summary>
            /// Command codes begin at 100; ProcessingQuery hands any Cmd not listed here to the
            /// base class.
            /// </summary>
            Method = 100,
            Connect,
            Disconnect,
            GetDirList,
            GetFileList

        }

        ExFTPClient ftpClient;

        /// <summary>
        /// Filled by the GetDirList case and copied out by GetDirectoryList; cleared before each
        /// listing.
        /// </summary>
        List<string> folders = new List<string>();
        /// <summary>
        /// Filled by the GetFileList case with non-directory entries only; the interface method
        /// returns a copy.
        /// </summary>
        List<TzFileInfo> ftpFileList = new List<TzFileInfo>();
        Dictionary<string, List<string>> hashFolders = new Dictionary<string, List<string>>();

        /// <summary>
        /// Directory relative to m_initDir, changed through CurrentDirectory.
        /// </summary>
        private string m_dir;

        string dir //для избежания работы с корневым каталогом на самом верху сведем в кучу
        {
            // For m_initDir "updates/" and m_dir "app" this yields "updates/app".
            get { return ((ITzUpdateFileProvider)this).Combine(m_initDir, m_dir); }
        }

        /// <summary>
        /// Filled in only so the constructor can parse host and path with Uri.
        /// </summary>
        private const string ftpMask = "ftp://[login]:[password]@[server]/[dir]/[file]";

        private string m_initDir = string.Empty;

        public TzFtpUpdateFileProvider(string login, string password, string server, string dir)
        {
            withDoEvents = true;

            // A blank or whitespace-only login falls back to anonymous.
            this.login = string.IsNullOrEmpty(login.Trim())? "anonymous" : login.Trim();
            this.password = password;
            this.server = server;

            // The Uri only splits the server string into host and path. The password is escaped so
            // characters such as @ or : cannot break parsing. For server "host/updates" and dir
            // "app", AbsolutePath is "/updates/app/".
            Uri uri = new Uri(ftpMask.Replace("[login]", "anonymous").Replace("[password]", Uri.EscapeDataString(this.password ?? string.Empty)).Replace("[server]", this.server).Replace("[dir]", dir).Replace("[file]", string.Empty));

            m_dir = dir;

            // Removing dir and collapsing the double slash leaves the prefix: "/updates/app/"
            // becomes "/updates//", then "/updates/". The leading slash is stripped below, giving
            // "updates/".
            m_initDir = uri.AbsolutePath.Replace(dir, string.Empty).Replace("//", "/");

            if (m_initDir.Length > 0)
                {
                    if (m_initDir[0].ToString() == "/")
                        m_initDir = m_initDir.Remove(0, 1);
                }

            
            // From here on server holds only the host, e.g. "host"; the path part lives in
            // m_initDir.
            this.server = uri.Host;
            ftpClient = new ExFTPClient();
            // Passive mode, with en-US culture for parsing listing details. The Connect case
            // repeats this setup after Disconnect has dropped the client.
            ftpClient.ConnectMode = FTPConnectMode.PASV;
            ftpClient.ParsingCulture = new CultureInfo("en-US");
            ftpClient.DataEncoding = Encoding.Default;
        }

        protected override int ProcessingQuery(Query query)
        {
            // Reset so any command that does not fail reports 0; only the Connect case sets it to
            // 1.
            query.err = 0;

            CmdEnum cmdEnum = (CmdEnum)query.Cmd;
            switch (cmdEnum)
            {

                #region Connect

                case CmdEnum.Connect:
                    try
                    {
                        TzUpdateManager.WriteLog("Connect to FTP... " + Environment.NewLine + "server: " + server + Environment.NewLine + "use proxy: " + TzUpdateFtpProxySettings.UseProxy.ToString());

                        // Reloaded on each connect so the proxy fields read below reflect the
                        // current settings.
                        TzUpdateFtpProxySettings.LoadProxyPoperties();
                        
                        if (ftpClient == null)
                        {
                            ftpClient = new ExFTPClient();
                            ftpClient.ConnectMode = FTPConnectMode.PASV;
                            ftpClient.ParsingCulture = new CultureInfo("en-US");
                            ftpClient.DataEncoding = Encoding.Default;
                        }

                        ftpClient.RemoteHost = server;

                        if (TzUpdateFtpProxySettings.UseProxy)
                            {
                                ftpClient.ProxySettings.ProxyAddress = 
                                    TzUpdateFtpProxySettings.ProxyAddress;
                                ftpClient.ProxySettings.ProxyPort = 
                                    TzUpdateFtpProxySettings.Port;
                                // CONNECT-type proxy when enabled; otherwise the proxy type is
                                // explicitly reset to NONE so an earlier setting does not stick.
                                ftpClient.ProxySettings.ProxyType = ProxyType.CONNECT;
                            }
                        else
                            ftpClient.ProxySettings.ProxyType = ProxyType.NONE;

                        // Login must follow Connect. Binary mode is set afterwards so file bytes
                        // pass unchanged.
                        ftpClient.Connect();
                        ftpClient.User(login);
                        ftpClient.Password(password);
                        ftpClient.TransferType = FTPTransferType.BINARY;

                        TzUpdateManager.WriteLog("Connected");
                    }
                    catch (Exception EX)
                    {
                        TzUpdateManager.WriteLog("Connection fail" + Environment.NewLine + EX.Message);
                        
                        // Setting msg is what makes the public Connect return false.
                        query.msg = EX.Message;
                        query.err = 1;
                    }
                    break;
                #endregion Connect

                #region Disconnect

                case CmdEnum.Disconnect:
                    if (ftpClient != null) 
                    {
                        if (ftpClient.Connected) 
                        {	
                            ftpClient.Quit();	// Say CMD quit, and then close connection
                        }
                        // Dropped so the next Connect builds a fresh client.
                        ftpClient = null;
                    }
                    break;
                #endregion Disconnect

                #region GetDir

                case CmdEnum.GetFileList:
            
                    ftpFileList.Clear();
                
                    // The leading slash makes the path absolute, e.g. "/updates/app", independent
                    // of the server's working directory. Exceptions in these listing cases are not
                    // caught in this method.
                    ftpClient.ChDir("/" + dir);
                
                    foreach (FTPFile file in ftpClient.DirDetails(null))
                    {
                        if (!file.Dir)
                        {
                            // Records m_dir rather than the prefixed path, plus an empty Version.
                            TzFileInfo info = new TzFileInfo(m_dir, file.Path, file.Name, file.Size, file.LastModified, new Version());
                            ftpFileList.Add(info);
                        }    
                    }
                    break;

                case CmdEnum.GetDirList:
            
                    folders.Clear();
                    ftpClient.ChDir("/" + dir);
                    foreach (FTPFile file in ftpClient.DirDetails(null))
                    {
                        if (file.Dir)
                        {
                            // Skips the self and parent entries some servers list.
                            if (file.Name != "." && file.Name != "..")
                                folders.Add(file.Name);
                        }
                
                    }
                    break;
                #endregion GetDir

                default:
                    return base.ProcessingQuery(query);
            }

            return query.err;
        }

        #region ITzUpdateFileProvider Members

        public string CurrentDirectory
        {
            get { return m_dir; }
            set { m_dir = value; }
        }

        /// <summary>
        /// Path.Combine joins with the platform separator, so backslashes are turned into FTP
        /// forward slashes; on Windows "updates" and "app" give "updates/app".
        /// </summary>
        string ITzUpdateFileProvider.Combine(string path1, string path2)
        {
            return Path.Combine(path1, path2).Replace(@"\", "/");
        }

        public Boolean Connect(out string message)
        {
            using (Query processorQuery = new Query())
            {
                processorQuery.processDelay = 100;
                processorQuery.Cmd = (int)CmdEnum.Connect;
                ProcessQuery(processorQuery, false);
                message = processorQuery.msg;

            }

            // Success means the Connect case left msg unset.
            return message == null;
        }

        public void Disconnect()
        {
            using (Query processorQuery = new Query())
            {
                processorQuery.processDelay = 100;
                processorQuery.Cmd = (int)CmdEnum.Disconnect;
                ProcessQuery(processorQuery, false);
            }
        }
        TzFileInfo[] ITzUpdateFileProvider.GetFileList()
        {
            // Cleared first so a failed reconnect returns an empty array.
            ftpFileList.Clear();
            if (ftpClient == null || !ftpClient.IsConnected)
            {
                string message = null;
                if (this.Connect(out message) == false)
                    return ftpFileList.ToArray();
            }

            using (Query processorQuery = new Query())
            {
                processorQuery.Cmd = (int)CmdEnum.GetFileList;
                processorQuery.processDelay = 100;
                ProcessQuery(processorQuery, false);
            }
            return ftpFileList.ToArray();
        }

        
        string[] ITzUpdateFileProvider.GetDirectoryList()
        {
            
            folders.Clear();

            if (dir == "." || dir == "..")
                return folders.ToArray();

            // Uses the existing client without reconnecting, so a connection must already be open.
            using (Query processorQuery = new Query())
            {
                processorQuery.Cmd = (int)CmdEnum.GetDirList;
                processorQuery.processDelay = 100;
                ProcessQuery(processorQuery, false);
            }

            return folders.ToArray();

        }
        
        byte[] ITzUpdateFileProvider.ReadStream(string fileName)
        {
            // For dir "updates/app" and "a.dll" this reads "/updates/app/a.dll", calling the
            // client directly rather than going through the query processor.
            string destFile = "/" + dir + "/" + fileName;
            return ftpClient.Get(destFile);
        }

        void ITzUpdateFileProvider.WriteStream(string fileName, byte[] bytes)
        {
            string sourceFile = "/" + dir + "/" + fileName;
            ftpClient.Put(bytes, sourceFile);
        }

        void ITzUpdateFileProvider.CreateDirectory()
        {
            // Acts on the current directory itself, so set CurrentDirectory first.
            string path = "/" + dir;
            ftpClient.MkDir(path);
        }


        public void DeleteDirectory()
        {
            string path = "/" + dir;
            ftpClient.RmDir(path);
        }

        public void DeleteFile(string fileName)
        {
            string file = "/" + dir + "/" + fileName;
            ftpClient.Delete(file);
        }
        #endregion
    }
}

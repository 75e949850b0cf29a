/*
 * Gives IFileProvider access to a folder on an FTP server through ExFTPClient. Connect, disconnect
 * and listing run as numbered commands that the TzCommandManager base passes to ProcessingQuery.
 * The public methods build a Query, run it with ProcessQuery and read the results that
 * ProcessingQuery leaves in shared state, such as the folders list and query.msg. CopyFile calls
 * the client directly and records the target path and remote size, so CopyStatus can report
 * progress from the growing local file. Listing and copying use the session that the Connect
 * command opens.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using IxtaVik.Ftp;

namespace IxtaVik
{
    public class FtpFileProvider : TzCommandManager, IFileProvider
    {

        /// <summary>
        /// Command numbers start at 100; ProcessingQuery handles these and passes any other number
        /// to the base class.
        /// </summary>
        private enum CmdEnum
        {
            Method = 100,
            Connect,
            Disconnect,
            GetDirList,
            GetFileList,
        }

        /// <summary>
        /// The constructor fills in these bracketed placeholders to form a URI, and only the host
        /// of that URI is kept.
        /// </summary>
        private const string ftpMask = @"ftp://[login]:[password]@[server]/[dir]/[file]";
        private string server = "ftp.vendor.example";
        private string login = "anonymous";
        private string password = "";

        private ExFTPClient ftpClient;

        /// <summary>
        /// Remote folder whose path the dir property derives; listings and copies work relative to
        /// it.
        /// </summary>
        private string m_root;

        public string FileName { get; private set; } = string.Empty;

        private int _copyStatus;

        private List<string> folders = new List<string>();
        private List<TzFileInfo> ftpFileList = new List<TzFileInfo>();

        private Dictionary<string, List<string>> hashFolders = new Dictionary<string, List<string>>();

        public FtpFileProvider(string login, string password, string server, string root)
        {
            withDoEvents = true;

            // A null or empty login falls back to anonymous.
            this.login = string.IsNullOrEmpty(login) ? "anonymous" : login;
            this.password = password;

            // The server argument goes through Uri parsing, so a value that doesn't form a valid
            // URI makes the constructor throw UriFormatException. Only uri.Host is kept, so a port
            // written with the server is dropped.
            string uriString = ftpMask.Replace("[login]", "anonymous");
            uriString = uriString.Replace("[password]", "password");
            uriString = uriString.Replace("[server]", server);
            uriString = uriString.Replace("[dir]", root);
            uriString = uriString.Replace("[file]", string.Empty);

            TzTypesSettings.OnLogMessage?.Invoke("FtpFileProvider.ctor", "uri: " + uriString, 1);

            var uri = new Uri(uriString);

            m_root = root;

            this.server = uri.Host;
            ftpClient = new ExFTPClient();
            ftpClient.ConnectMode = FTPConnectMode.PASV;
            ftpClient.ParsingCulture = new CultureInfo("en-US");
            ftpClient.DataEncoding = Encoding.Default;
        }

        public int FileSize { get; private set; }

        /// <summary>
        /// Percent of FileSize already written to FileName, computed from the local file's length:
        /// a FileSize of 2000 with 500 bytes on disk gives 25. It returns 0 while the file is
        /// missing or FileSize is 0, the value CombinePath resets it to.
        /// </summary>
        public int CopyStatus
        {
            get
            {
                int progress = 0;

                long size = 0;
                if (File.Exists(FileName))
                {
                    FileInfo localFileInfo = new FileInfo(FileName);
                    size = localFileInfo.Length;
                    progress = FileSize <= 0 ? 0 : (int)(((float)size * 100) / FileSize);
                }

                return progress;
            }
        }

        /// <summary>
        /// Reading dir calls CombinePath, which clears FileName and FileSize as a side effect. With
        /// an empty first part, Path.Combine returns m_root as given, and backslashes become
        /// slashes, so pub\in gives pub/in.
        /// </summary>
        private string dir
        {
            get
            {
                return ((IFileProvider)this).CombinePath(string.Empty, m_root);
            }
        }

        /// <summary>
        /// Runs one command and returns query.err, which is 0 on success. Only Connect catches
        /// exceptions; it stores the message in query.msg and sets err to 1.
        /// </summary>
        protected override int ProcessingQuery(TzCommandManager.Query query)
        {
            query.err = 0;

            CmdEnum cmd = (CmdEnum)query.Cmd;
            switch (cmd)
            {
                case CmdEnum.Connect:
                    try
                    {
                        // Proxy settings are loaded on every Connect command, before the proxy
                        // type is chosen.
                        TzUpdateFtpProxySettings.LoadProxyPoperties();

                        ftpClient.RemoteHost = server;
                        if (TzUpdateFtpProxySettings.UseProxy)
                        {
                            ftpClient.ProxySettings.ProxyAddress = TzUpdateFtpProxySettings.ProxyAddress;
                            ftpClient.ProxySettings.ProxyPort = TzUpdateFtpProxySettings.Port;
							ftpClient.ProxySettings.ProxyType = Proxy.ProxyType.PROXY_HTTP_CONNECT;
						}
						else 
						{
							ftpClient.ProxySettings.ProxyType = Proxy.ProxyType.PROXY_NONE;
						}

						ftpClient.Connect();
                        ftpClient.User(login);
                        ftpClient.Password(password);
                        // Binary mode is set after login so that downloaded bytes are not altered
                        // by line-ending conversion.
                        ftpClient.TransferType = FTPTransferType.BINARY;
                    }
                    catch (Exception ex)
                    {
                        query.msg = ex.Message;
                        query.err = 1;
                    }

                    break;
                case CmdEnum.Disconnect:
                    // Quit is skipped when no session is open, so a second Disconnect does
                    // nothing.
                    if (ftpClient != null && ftpClient.Connected)
                    {
                        ftpClient.Quit();
                    }
                    break;
                case CmdEnum.GetFileList:
                    {
                        ftpFileList.Clear();
                        ftpClient.ChDir("/" + dir);
                        var files = ftpClient.DirDetails();

                        foreach (var file in files)
                        {
                            // Only non-directory entries are kept, each tagged with m_root and an
                            // empty Version.
                            if (!file.Dir)
                            {
                                TzFileInfo fileInfo = new TzFileInfo(m_root, file.Path, file.Name, file.Size, file.LastModified, new Version());
                                ftpFileList.Add(fileInfo);
                            }

                        }
                    }

                    break;
                case CmdEnum.GetDirList:
                    {
                        folders.Clear();
                        ftpClient.ChDir("/" + dir);
                        var items = ftpClient.DirDetails();

                        foreach (var item in items)
                        {
                            // Skips the . and .. entries; only bare names are stored, not full
                            // paths.
                            if (item.Dir && item.Name != "." && item.Name != "..")
                            {
                                folders.Add(item.Name);
                            }
                        }
                    }

                    break;
                default:
                    return base.ProcessingQuery(query);
            }

            return query.err;
        }

        public void Cancel()
        {
            // Stops a transfer in progress on the client, such as a Get started by CopyFile.
            ftpClient.CancelTransfer();
        }

        public string[] GetFolders()
        {
            folders.Clear();
            // A root of . or .. yields an empty array without contacting the server.
            if (dir == "." || dir == "..")
            {
                return folders.ToArray();
            }

            using (TzCommandManager.Query query = new TzCommandManager.Query())
            {
                query.Cmd = (int)CmdEnum.GetDirList;
                query.processDelay = 100;
                ProcessQuery(query, false);
            }

            return folders.ToArray();
        }

        public void CopyFile(string pathFrom, string pathTo)
        {
            // The remote path is built first because reading dir clears FileName and FileSize.
            // Assigning them afterwards keeps the values CopyStatus needs, and the size cast to
            // int serves as its 100 percent mark.
            var pathRemote = $"/{dir}/{pathFrom}";
            FileName = pathTo;
            FileSize = (int)ftpClient.Size(pathRemote);

            ftpClient.Get(pathTo, pathRemote);
        }

        /// <summary>
        /// Besides joining paths with forward slashes, this clears FileName and FileSize, which
        /// sets CopyStatus back to 0.
        /// </summary>
        public string CombinePath(string path1, string path2)
        {
            FileName = string.Empty;
            FileSize = 0;
            return Path.Combine(path1, path2).Replace(@"\", @"/");
        }

        public bool Connect(out string message)
        {
            using (TzCommandManager.Query query = new TzCommandManager.Query())
            {
                query.processDelay = 100;
                query.Cmd = (int)CmdEnum.Connect;
                ProcessQuery(query, false);
                message = query.msg;
            }

            // Success means query.msg stayed null; a failed Connect command leaves the exception
            // message there.
            return message == null;
        }

        public void Disconnect()
        {
            using (TzCommandManager.Query query = new TzCommandManager.Query())
            {
                query.processDelay = 100;
                query.Cmd = (int)CmdEnum.Disconnect;
                ProcessQuery(query, false);
            }
        }
    }
}

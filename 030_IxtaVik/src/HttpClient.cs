using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace IxtaVik.Ftp.Http
{
    /// <summary>
    /// A basic http download client that implements the IFileTransferClient interface.
    /// </summary>
    /// <remarks>
    /// This class doesn't support all operations, particularly those that would typically be
    /// defined by a server. Most noticeably this means that the recursive operations and many
    /// file based operations such as rename are not supported.
    /// </remarks>
    public class HttpClient : IExFileTransferClient
    {

        /// <summary>
        /// Occurs when another x bytes are transferred. x is defined by
        /// <c>TransferNotifyinterval</c>
        /// </summary>
        public event BytesTransferredHandler BytesTransferred;
        /// <summary>
        /// Occurs for each recognized link while performing a directory listing
        /// </summary>
        public event ParseHtmlLinkHandler ParseHtmlLink;

        /// <summary>
        /// Occurs when the transfer has completed.
        /// </summary>
        public event TransferHandler TransferCompleteEx;
        /// <summary>
        /// Occurs when the transfer is starting.
        /// </summary>
        public event TransferHandler TransferStartedEx;

        private bool closeStreamsAfterTransfer = true;
        private int controlPort = DEFAULT_PORT;
        private string currentDirectory = "/";
        private System.Text.Encoding dataEncoding = System.Text.Encoding.GetEncoding(DEFAULT_CODE_PAGE);
        private bool deleteOnFailure = true;
        private bool detectTransferMode = true;
        private System.Text.RegularExpressions.Regex hrefRegex = new System.Text.RegularExpressions.Regex("<a.*?href=[\"\'](?<url>.*?)[\"\'].*?>(?<name>.*?)</a>", (System.Text.RegularExpressions.RegexOptions.IgnoreCase | System.Text.RegularExpressions.RegexOptions.Compiled));
        private IxtaVik.Util.Debug.Logger log = IxtaVik.Util.Debug.Logger.GetLogger("HTTPClient");
        private long monitorInterval = DEFAULT_MONITOR_INTERVAL;
        private IxtaVik.Proxy.ProxySettings proxySettings = new IxtaVik.Proxy.ProxySettings();
        private int timeout = 120000; //milliseconds
        private int transferBufferSize = DEFAULT_BUFFER_SIZE;
        private FTPTransferType transferType = FTPTransferType.BINARY;
        private string userAgent = DEFAULT_USER_AGENT;

        /// <summary>
        /// Constructor for HttpClient
        /// </summary>
        public HttpClient()
        {
            this.rops = new ClientRecursiveOperations(this);
        }

        /// <summary>
        /// Cancels a resume operation if it has not started yet.
        /// </summary>
        public virtual void CancelResume()
        {
            this.resume = false;
        }

        /// <summary>
        /// Cancels the current transfer in progress.
        /// </summary>
        public virtual void CancelTransfer()
        {
            this.cancelTransfer = true;
        }

        /// <summary>
        /// Changes directory one level up in the directory structure.
        /// </summary>
        public void CdUp()
        {
            if (this.currentDirectory != "/")
            {
                char[] separators = { '/' };
                this.currentDirectory = this.currentDirectory.TrimEnd(separators);
                int lastSlash = this.currentDirectory.LastIndexOf('/');
                if (lastSlash > 0)
                {
                    this.currentDirectory = this.currentDirectory.Substring(0, lastSlash);
                }
                else if (lastSlash == 0)
                {
                    this.currentDirectory = "/";
                }
            }
        }

        /// <summary>
        /// The new directory may be a relative path.
        /// </summary>
        /// <param name="dir">The new directory to use as the current directory.</param>
        public void ChDir(string dir)
        {
            this.log.Debug("CurrentDir=" + this.currentDirectory + "; ChangeDir=" + dir);
            if (dir == "..")
            {
                this.CdUp();
            }
            else
            {
                if ((dir.StartsWith("http:") || dir.StartsWith("/")) || dir.StartsWith("https"))
                {
                    this.currentDirectory = dir;
                    return;
                }
                if (this.currentDirectory.EndsWith("/"))
                {
                    this.currentDirectory = this.currentDirectory + dir;
                }
                else
                {
                    if (this.IsPage(this.currentDirectory))
                    {
                        int lastSlash = this.currentDirectory.LastIndexOf('/');
                        if (lastSlash >= 0)
                        {
                            this.currentDirectory = this.currentDirectory.Substring(0, lastSlash);
                        }
                    }
                    this.currentDirectory = this.currentDirectory + "/" + dir;
                }
            }
        }

        /// <summary>
        /// Attempts to connect to the remote host to verify that it is reachable.
        /// </summary>
        /// <exception cref="System.Net.Sockets.SocketException">Thrown if the connection is not successful.</exception>
        public virtual void Connect()
        {
            System.Net.Sockets.Socket socket = new System.Net.Sockets.Socket(System.Net.Sockets.AddressFamily.InterNetwork, System.Net.Sockets.SocketType.Stream, System.Net.Sockets.ProtocolType.Tcp);
            string host = this.remoteHost;
            int index = host.IndexOf(@"//");
            if (index >= 0)
            {
                host = host.Substring(index + 2);
            }
            index = host.IndexOf("@");
            if (index >= 0)
            {
                host = host.Substring(index + 1);
            }
            System.Net.IPEndPoint endPoint = new System.Net.IPEndPoint(HostNameResolver.GetAddress(host), this.controlPort);
            socket.Connect(endPoint);
            socket.Close();
            this.connected = true;
        }

        private System.Net.HttpWebRequest CreateRequest(string remoteFile)
        {
            string url = "";

            if (remoteFile.StartsWith("http:") || remoteFile.StartsWith("https:"))
            {
                url = remoteFile;

            }
            else
            {
                if(this.remoteHost.IndexOf("//")<=0)
                {
                    url = "http://";
                }

                url += this.remoteHost;
                if (this.controlPort != DEFAULT_PORT)
                {
                    url = url + ":" + this.controlPort.ToString();
                }
                url = url + System.IO.Path.Combine(this.currentDirectory, remoteFile);
            }
            this.log.Debug("Get: URL=" + url);
            System.Net.HttpWebRequest request = (System.Net.HttpWebRequest)System.Net.WebRequest.Create(url);
            request.Timeout = this.timeout;
            request.UserAgent = this.userAgent;
            if ((this.userName != null) && (this.password != null))
            {
                this.log.Debug("Setting credentials - username=" + UserName);
                request.Credentials = new System.Net.NetworkCredential(this.userName, this.password);
            }
            if (this.proxySettings.ProxyType.Equals(IxtaVik.Proxy.ProxyType.Http))
            {
                this.log.Debug("Setting HTTP proxy");
                System.Net.WebProxy proxy = new System.Net.WebProxy(this.proxySettings.ProxyAddress, this.proxySettings.ProxyPort);
                if ((this.proxySettings.UserName != null) && (this.proxySettings.Password != null))
                {
                    this.log.Debug("Setting HTTP proxy credentials");
                    System.Net.NetworkCredential credential = new System.Net.NetworkCredential(this.proxySettings.UserName, this.proxySettings.Password);
                    this.log.Debug("Overriding request credentials with proxy credentials");
                    proxy.Credentials = credential;
                    request.Credentials = credential;
                }
                request.Proxy = proxy;
            }
            return request;
        }

        private void DebugResponse(System.Net.HttpWebResponse response)
        {
            if (response != null)
            {
                this.log.Debug("StatusCode=" + response.StatusCode.ToString());
            }
            else
            {
                this.log.Debug("Null response");
            }
        }

        /// <summary>
        /// Not supported
        /// </summary>
        /// <param name="remoteFile"></param>
        public void Delete(string remoteFile)
        {
            throw new System.NotSupportedException("This operation is not currently supported.");
        }

        /// <summary>
        /// Performs a directory listing on the current remote directory.
        /// </summary>
        /// <returns>A String array containing the results of the directory listing.</returns>
        public string[] Dir()
        {
            return this.Dir("");
        }

        /// <summary>
        /// Performs a directory listing on the specified directory.
        /// </summary>
        /// <param name="dirname">Input directory name for the listing.</param>
        /// <returns>A String array containing the results of the directory listing.</returns>
        public string[] Dir(string dirname)
        {
            FTPTransferType savedType = this.transferType;
            this.transferType = FTPTransferType.BINARY;
            byte[] page = this.Get(System.IO.Path.Combine(this.currentDirectory, dirname));
            this.transferType = savedType;
            string html = this.dataEncoding.GetString(page, 0, page.Length);
            System.Text.RegularExpressions.MatchCollection matches = hrefRegex.Matches(html);
            string[] urls = new string[matches.Count];
            int count = 0;
            foreach (System.Text.RegularExpressions.Match match in matches)
            {
                string url = match.Groups["url"].Value;
                urls[count++] = url;
            }
            return urls;
        }

        /// <summary>
        /// Performs an extended directory listing on the specified directory.
        /// </summary>
        /// <param name="dirname">Input directory name for the listing.</param>
        /// <param name="full">Has no effect.</param>
        /// <returns>A String array containing the results of the directory listing.</returns>
        public string[] Dir(string dirname, bool full)
        {
            return this.Dir(dirname);
        }

        /// <summary>
        /// Performs an enhanced directory listing on the current remote directory.
        /// </summary>
        /// <returns>A FTPFile array containing the results of the directory listing.</returns>
        public FTPFile[] DirDetails()
        {
            return this.DirDetails("");
        }

        /// <summary>
        /// Performs an enhanced directory listing on the specified directory.
        /// </summary>
        /// <param name="dirname">Input directory name for the listing.</param>
        /// <returns>A FTPFile array containing the results of the directory listing.</returns>
        public FTPFile[] DirDetails(string dirname)
        {
            FTPTransferType savedType = this.transferType;
            this.transferType = FTPTransferType.BINARY;
            byte[] page = this.Get(System.IO.Path.Combine(this.currentDirectory, dirname));
            this.transferType = savedType;
            string html = this.dataEncoding.GetString(page, 0, page.Length);
            System.Text.RegularExpressions.MatchCollection matches = hrefRegex.Matches(html);
            FTPFile[] files = new FTPFile[matches.Count];
            int count = 0;
            foreach (System.Text.RegularExpressions.Match match in matches)
            {
                string url = match.Groups["url"].Value;
                string name = match.Groups["name"].Value;
                bool isDirectory = false;
                isDirectory = this.IsDirectory(url);

                FTPFile file = new FTPFile(url, 0, isDirectory, new System.DateTime(0)    );

                files[count++] = file;

                //to inform that the new line is detected to GUI to be shown.
                if (ParseHtmlLink != null)
                {
                    ParseHtmlLinkEventArgs e = new ParseHtmlLinkEventArgs(file, url, name);
                    ParseHtmlLink(this, e);
                }
            }
            return files;
        }

        /// <summary>
        /// Determines if the source exists on the remote machine.
        /// </summary>
        /// <param name="remoteFile">The remote file to check.</param>
        /// <returns>True if the source exists on the remote machine.</returns>
        public bool Exists(string remoteFile)
        {
            bool exists;
            System.Net.HttpWebRequest request = this.CreateRequest(remoteFile);
            request.Method = @"HEAD";
            System.Net.HttpWebResponse response = null;
            try
            {
                response = (System.Net.HttpWebResponse)request.GetResponse();
                this.DebugResponse(response);
                if (response.StatusCode == System.Net.HttpStatusCode.OK)
                {
                    return true;
                }
                exists = false;
            }
            catch (System.Net.WebException exception)
            {
                response = (System.Net.HttpWebResponse)exception.Response;
                this.DebugResponse(response);
                if ((response == null) || (((response.StatusCode != System.Net.HttpStatusCode.NotFound) && (response.StatusCode != System.Net.HttpStatusCode.MovedPermanently)) && ((response.StatusCode != System.Net.HttpStatusCode.MovedPermanently) && (response.StatusCode != System.Net.HttpStatusCode.Gone))))
                {
                    this.log.Error(exception.Message, exception);
                    throw new FTPException(exception.Message, exception);
                }
                return false;
            }
            catch (System.Exception exception)
            {
                this.log.Error(exception.Message, exception);
                throw new FTPException(exception.Message, exception);
            }
            finally
            {
                if (response != null)
                {
                    response.Close();
                }
            }
            return exists;
        }

        /// <summary>
        /// Downloads the specified file and returns it as a binary array.  Always operates in binary mode.
        /// </summary>
        /// <param name="remoteFile">The remote file to retrieve.</param>
        /// <returns>A byte array containing the contents of the remote file.</returns>
        public byte[] Get(string remoteFile)
        {
            this.log.Debug("Get(" + remoteFile + ")");
            System.IO.MemoryStream stream = new System.IO.MemoryStream();
            this.Get(stream, remoteFile);
            return stream.ToArray();
        }

        /// <summary>
        /// Downloads a remote file and copies to the specified stream.  Transfer type is
        /// determined by the TransferType property.  This operation will not close the stream.
        /// </summary>
        /// <param name="destStream">The local stream to copy the remote file to.</param>
        /// <param name="remoteFile">The remote file on the server to download</param>
        public void Get(System.IO.Stream destStream, string remoteFile)
        {
            this.log.Debug("Get(stream, " + remoteFile + ")");
            System.Net.HttpWebRequest request = this.CreateRequest(remoteFile);
            if (this.TransferStartedEx != null)
            {
                this.TransferStartedEx(this, new TransferEventArgs(destStream, remoteFile, TransferDirection.DOWNLOAD, this.transferType));
            }
            this.InitGet();
            try
            {
                if (this.transferType == FTPTransferType.ASCII)
                {
                    this.GetASCII(destStream, remoteFile, request);
                }
                else
                {
                    this.GetBinary(destStream, remoteFile, request);
                }
            }
            catch (System.IO.IOException exception)
            {
                this.log.Error("IOException in Get(Stream,string)", exception);
                throw;
            }
            if (this.TransferCompleteEx != null)
            {
                this.TransferCompleteEx(this, new TransferEventArgs(destStream, remoteFile, TransferDirection.DOWNLOAD, this.transferType));
            }
        }

        /// <summary>
        /// Downloads the remote file into the specified local file. localPath can be a directory name,
        /// in which case a file will be created in the local directory using the same name as remoteFile.
        /// The local file will be created if it doesn't exist, or overwritten if it does.
        /// Transfer type is determined by the TransferType property.
        /// </summary>
        /// <param name="localPath">The local path to store the file to. Can be a directory or full file path.</param>
        /// <param name="remoteFile">The remote file to retrieve.</param>
        public void Get(string localPath, string remoteFile)
        {
            this.log.Debug("Get(" + localPath + ", " + remoteFile + ")");
            System.Net.HttpWebRequest request = this.CreateRequest(remoteFile);

            if (localPath != null)
            {
                if  (System.IO.Directory.Exists(localPath))

                {
                    localPath = System.IO.Path.Combine(localPath, remoteFile);
                    this.log.Debug("Setting local path to " + localPath);
                }
            }

            if (this.TransferStartedEx != null)
            {
                TransferEventArgs transferArgs = new TransferEventArgs(localPath, remoteFile, TransferDirection.DOWNLOAD, this.transferType);
                this.TransferStartedEx(this, transferArgs);
                localPath = transferArgs.LocalFilePath;
            }
            this.InitGet();
            try
            {
                if (this.transferType == FTPTransferType.ASCII)
                {
                    this.GetASCII(localPath, remoteFile, request);
                }
                else
                {
                    this.GetBinary(localPath, remoteFile, request);
                }
            }
            catch (System.IO.IOException exception)
            {
                this.log.Error("IOException in Get(string,string)", exception);
                throw;
            }
            if (this.TransferCompleteEx != null)
            {
                this.TransferCompleteEx(this, new TransferEventArgs(localPath, remoteFile, TransferDirection.DOWNLOAD, this.transferType));
            }
        }

        private void GetASCII(System.IO.Stream destStream, string remoteFile, System.Net.HttpWebRequest req)
        {
            this.log.Debug("GetASCII(stream, " + remoteFile + ")");
            System.IO.StreamWriter writer = (this.dataEncoding == null) ? new System.IO.StreamWriter(destStream) : new System.IO.StreamWriter(destStream, this.dataEncoding);
            System.IO.StreamReader reader = null;
            System.Net.HttpWebResponse response = null;
            try
            {
                response = (System.Net.HttpWebResponse)req.GetResponse();
                this.DebugResponse(response);
                if (response.StatusCode != System.Net.HttpStatusCode.OK)
                {
                    throw new FTPException("Failed to retrieve file '" + remoteFile + "': " + response.StatusDescription);
                }
            }
            catch (System.Net.WebException exception)
            {
                this.DebugResponse(response);
                this.log.Error(exception.Message, exception);
                throw new FTPException(exception.Message, exception);
            }
            catch (System.Exception exception)
            {
                this.log.Error(exception.Message, exception);
                throw new FTPException(exception.Message, exception);
            }
            System.SystemException transferException = null;
            long bytesTransferred = 0L;
            try
            {
                System.IO.Stream responseStream = response.GetResponseStream();
                reader = (this.dataEncoding == null) ? new System.IO.StreamReader(responseStream) : new System.IO.StreamReader(responseStream, this.dataEncoding);
                long bytesSinceNotify = 0L;
                string line = null;
                System.DateTime startTime = System.DateTime.Now;
                while (((line = this.ReadLine(reader)) != null) && !this.cancelTransfer)
                {
                    bytesTransferred += line.Length + 2;
                    bytesSinceNotify += line.Length + 2;
                    writer.WriteLine(line);
                    if (((this.BytesTransferred != null) && !this.cancelTransfer) && (bytesSinceNotify >= this.monitorInterval))
                    {
                        this.BytesTransferred(this, new BytesTransferredEventArgs(remoteFile, bytesTransferred, 0L));
                        bytesSinceNotify = 0L;
                    }
                }
                writer.Flush();
            }
            catch (System.SystemException exception)
            {
                transferException = exception;
            }
            try
            {
                if (this.closeStreamsAfterTransfer)
                {
                    writer.Close();
                }
            }
            catch (System.SystemException exception)
            {
                this.log.Warn("Caught exception closing output stream", exception);
            }
            try
            {
                if (reader != null)
                {
                    reader.Close();
                }
            }
            catch (System.SystemException exception)
            {
                this.log.Warn("Caught exception closing data socket", exception);
            }
            try
            {
                response.Close();
            }
            catch (System.SystemException exception)
            {
                this.log.Warn("Caught exception closing response", exception);
            }
            if (transferException != null)
            {
                this.log.Error("Caught exception", transferException);
                throw transferException;
            }
            if ((this.BytesTransferred != null) && !this.cancelTransfer)
            {
                this.BytesTransferred(this, new BytesTransferredEventArgs(remoteFile, bytesTransferred, 0L));
            }
        }

        private void GetASCII(string localPath, string remoteFile, System.Net.HttpWebRequest req)
        {
            this.log.Debug("GetASCII(" + localPath + ", " + remoteFile + ")");
            System.IO.FileInfo fileInfo = new System.IO.FileInfo(localPath);
            System.IO.StreamWriter writer = null;
            if (fileInfo.Exists)
            {
                if ((fileInfo.Attributes & System.IO.FileAttributes.ReadOnly) == System.IO.FileAttributes.ReadOnly)
                {
                    throw new FTPException(localPath + " is readonly - cannot write");
                }
                writer = (this.dataEncoding == null) ? new System.IO.StreamWriter(localPath) : new System.IO.StreamWriter(localPath, false, this.dataEncoding);
            }
            System.SystemException transferException = null;
            long bytesTransferred = 0L;
            System.Net.HttpWebResponse response = null;
            try
            {
                response = (System.Net.HttpWebResponse)req.GetResponse();
                this.DebugResponse(response);
                if (response.StatusCode != System.Net.HttpStatusCode.OK)
                {
                    throw new FTPException("Failed to retrieve file '" + remoteFile + "': " + response.StatusDescription);
                }
            }
            catch (System.Net.WebException exception)
            {
                this.DebugResponse(response);
                this.log.Error(exception.Message, exception);
                if (writer != null)
                {
                    writer.Close();
                }
                throw new FTPException(exception.Message, exception);
            }
            catch (System.Exception exception)
            {
                this.log.Error(exception.Message, exception);
                if (writer != null)
                {
                    writer.Close();
                }
                throw new FTPException(exception.Message, exception);
            }
            if (writer == null)
            {
                writer = (this.dataEncoding == null) ? new System.IO.StreamWriter(localPath) : new System.IO.StreamWriter(localPath, false, this.dataEncoding);
            }
            System.IO.StreamReader reader = null;
            try
            {
                System.IO.Stream responseStream = response.GetResponseStream();
                reader = (this.dataEncoding == null) ? new System.IO.StreamReader(responseStream) : new System.IO.StreamReader(responseStream, this.dataEncoding);
                long bytesSinceNotify = 0L;
                string line = null;
                System.DateTime startTime = System.DateTime.Now;
                while (((line = this.ReadLine(reader)) != null) && !this.cancelTransfer)
                {
                    bytesTransferred += line.Length + 2;
                    bytesSinceNotify += line.Length + 2;
                    writer.WriteLine(line);
                    if (((this.BytesTransferred != null) && !this.cancelTransfer) && (bytesSinceNotify >= this.monitorInterval))
                    {
                        this.BytesTransferred(this, new BytesTransferredEventArgs(remoteFile, bytesTransferred, 0L));
                        bytesSinceNotify = 0L;
                    }
                }
            }
            catch (System.SystemException exception)
            {
                transferException = exception;
            }
            try
            {
                writer.Close();
            }
            catch (System.SystemException exception)
            {
                this.log.Warn("Caught exception closing output stream", exception);
            }
            try
            {
                if (reader != null)
                {
                    reader.Close();
                }
            }
            catch (System.SystemException exception)
            {
                this.log.Warn("Caught exception closing data socket", exception);
            }
            try
            {
                response.Close();
            }
            catch (System.SystemException exception)
            {
                this.log.Warn("Caught exception closing response", exception);
            }
            if (transferException != null)
            {
                if (this.deleteOnFailure)
                {
                    fileInfo.Delete();
                }
                this.log.Error("Caught exception", transferException);
                throw transferException;
            }
            if ((this.BytesTransferred != null) && !this.cancelTransfer)
            {
                this.BytesTransferred(this, new BytesTransferredEventArgs(remoteFile, bytesTransferred, 0L));
            }
        }

        private void GetBinary(System.IO.Stream destStream, string remoteFile, System.Net.HttpWebRequest req)
        {
            this.log.Debug("GetBinary(stream, " + remoteFile + ")");
            System.Net.HttpWebResponse response = null;
            try
            {
                response = (System.Net.HttpWebResponse)req.GetResponse();
                this.DebugResponse(response);
                if (response.StatusCode != System.Net.HttpStatusCode.OK)
                {
                    throw new FTPException("Failed to retrieve file '" + remoteFile + "': " + response.StatusDescription);
                }
            }
            catch (System.Net.WebException exception)
            {
                this.log.Error(exception.Message, exception);
                throw new FTPException(exception.Message, exception);
            }
            catch (System.Exception exception)
            {
                this.log.Error(exception.Message, exception);
                throw new FTPException(exception.Message, exception);
            }
            System.IO.BufferedStream output = new System.IO.BufferedStream(destStream);
            System.IO.BufferedStream input = null;
            long bytesTransferred = 0L;
            System.SystemException transferException = null;
            try
            {
                input = new System.IO.BufferedStream(response.GetResponseStream());
                int bytesRead;
                long bytesSinceNotify = 0L;
                byte[] buffer = new byte[this.transferBufferSize];
                System.DateTime startTime = System.DateTime.Now;
                while (((bytesRead = this.ReadChunk(input, buffer, this.transferBufferSize)) > 0) && !this.cancelTransfer)
                {
                    output.Write(buffer, 0, bytesRead);
                    bytesTransferred += bytesRead;
                    bytesSinceNotify += bytesRead;
                    if (((this.BytesTransferred != null) && !this.cancelTransfer) && (bytesSinceNotify >= this.monitorInterval))
                    {
                        this.BytesTransferred(this, new BytesTransferredEventArgs(remoteFile, bytesTransferred, this.resumeMarker));
                        bytesSinceNotify = 0L;
                    }
                }
                output.Flush();
            }
            catch (System.SystemException exception)
            {
                transferException = exception;
            }
            try
            {
                if (this.closeStreamsAfterTransfer)
                {
                    output.Close();
                }
            }
            catch (System.SystemException exception)
            {
                this.log.Warn("Caught exception closing output stream", exception);
            }
            try
            {
                if (input != null)
                {
                    input.Close();
                }
            }
            catch (System.SystemException exception)
            {
                this.log.Warn("Caught exception closing data socket", exception);
            }
            try
            {
                response.Close();
            }
            catch (System.SystemException exception)
            {
                this.log.Warn("Caught exception closing response", exception);
            }
            if (transferException != null)
            {
                this.log.Error("Caught exception", transferException);
                throw transferException;
            }
            if ((this.BytesTransferred != null) && !this.cancelTransfer)
            {
                this.BytesTransferred(this, new BytesTransferredEventArgs(remoteFile, bytesTransferred, this.resumeMarker));
            }
            this.log.Debug("Transferred " + bytesTransferred.ToString() + " bytes from remote host");
        }

        private void GetBinary(string localPath, string remoteFile, System.Net.HttpWebRequest req)
        {
            this.log.Debug("GetBinary(" + localPath + ", " + remoteFile + ")");

            System.IO.FileInfo fileInfo = new System.IO.FileInfo(localPath);
            System.IO.FileMode fileMode = this.resume ? System.IO.FileMode.Append : System.IO.FileMode.Create;
            System.IO.BufferedStream output = null;

            if (fileInfo.Exists)
            {
                if ((fileInfo.Attributes & System.IO.FileAttributes.ReadOnly) == System.IO.FileAttributes.ReadOnly)
                {
                    throw new FTPException(localPath + " is readonly - cannot write");
                }
                if (this.resume)
                {
                    this.resumeMarker = fileInfo.Length;
                }
                else
                {
                    this.resumeMarker = 0L;
                }
                this.log.Debug("Local file exists. ResumeMarker=" + this.resumeMarker.ToString());
                output = new System.IO.BufferedStream(new System.IO.FileStream(localPath, fileMode));
            }
            if (this.resume && (this.resumeMarker > 0L))
            {
                int resumePosition = (int)this.resumeMarker;
                this.log.Debug("Adding range=" + resumePosition.ToString());
                req.AddRange(resumePosition);
            }
            System.Net.HttpWebResponse response = null;
            try
            {
                response = (System.Net.HttpWebResponse)req.GetResponse();
                this.DebugResponse(response);
                if ((response.StatusCode != System.Net.HttpStatusCode.OK) && (response.StatusCode != System.Net.HttpStatusCode.PartialContent))
                {
                    if (this.resume)
                    {
                        throw new FTPException("Failed to retrieve file '" + remoteFile + "': " + response.StatusDescription);
                    }
                }
            }
            catch (System.Net.WebException exception)
            {
                this.DebugResponse(response);
                this.log.Error(exception.Message, exception);
                if (output != null)
                {
                    output.Close();
                }
                throw new FTPException(exception.Message, exception);
            }
            catch (System.Exception exception)
            {
                this.log.Error(exception.Message, exception);
                if (output != null)
                {
                    output.Close();
                }
                throw new FTPException(exception.Message, exception);
            }
            if (this.resume && (this.resumeMarker > 0L) && (response.StatusCode == System.Net.HttpStatusCode.OK))
            {
                if (output != null)
                {
                    output.Close();
                    output = null;
                }
                fileMode = System.IO.FileMode.Create;
                this.resumeMarker = 0L;
            }
            if (output == null)
            {
                output = new System.IO.BufferedStream(new System.IO.FileStream(localPath, fileMode));
            }
            System.IO.BufferedStream input = null;
            long bytesTransferred = 0L;
            System.SystemException transferException = null;
            try
            {
                input = new System.IO.BufferedStream(response.GetResponseStream());
                int bytesRead;
                long bytesSinceNotify = 0L;
                byte[] buffer = new byte[this.transferBufferSize];
                System.DateTime startTime = System.DateTime.Now;
                while (((bytesRead = this.ReadChunk(input, buffer, this.transferBufferSize)) > 0) && !this.cancelTransfer)
                {
                    output.Write(buffer, 0, bytesRead);
                    bytesTransferred += bytesRead;
                    bytesSinceNotify += bytesRead;
                    if (((this.BytesTransferred != null) && !this.cancelTransfer) && (bytesSinceNotify >= this.monitorInterval))
                    {
                        this.BytesTransferred(this, new BytesTransferredEventArgs(remoteFile, bytesTransferred, this.resumeMarker));
                        bytesSinceNotify = 0L;
                    }
                }
            }
            catch (System.SystemException exception)
            {
                transferException = exception;
            }
            this.resume = false;
            try
            {
                output.Close();
            }
            catch (System.SystemException exception)
            {
                this.log.Warn("Caught exception closing output stream", exception);
            }
            try
            {
                if (input != null)
                {
                    input.Close();
                }
            }
            catch (System.SystemException exception)
            {
                this.log.Warn("Caught exception closing data socket", exception);
            }
            try
            {
                response.Close();
            }
            catch (System.SystemException exception)
            {
                this.log.Warn("Caught exception closing response", exception);
            }
            if (transferException != null)
            {
                if (this.deleteOnFailure)
                {
                    fileInfo.Delete();
                }
                this.log.Error("Caught exception", transferException);
                throw transferException;
            }
            if ((this.BytesTransferred != null) && !this.cancelTransfer)
            {
                this.BytesTransferred(this, new BytesTransferredEventArgs(remoteFile, bytesTransferred, this.resumeMarker));
            }
            this.log.Debug("Transferred " + bytesTransferred.ToString() + " bytes from remote host");
        }

        private void InitGet()
        {
            this.cancelTransfer = false;
            this.resumeMarker = 0L;
        }

        private bool IsDirectory(string url)
        {
            return (url.EndsWith("/") || this.IsPage(url));
        }

        private bool IsPage(string url)
        {
            url = url.ToLower();
            if (!url.StartsWith("http:") && !url.StartsWith("https:"))
            {
                string fileName = url;
                int lastSlash = url.LastIndexOf('/');
                if ((lastSlash >= 0) && ((lastSlash + 1) < url.Length))
                {
                    fileName = url.Substring(lastSlash + 1);
                }
                if ((((fileName.IndexOf(".html") < 0) && (fileName.IndexOf(".htm") < 0)) && ((fileName.IndexOf(".shtml") < 0) && (fileName.IndexOf(".php") < 0))) && (((fileName.IndexOf(".asp") < 0) && (fileName.IndexOf(".aspx") < 0)) && ((fileName.IndexOf(".pl") < 0) && (fileName.IndexOf(".jsp") < 0))))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Not supported.
        /// </summary>
        /// <param name="dir"></param>
        public void MkDir(string dir)
        {
            throw new System.NotSupportedException("This operation is not currently supported.");
        }

        /// <summary>
        /// Gets the modified time of the specified remote file.
        /// </summary>
        /// <param name="remoteFile">The remote file to get the information of.</param>
        /// <returns>A DateTime object.</returns>
        public System.DateTime ModTime(string remoteFile)
        {
            System.DateTime lastModified;
            System.Net.HttpWebRequest request = this.CreateRequest(remoteFile);
            request.Method = @"HEAD";
            System.Net.HttpWebResponse response = null;
            try
            {
                response = (System.Net.HttpWebResponse)request.GetResponse();
                this.DebugResponse(response);
                if (response.StatusCode != System.Net.HttpStatusCode.OK)
                {
                    throw new FTPException("File not found '" + remoteFile + "': " + response.StatusDescription);
                }
                lastModified = response.LastModified;
            }
            catch (System.Net.WebException exception)
            {
                this.DebugResponse(response);
                this.log.Error(exception.Message, exception);
                throw new FTPException(exception.Message, exception);
            }
            catch (System.Exception exception)
            {
                this.log.Error(exception.Message, exception);
                throw new FTPException(exception.Message, exception);
            }
            finally
            {
                if (response != null)
                {
                    response.Close();
                }
            }
            return lastModified;
        }

        /// <summary>
        /// Not supported.
        /// </summary>
        /// <param name="filter"></param>
        public void MultipleDelete(FileFilter filter)
        {
            throw new System.NotSupportedException("This operation is not currently supported.");
        }

        /// <summary>
        /// Not supported.
        /// </summary>
        /// <param name="wildcard"></param>
        public void MultipleDelete(string wildcard)
        {
            throw new System.NotSupportedException("This operation is not currently supported.");
        }

        /// <summary>
        /// Not supported.
        /// </summary>
        /// <param name="remoteDir"></param>
        /// <param name="filter"></param>
        /// <param name="recurse"></param>
        public void MultipleDelete(string remoteDir, FileFilter filter, bool recurse)
        {
            throw new System.NotSupportedException("This operation is not currently supported.");
        }

        /// <summary>
        /// Not supported.
        /// </summary>
        /// <param name="remoteDir"></param>
        /// <param name="wildcard"></param>
        /// <param name="recurse"></param>
        public void MultipleDelete(string remoteDir, string wildcard, bool recurse)
        {
            throw new System.NotSupportedException("This operation is not currently supported.");
        }

        /// <summary>
        /// Not supported.
        /// </summary>
        /// <param name="remoteDir"></param>
        public void MultipleDeleteDirectories(string remoteDir)
        {
            throw new System.NotSupportedException("This operation is not currently supported.");
        }

        /// <summary>
        /// Not supported.
        /// </summary>
        /// <param name="localDir"></param>
        /// <param name="filter"></param>
        public void MultipleGet(string localDir, FileFilter filter)
        {
            throw new System.NotSupportedException("This operation is not currently supported.");
        }

        /// <summary>
        /// Not supported.
        /// </summary>
        /// <param name="localDir"></param>
        /// <param name="wildcard"></param>
        public void MultipleGet(string localDir, string wildcard)
        {
            throw new System.NotSupportedException("This operation is not currently supported.");
        }

        /// <summary>
        /// Not supported.
        /// </summary>
        /// <param name="localDir"></param>
        /// <param name="remoteDir"></param>
        /// <param name="filter"></param>
        /// <param name="recurse"></param>
        public void MultipleGet(string localDir, string remoteDir, FileFilter filter, bool recurse)
        {
            throw new System.NotSupportedException("This operation is not currently supported.");
        }

        /// <summary>
        /// Not supported.
        /// </summary>
        /// <param name="localDir"></param>
        /// <param name="remoteDir"></param>
        /// <param name="wildcard"></param>
        /// <param name="recurse"></param>
        public void MultipleGet(string localDir, string remoteDir, string wildcard, bool recurse)
        {
            throw new System.NotSupportedException("This operation is not currently supported.");
        }

        /// <summary>
        /// Not supported.
        /// </summary>
        /// <param name="localDir"></param>
        /// <param name="filter"></param>
        public void MultiplePut(string localDir, FileFilter filter)
        {
            throw new System.NotSupportedException("This operation is not currently supported.");
        }

        /// <summary>
        /// Not supported.
        /// </summary>
        /// <param name="localDir"></param>
        /// <param name="wildcard"></param>
        public void MultiplePut(string localDir, string wildcard)
        {
            throw new System.NotSupportedException("This operation is not currently supported.");
        }

        /// <summary>
        /// Not supported.
        /// </summary>
        /// <param name="localDir"></param>
        /// <param name="remoteDir"></param>
        /// <param name="filter"></param>
        /// <param name="recurse"></param>
        public void MultiplePut(string localDir, string remoteDir, FileFilter filter, bool recurse)
        {
            throw new System.NotSupportedException("This operation is not currently supported.");
        }

        /// <summary>
        /// Not supported.
        /// </summary>
        /// <param name="localDir"></param>
        /// <param name="remoteDir"></param>
        /// <param name="wildcard"></param>
        /// <param name="recurse"></param>
        public void MultiplePut(string localDir, string remoteDir, string wildcard, bool recurse)
        {
            throw new System.NotSupportedException("This operation is not currently supported.");
        }

        /// <summary>
        /// Not supported.
        /// </summary>
        /// <param name="bytes"></param>
        /// <param name="remoteFile"></param>
        public void Put(byte[] bytes, string remoteFile)
        {
            throw new System.NotSupportedException("This operation is not currently supported.");
        }

        /// <summary>
        /// Not supported.
        /// </summary>
        /// <param name="srcStream"></param>
        /// <param name="remoteFile"></param>
        public long Put(System.IO.Stream srcStream, string remoteFile)
        {
            throw new System.NotSupportedException("This operation is not currently supported.");
        }

        /// <summary>
        /// Not supported.
        /// </summary>
        /// <param name="localPath"></param>
        /// <param name="remoteFile"></param>
        public void Put(string localPath, string remoteFile)
        {
            throw new System.NotSupportedException("This operation is not currently supported.");
        }

        /// <summary>
        /// Not supported.
        /// </summary>
        /// <param name="bytes"></param>
        /// <param name="remoteFile"></param>
        /// <param name="append"></param>
        public void Put(byte[] bytes, string remoteFile, bool append)
        {
            throw new System.NotSupportedException("This operation is not currently supported.");
        }

        /// <summary>
        /// Not supported.
        /// </summary>
        /// <param name="srcStream"></param>
        /// <param name="remoteFile"></param>
        /// <param name="append"></param>
        public long Put(System.IO.Stream srcStream, string remoteFile, bool append)
        {
            throw new System.NotSupportedException("This operation is not currently supported.");
        }

        /// <summary>
        /// Not supported.
        /// </summary>
        /// <param name="localPath"></param>
        /// <param name="remoteFile"></param>
        /// <param name="append"></param>
        public void Put(string localPath, string remoteFile, bool append)
        {
            throw new System.NotSupportedException("This operation is not currently supported.");
        }

        /// <summary>
        /// Gets the remote connection's current directory.
        /// </summary>
        /// <returns></returns>
        public string Pwd()
        {
            return this.currentDirectory;
        }

        /// <summary>
        /// Closes the connection.
        /// </summary>
        public virtual void Quit()
        {
            this.connected = false;
        }

        /// <summary>
        /// Closes the connection immediately without waiting for acknowledgement from the
        /// remote host.  This is equivalent to Quit() for the HTTP client.
        /// </summary>
        public virtual void QuitImmediately()
        {
            this.connected = false;
        }

        internal virtual int ReadChar(System.IO.StreamReader input)
        {
            return input.Read();
        }

        internal virtual int ReadChunk(System.IO.Stream input, byte[] chunk, int chunksize)
        {
            return input.Read(chunk, 0, chunksize);
        }

        internal virtual string ReadLine(System.IO.StreamReader input)
        {
            return input.ReadLine();
        }

        /// <summary>
        /// Not supported.
        /// </summary>
        /// <param name="from"></param>
        /// <param name="to"></param>
        public void Rename(string from, string to)
        {
            throw new System.NotSupportedException("This operation is not currently supported.");
        }

        /// <summary>
        /// The next get or put operation will be resumed.
        /// </summary>
        /// <exception cref="FTPException">
        /// Thrown if TransferType is not BINARY or
        /// if the connection has not logged in yet.
        /// </exception>
        public virtual void Resume()
        {
            if (this.transferType.Equals(FTPTransferType.ASCII))
            {
                throw new FTPException("Resume only supported for BINARY transfers");
            }
            this.resume = true;
        }

        /// <summary>
        /// Not supported.
        /// </summary>
        /// <param name="dir"></param>
        public void RmDir(string dir)
        {
            throw new System.NotSupportedException("This operation is not currently supported.");
        }

        /// <summary>
        /// Not supported.
        /// </summary>
        /// <param name="remoteFile"></param>
        /// <param name="modTime"></param>
        public void SetModTime(string remoteFile, System.DateTime modTime)
        {
            throw new System.NotSupportedException("This operation is not currently supported.");
        }

        /// <summary>
        /// Get the size in bytes of the specified remote file.
        /// </summary>
        /// <param name="remoteFile">File name to get the size of.</param>
        /// <returns></returns>
        public long Size(string remoteFile)
        {
            long size;
            System.Net.HttpWebRequest request = this.CreateRequest(remoteFile);
            request.Method = @"HEAD";
            System.Net.HttpWebResponse response = null;
            try
            {
                response = (System.Net.HttpWebResponse)request.GetResponse();
                this.DebugResponse(response);
                if (response.StatusCode != System.Net.HttpStatusCode.OK)
                {
                    throw new FTPException("File not found '" + remoteFile + "': " + response.StatusDescription);
                }
                size = response.ContentLength;
            }
            catch (System.Net.WebException exception)
            {
                this.DebugResponse(response);
                this.log.Error(exception.Message, exception);
                throw new FTPException(exception.Message, exception);
            }
            catch (System.Exception exception)
            {
                this.log.Error(exception.Message, exception);
                throw new FTPException(exception.Message, exception);
            }
            finally
            {
                if (response != null)
                {
                    response.Close();
                }
            }
            return size;
        }

        /// <summary>
        /// Use this method to 'unlock' the HTTP client - The 'owner' and 'key' values
        /// are required to use the *HTTP ClientPro*.
        /// The values passed to this method here are ignored.
        /// </summary>
        /// <param name="owner">Developer name</param>
        /// <param name="key">Developer key</param>
        public void Unlock(string owner, string key)
        {
            this.owner = owner;
            this.key = key;
        }

        /// <summary>
        /// Gets or sets the value for whether streams should be closed automatically after a transfer.  Default is true.
        /// If you want to reuse the streams and ensure the position is set correctly make sure to set this value to false and close
        /// the stream yourself.
        /// </summary>
        public bool CloseStreamsAfterTransfer
        {
            get
            {
                return this.closeStreamsAfterTransfer;
            }
            set
            {
                this.closeStreamsAfterTransfer = value;
            }
        }

        /// <summary>
        /// See the FTPClient for documentation
        /// </summary>
        public int ControlPort
        {
            get
            {
                return this.controlPort;
            }
            set
            {
                this.controlPort = value;
            }
        }

        /// <summary>
        /// See the FTPClient for documentation
        /// </summary>
        public int CountBeforeSleep
        {
            get
            {
                return this.rops.CountBeforeSleep;
            }
            set
            {
                this.rops.CountBeforeSleep = value;
            }
        }

        /// <summary>
        /// See the FTPClient for documentation
        /// </summary>
        public System.Text.Encoding DataEncoding
        {
            get
            {
                return this.dataEncoding;
            }
            set
            {
                this.dataEncoding = value;
            }
        }

        /// <summary>
        /// See FTPClient for documentation
        /// </summary>
        public bool DeleteOnFailure
        {
            get
            {
                return this.deleteOnFailure;
            }
            set
            {
                this.deleteOnFailure = value;
            }
        }

        /// <summary>
        /// Has no effect.
        /// </summary>
        public bool DetectTransferMode
        {
            get
            {
                return this.detectTransferMode;
            }
            set
            {
                this.detectTransferMode = value;
            }
        }

        /// <summary>
        /// Gets a value indicating whether this client object is connected.
        /// </summary>
        /// <value>True/False</value>
        public bool IsConnected
        {
            get
            {
                return this.connected;
            }
        }

        /// <summary>
        /// The password for the remote host
        /// </summary>
        /// <remarks>The new password takes effect the next time login is called</remarks>
        public virtual string Password
        {
            get
            {
                return this.password;
            }
            set
            {
                this.password = value;
            }
        }

        /// <summary>
        /// Gets or sets the proxy settings to use for the connection.
        /// <code>ProxyType.None</code> and <code>ProxyType.NoProxy</code> are not supported
        /// and will have no effect. Only HTTP proxies are supported.
        /// </summary>
        public IxtaVik.Proxy.ProxySettings ProxySettings
        {
            get
            {
                return this.proxySettings;
            }
            set
            {
                if (!value.ProxyType.Equals(IxtaVik.Proxy.ProxyType.Http) && !value.ProxyType.Equals(IxtaVik.Proxy.ProxyType.NoProxy))
                {
                    throw new System.NotSupportedException(value.ProxyType.ToString() + " is not supported");
                }
                this.proxySettings = value;
            }
        }


        /// <summary>
        /// The remote host (server) to connect to
        /// </summary>
        public virtual string RemoteHost
        {
            get
            {
                return this.remoteHost;
            }
            set
            {
                this.remoteHost = value;
            }
        }

        /// <summary>
        /// Not supported.
        /// </summary>
        public bool ShowHiddenFiles
        {
            get
            {
                return false;
            }
            set
            {
                throw new System.NotSupportedException("This operation is not currently supported.");
            }
        }

        /// <summary>
        /// Gets or sets whether to sleep the thread after a certain number of transfer commands.  For example if you are uploading 100 files and the sleep count is set to 5
        /// it would sleep after every 5 file uploads.
        /// </summary>
        public bool SleepEnabled
        {
            get
            {
                return this.rops.SleepEnabled;
            }
            set
            {
                this.rops.SleepEnabled = value;
            }
        }

        /// <summary>
        /// Gets or sets the number of milliseconds to sleep throwing every x (<c>CountBeforeSleep</c>) files.
        /// </summary>
        public int SleepTime
        {
            get
            {
                return this.rops.SleepTime;
            }
            set
            {
                this.rops.SleepTime = value;
            }
        }

        /// <summary>
        /// This property is obsolete and will throw an exception if set - use the ProxySettings property
        /// </summary>
        [System.Obsolete("Use ProxySettings")]
        public IxtaVik.Util.Socks.SocksContext SocksContext
        {
            get
            {
                return this.socks;
            }
            set
            {
                throw new System.NotSupportedException("This property is not supported - use ProxySettings");
            }
        }

        /// <summary>
        /// The timeout to use before an HTTP operation fails.  Note that this does NOT apply to
        /// operations that result in a 302 - Redirect response, in which case *two* timeouts are consumed.
        /// This timeout is in milliseconds - default is 120000 or 120 seconds.
        /// </summary>
        public virtual int Timeout
        {
            get
            {
                return this.timeout;
            }
            set
            {
                this.timeout = value;
            }
        }

        /// <summary>
        /// Gets or sets the value of the transfer buffer.
        /// </summary>
        public int TransferBufferSize
        {
            get
            {
                return this.transferBufferSize;
            }
            set
            {
                if (value <= 0)
                {
                    throw new System.ArgumentException("TransferBufferSize must be greater than 0.");
                }
                this.transferBufferSize = value;
            }
        }

        /// <summary>
        /// See FTPClient for documentation
        /// </summary>
        public long TransferNotifyInterval
        {
            get
            {
                return this.monitorInterval;
            }
            set
            {
                this.monitorInterval = value;
            }
        }

        /// <summary>
        /// Gets or sets the transfer type (ASCII/BINARY) to use. ASCII for text or BINARY for fully 8-bit
        /// bytes.
        /// </summary>
        public FTPTransferType TransferType
        {
            get
            {
                return this.transferType;
            }
            set
            {
                this.transferType = value;
            }
        }

        /// <summary>
        /// The user agent string to use when making http requests.
        /// </summary>
        public virtual string UserAgent
        {
            get
            {
                return this.userAgent;
            }
            set
            {
                this.userAgent = value;
            }
        }

        /// <summary>
        /// The username to login with
        /// </summary>
        public virtual string UserName
        {
            get
            {
                return this.userName;
            }
            set
            {
                this.userName = value;
            }
        }

        private bool cancelTransfer;
        private bool connected;
        private const int DEFAULT_BUFFER_SIZE = 4096;
        private const int DEFAULT_CODE_PAGE = 1252;
        private const int DEFAULT_MONITOR_INTERVAL = 4096;
        internal const int DEFAULT_PORT = 80;
        private const string DEFAULT_USER_AGENT = "edtFTPnet/PRO";
        private const string HEAD_METHOD = "HEAD";
        protected string key;
        protected string owner;
        private string password;
        private string remoteHost;
        private bool resume;
        private long resumeMarker;
        private ClientRecursiveOperations rops;
        protected internal IxtaVik.Util.Socks.SocksContext socks;
        private string userName;
    }
}

/*
 * Copies a file from a source to a local path: Download connects, copies and disconnects, while
 * subclasses supply the read stream, the connect and disconnect steps and the file size. Copy
 * streams the data in 1024-byte blocks and raises OnFileDownload with 0 before the copy and after
 * each read, then with 100 at the end whether or not it succeeded. TzLocalFileDownloader reads
 * straight from the file system. TzWebFileDownloader builds a new WebRequest for each step with a
 * method name from its subclass, and TzHttpWebFileDownloader uses GET to connect and read and HEAD
 * for the size.
 */
using System;
using System.IO;
using System.Net;

namespace IxtaVik
{
    public abstract class TzFileDownloader : Attribute
    {
        private const Int32 copyTryCount = 20;
        private const Int32 copyTryInterval = 1000;
        public const Int32 BufferSize = 1024;

        protected abstract Stream GetReadStream(String filePath);

        public abstract bool Connect(String filePath, out String message);

        public abstract bool Disconnect(out String message);

        protected abstract long GetFileSize(String filePath);

        /// <summary>
        /// Handlers get many calls with Percent 0 during a copy and one final call with 100.
        /// </summary>
        public event TzFileProcessEventHandler OnFileDownload;

        /// <summary>
        /// Returns false when the connection fails or any step throws. Disconnect runs only after a
        /// successful connect, and its result is ignored.
        /// </summary>
        public bool Download(String sourcePath, String destinationPath)
        {
            bool connected = false;
            
            try
            {
                connected = Connect(sourcePath);
                
                if (!connected) 
                    return false;
                
                return Copy(sourcePath, destinationPath);
            }
            catch
            {
                 return false;
            }
            finally
            {
                if (connected)
                    Disconnect();
            }
        }

        private bool Copy(String sourcePath, String destinationPath)
        {
            try
            {
                // Signals the start with 0 percent before the source stream is opened.
                if (OnFileDownload != null)
                    OnFileDownload(new TzFileProcessEventArg(sourcePath, 0));

                using (Stream readStream = GetReadStream(sourcePath))
                {
                    FileInfo fi = new FileInfo(destinationPath);
                    // A read-only destination has its attributes reset so that FileMode.Create can
                    // truncate and overwrite it.
                    if (fi.Exists && fi.IsReadOnly)
                    {
                        fi.Attributes = FileAttributes.Normal;
                    } 
                    using (Stream writeStream = new FileStream(destinationPath, FileMode.Create, FileAccess.Write))
                    {

                        byte[] buffer = new byte[BufferSize];
                        int readed;
                        do
                        {
                            // Read returns 0 only at the end of the stream, which ends the loop
                            // after a final empty read.
                            readed = readStream.Read(buffer, 0, buffer.Length);

                            // Percent stays 0 for every block; GetFileSize and GetProcessPercent
                            // are not used here.
                            if (OnFileDownload != null)
                                OnFileDownload(new TzFileProcessEventArg(sourcePath, 0));

                            if (readed != 0)
                                writeStream.Write(buffer, 0, readed);
                        } while (readed != 0);
                    }
                }
                return true;
            }
            catch(Exception)
            {
                return false;
            }
            finally
            {
                // Raised from finally, so handlers get 100 even after a failed copy.
                if (OnFileDownload != null)
                    OnFileDownload(new TzFileProcessEventArg(sourcePath, 100));
            }
        }

        private void DisposeStream(Stream stream)
        {
            if (stream == null) return;
            stream.Close();
            stream.Dispose();
        }

        /// <summary>
        /// Adds currByte to the running readedByte, then returns that total as a percentage of
        /// fileSize. For example, fileSize 4096, readedByte 1024 and currByte 1024 give 2048 and
        /// 50. The product is computed as long so multiplying by 100 cannot overflow int. A
        /// fileSize of zero or less returns 100, but the running total is still updated.
        /// </summary>
        public static int GetProcessPercent(long fileSize, int currByte, ref int readedByte)
        {
            readedByte = readedByte + currByte;
            if (fileSize <= 0)
                return 100;
          
            return (int)(((long)readedByte * 100) / fileSize);
        }

        /// <summary>
        /// Discards the message so Download can use a simple boolean.
        /// </summary>
        private bool Connect(String filePath)
        {
            String message;
            return Connect(filePath, out message);
        }

        private bool Disconnect()
        {
            String message;
            return Disconnect(out message);
        }
    }

    public class TzFileProcessEventArg : EventArgs
    {
        public readonly String FileName;
        public readonly Int32 Percent;

        public TzFileProcessEventArg(String fileName, Int32 percent)
        {
            FileName = fileName;
            Percent = percent;
        }
    }

    public class TzLocalFileDownloader : TzFileDownloader
    {
 
        /// <summary>
        /// A missing or locked file throws here, and Copy turns that into false.
        /// </summary>
        protected override Stream GetReadStream(String filePath)
        {
            return new FileStream(filePath, FileMode.Open, FileAccess.Read);
        }

        /// <summary>
        /// A local source needs no connection, so this always reports success.
        /// </summary>
        public override bool Connect(String filePath, out String message)
        {
            message = String.Empty;
            return true;
        }

        public override bool Disconnect(out String message)
        {
            message = String.Empty;
            return true;
        }

        protected override long GetFileSize(String filePath)
        {
            FileInfo info = new FileInfo(filePath);
            return info.Length;
        }
    }

    public abstract class TzWebFileDownloader : TzFileDownloader
    {
        protected abstract WebRequest OnGetWebRequest(String webAddress);
        protected abstract String OnGetConnectMethod();
        protected abstract String OnGetFileSizeMethod();
        protected abstract String OnGetReadStreamMethod();
        protected abstract long OnParseFileSize(WebResponse response);

        /// <summary>
        /// A WebRequest can be sent only once, so each step stores a fresh request here and
        /// replaces the previous one.
        /// </summary>
        private WebRequest m_webRequest;

        protected override Stream GetReadStream(String filePath)
        {
            m_webRequest = OnGetWebRequest(filePath);
            m_webRequest.Method = OnGetReadStreamMethod();
            // The stream is returned to Copy, whose using block closes it after the transfer.
            WebResponse wr = m_webRequest.GetResponse();
            return wr.GetResponseStream();
        }

        public override bool Connect(String filePath, out String message)
        {
            message = String.Empty;
            m_webRequest = OnGetWebRequest(filePath);
            m_webRequest.Method = OnGetConnectMethod();
            try
            {
                // The connection check sends a full request and disposes the response at once.
                // Only a WebException becomes false with its message; other exceptions reach the
                // catch in Download.
                using (m_webRequest.GetResponse()) { }
            }
            catch(WebException e)
            {
                message = e.Message;
                return false;
            }
            return true;
        }

        public override bool Disconnect(out String message)
        {
            message = String.Empty;
            return true;
        }

        /// <summary>
        /// The size comes from its own request, made with the method from OnGetFileSizeMethod.
        /// </summary>
        protected override long GetFileSize(String filePath)
        {
            m_webRequest = OnGetWebRequest(filePath);
            m_webRequest.Method = OnGetFileSizeMethod();
            
            using (WebResponse wr = m_webRequest.GetResponse())
            {
                return OnParseFileSize(wr);
            }
        }

    }

    public class TzHttpWebFileDownloader : TzWebFileDownloader
    {
        protected override WebRequest OnGetWebRequest(string webAddress)
        {
            return HttpWebRequest.Create(webAddress);
        }

        protected override long OnParseFileSize(WebResponse response)
        {
            // ContentLength is -1 when the server sends no length, and GetProcessPercent maps such
            // a size to 100.
            return response.ContentLength;
        }

        protected override string OnGetConnectMethod()
        {
            return "GET";
        }

        protected override string OnGetFileSizeMethod()
        {
            return "HEAD";
        }

        protected override string OnGetReadStreamMethod()
        {
            return "GET";
        }
    }
}

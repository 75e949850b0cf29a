/*
 * Static helpers shared across the library: caller-tagged logging and tracing forwarded to two
 * events, DataSet XML load and save, certificate lookup, fixed-width byte conversions, shifting
 * DataSet DateTime values between time zones, per-process temp paths, and salted hashing. The
 * logging methods build a source tag from the calling stack frame and pass it with the message to
 * OnLogMessage or OnLogException, which do nothing until a handler is attached. Trace output is
 * suppressed unless Types.isTraceEnabled is set. Temp helpers nest: file paths come from
 * GetTempFileFullPath, which creates the directory under GetTempRoot.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Data;
using System.Text;

using System.Security.Permissions;
using System.Security.Cryptography.X509Certificates;

using System.Reflection;
using System.Diagnostics;
using System.Net.NetworkInformation;
using System.Runtime.CompilerServices;
using TelneZa;

namespace TelneZa
{
    public static class Utils
    {
        #region Logging
        /// <summary>
        /// Receives every message from LogMessage and the Trace methods; the first handler argument
        /// is always passed as 0.
        /// </summary>
        public static event IxtaVik.LogMessageHandler OnLogMessage;

        public static event IxtaVik.LogExceptionHandler OnLogException;

        /// <summary>
        /// NoInlining keeps this method as its own stack frame, so frame 1 is the real caller; the
        /// tag looks like "14:05:09.123: [Namespace.Type.Method]".
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void LogMessage(string message)
        {
            string source = "[NULL]";
            try
            {
                StackFrame frame = new StackFrame(1, false);
                MethodBase method = frame.GetMethod();
                // DeclaringType can be null for some methods, which lands in the catch and falls
                // back to "[NULL]".
                source = string.Format("{0}: [{1}.{2}]", DateTime.Now.ToString("HH:mm:ss.fff"), method.DeclaringType.FullName, method.Name);
            }
            catch (Exception)
            {
                System.Console.WriteLine("LogMessage exception");
                source = "[NULL]";
            }

            LogMessage(source, message);
        }

        public static void LogMessage(string source, string message)
        {
            if (OnLogMessage != null) OnLogMessage(0, source, message);
        }

        /// <summary>
        /// Same caller lookup as LogMessage, but hands the exception object itself to
        /// OnLogException.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void LogException(Exception exception)
        {
            string source = "[NULL]";
            try
            {
                StackFrame frame = new StackFrame(1, false);
                MethodBase method = frame.GetMethod();
                source = string.Format("{0}: [{1}.{2}]", DateTime.Now.ToString("HH:mm:ss.fff"), method.DeclaringType.FullName, method.Name);
            }
            catch (Exception)
            {
                System.Console.WriteLine("LogException exception");
                source = "[NULL]";
            }

            LogException(source, exception);
        }

        public static void LogException(string source, Exception exception)
        {
            if (OnLogException != null) OnLogException(0, source, exception);
        }

        /// <summary>
        /// Frame 0 is TraceLine and frame 1 its direct caller, so the default skipFrames of 1 tags
        /// the caller's caller; pass 0 to tag the direct caller.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void TraceLine(int skipFrames = 1, params Object[] values)
        {
            if (!Types.isTraceEnabled) return;

            string source = "[NULL]";
            try
            {
                StackFrame frame = new StackFrame(skipFrames + 1, false);
                MethodBase method = frame.GetMethod();
                source = string.Format("{0}: [{1}.{2}]", DateTime.Now.ToString("HH:mm:ss.fff"), method.DeclaringType.FullName, method.Name);
            }
            catch (Exception)
            {
                System.Console.WriteLine("LogException exception");
                source = "[NULL]";
            }

            string msg = "";
            int count = values.Length;
            if (count > 0)
            {
                for (int i = 0; i < count; i++)
                {
                    var o = values[i];
                    // Null values and values whose ToString is empty are dropped rather than
                    // printed, e.g. (5, null, "x") gives "5, x".
                    string s = o == null ? "" : o.ToString();
                    if (!string.IsNullOrEmpty(s))
                    {
                        msg += ((i == 0) ? "" : ", ") + s;
                    }
                }
            }

            LogMessage(source, msg);
        }

        /// <summary>
        /// Synchronized takes a lock on the Utils type, so concurrent TraceOne calls run one at a
        /// time; unlike TraceLine it always tags frame 1, its direct caller.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public static void TraceOne(params Object[] values)
        {
            if (!Types.isTraceEnabled) return;

            string source = "[NULL]";
            try
            {
                StackFrame frame = new StackFrame(1, false);
                MethodBase method = frame.GetMethod();
                source = string.Format("{0}: [{1}.{2}]", DateTime.Now.ToString("HH:mm:ss.fff"), method.DeclaringType.FullName, method.Name);
            }
            catch (Exception)
            {
                System.Console.WriteLine("LogException exception");
                source = "[NULL]";
            }

            string msg = "";
            int count = values.Length;
            if (count > 0)
            {
                for (int i = 0; i < count; i++)
                {
                    var o = values[i];
                    string s = o == null ? "" : o.ToString();
                    if (!string.IsNullOrEmpty(s))
                    {
                        msg += ((i == 0) ? "" : ", ") + s;
                    }
                }
            }

            LogMessage(source, msg);
        }

        #endregion

        #region Query Object
        /// <summary>
        /// Replaces any existing DataSet on the query with a new one; Auto mode reads an inline
        /// schema when the XML has one and otherwise infers it.
        /// </summary>
        internal static void SetDS(this Query query, string xml)
        {
            query.DS = new DataSet();
            using (var sr = new System.IO.StringReader(xml))
            {
                query.DS.ReadXml(sr, XmlReadMode.Auto);
            }
        }
        #endregion

        #region DataSet Load/Save to file
        /// <summary>
        /// Returns the path actually written, which is a new temp file when none is given; the
        /// schema is written with the data so it can be read back with the same column types.
        /// </summary>
        public static string SaveToFile(this DataSet ds, string filePath = null)
        {
            // GetTempFileName creates an empty file, which is why the existence check below must
            // run before FileMode.CreateNew, which throws if the file exists.
            if (string.IsNullOrEmpty(filePath)) filePath = Path.GetTempFileName();

            // Delete file if exists
            if (File.Exists(filePath))
            {
                File.Delete(filePath);
            }

            // Save XML
            using (FileStream outputStream = new FileStream(filePath, FileMode.CreateNew))
            {
                ds.WriteXml(outputStream, XmlWriteMode.WriteSchema);
            }

            return filePath;
        }
        #endregion

        #region Certificate
        /// <summary>
        /// An empty thumbprint returns an empty collection without opening the store; validOnly is
        /// false, so expired or untrusted matches are returned too.
        /// </summary>
        public static X509Certificate2Collection FindCertificate(string certThumbprint, StoreName name = StoreName.My, StoreLocation location = StoreLocation.CurrentUser)
        {
            if (string.IsNullOrEmpty(certThumbprint)) return new X509Certificate2Collection();

            X509Store store = new X509Store(name, location);
            store.Open(OpenFlags.ReadOnly);
            X509Certificate2Collection signingCert = store.Certificates.Find(X509FindType.FindByThumbprint, certThumbprint, false);
            store.Close();

            return signingCert;
        }
        #endregion

        #region Private methods
        /// <summary>
        /// Copies each char's low byte into a zero-filled buffer of exactly count bytes: longer
        /// strings are truncated and shorter ones padded with zeros, e.g. "AB" with count 4 gives
        /// two char bytes then 0, 0.
        /// </summary>
        public static byte[] ConvertStringToBytes(string name, int count)
        {
            char[] chars = name.ToCharArray();

            byte[] bytes = new byte[count];
            int size = count < chars.Length ? count : chars.Length;
            for (int i = 0; i < size; i++)
            {
                bytes[i] = (byte)chars[i];
            }

            return bytes;
        }

        /// <summary>
        /// Reverses ConvertStringToBytes: reading stops at the first zero byte, so padding is
        /// dropped and anything after an embedded zero is lost.
        /// </summary>
        public static string ConvertBytesToString(byte[] bytes)
        {
            StringBuilder sb = new StringBuilder();
            foreach (var b in bytes)
            {
                if (b == 0) break;
                sb.Append((char)b);
            }

            return sb.ToString();
        }

        /// <summary>
        /// Big-endian, most significant byte first: 0x01020304 gives {1, 2, 3, 4}; negative values
        /// keep their sign bits in byte 0.
        /// </summary>
        public static byte[] ConvertIntToHex(int value)
        {
            byte[] bytes = new byte[] { 
                (byte)((value & 0xff000000) >> 24), 
                (byte)((value & 0x00ff0000) >> 16), 
                (byte)((value & 0x0000ff00) >> 8), 
                (byte)((value & 0x000000ff)) 
            };

            return bytes;
        }

        /// <summary>
        /// Big-endian like ConvertIntToHex: 0x0102 gives {1, 2}.
        /// </summary>
        public static byte[] ConvertShortToHex(short value)
        {
            byte[] bytes = new byte[] { 
                (byte)((value & 0xff00) >> 8), 
                (byte)((value & 0x00ff)) 
            };

            return bytes;
        }

        /// <summary>
        /// Reads only the first four bytes, most significant first, and needs at least four; {1, 2,
        /// 3, 4} gives 0x01020304, and a first byte of 0x80 or more yields a negative int.
        /// </summary>
        public static int ConvertHexToInt(byte[] bytes)
        {
            return ((bytes[3]) + ((bytes[2]) << 8) + ((bytes[1]) << 16) + ((bytes[0]) << 24));
        }

        public static short ConvertHexToShort(byte[] bytes)
        {
            // The sum is computed as an int and cast down, so {0xFF, 0xFF} gives -1,
            // round-tripping ConvertShortToHex.
            return (short)((bytes[1]) + ((bytes[0]) << 8));
        }

        /// <summary>
        /// With sendOrRead true, stamps the local UTC offset in ticks into the DataSet's extended
        /// properties before sending; with false, shifts DateTime cells by the sender's offset
        /// minus the local one. Any other failure is swallowed and only logged when logging is
        /// enabled.
        /// </summary>
        public static void FixDataSetDateTime(DataSet ds, bool sendOrRead)
        {
            if (ds == null) return;

            try
            {
                if (sendOrRead)
                {
                    string utc = TimeZone.CurrentTimeZone.GetUtcOffset(DateTime.Now).Ticks.ToString();

                    // Clear removes every other extended property, so only UTCDifference travels
                    // with the DataSet.
                    ds.ExtendedProperties.Clear();
                    ds.ExtendedProperties.Add("UTCDifference", utc);
                }
                else
                {
                    // DataSets without the stamp, for example not prepared with sendOrRead true,
                    // are left untouched.
                    if (!ds.ExtendedProperties.ContainsKey("UTCDifference")) return;

                    // DataSet read from network so we check the time difference between both PCs
                    long utcDataSet = long.Parse(ds.ExtendedProperties["UTCDifference"].ToString());
                    long utcNow = TimeZone.CurrentTimeZone.GetUtcOffset(DateTime.Now).Ticks;

                    // Data compatible within same UTC zone
                    if (utcDataSet == utcNow) return;

                    // Calculate UTC time offset
                    long utcDiff = utcDataSet - utcNow;

                    // Update DateTime fields of the DataSet
                    foreach (DataTable dt in ds.Tables)
                    {
                        // DateTime column ordinals are collected once per table so each row only
                        // visits those columns.
                        List<int> dateColumns = new List<int>();
                        foreach (DataColumn dtColumn in dt.Columns)
                        {
                            if (dtColumn.DataType == typeof(System.DateTime))
                            {
                                dateColumns.Add(dtColumn.Ordinal);
                            }
                        }

                        if (dateColumns.Count == 0) continue;

                        foreach (DataRow dr in dt.Rows)
                        {
                            foreach (int ix in dateColumns)
                            {
                                if (dr.IsNull(ix)) continue;

                                DateTime dateValue = (DateTime)dr[ix];
                                // Boundary values used as sentinels are not shifted, so they keep
                                // their meaning and cannot overflow past the DateTime range.
                                if (dateValue == DateTime.MinValue ||
                                    dateValue == DateTime.MaxValue ||
                                    dateValue == Types.SqlMinDateTime ||
                                    dateValue == Types.SqlMaxDateTime)
                                {
                                    continue;
                                }

                                // Example: sender offset +2 h and local offset 0 give utcDiff of
                                // +2 h in ticks, so 10:00 becomes 12:00.
                                dr[ix] = dateValue.AddTicks(utcDiff);
                            }
                        }
                    }
                }
            }
            catch (System.Threading.ThreadAbortException)
            {
                // Rethrown explicitly so a thread abort is not swallowed by the general catch
                // below.
                throw;
            }
            catch (Exception e)
            {
                if (Types.isLogEnabled)
                {
                    LogMessage("Exception: " + e.Message);
                    LogException(e);
                }
            }
        }
        #endregion

        #region Utilities
        /// <summary>
        /// Gives &lt;temp&gt;/TelneZa/&lt;process id&gt; by default so processes do not share temp
        /// folders; pass false for the shared parent. The directory is not created here.
        /// </summary>
        public static string GetTempRoot(bool withProcess = true)
        {
            string tempPath = Path.Combine(Path.GetTempPath(), "TelneZa");
            if (withProcess)
            {
                Process processID = Process.GetCurrentProcess();
                tempPath = Path.Combine(tempPath, "" + processID.Id);
            }

            return tempPath;
        }

        public static string GetTempDirectory()
        {
            return GetTempDirectory(true);
        }

        /// <summary>
        /// A null tempDirName returns the process temp root itself instead of a subfolder.
        /// </summary>
        public static string GetTempDirectory(bool autoCreate)
        {
            return GetTempDirectory(autoCreate, null);
        }

        public static string GetTempDirectory(bool autoCreate, string tempDirName)
        {
            string tempRoot = Utils.GetTempRoot();
            string tempPath = tempDirName == null ? tempRoot : Path.Combine(tempRoot, tempDirName);
            if (autoCreate && !Directory.Exists(tempPath))
            {
                Directory.CreateDirectory(tempPath);
            }

            return tempPath;
        }

        /// <summary>
        /// The name comes from Path.GetRandomFileName; autoCreate makes an empty file and closes
        /// its handle at once so callers can open it freely.
        /// </summary>
        public static string GetTempFileName(bool autoCreate = false)
        {
            string fileName = GetTempFileFullPath(Path.GetRandomFileName());
            if (autoCreate) File.Create(fileName).Close();

            return fileName;
        }

        /// <summary>
        /// A name starting with "." is taken as an extension, e.g. ".xml" becomes a random name
        /// ending in ".xml". Otherwise, with autoDelete, an existing file at the path is deleted;
        /// if a directory is there or the deletion fails, the file goes into a fresh random
        /// subfolder instead.
        /// </summary>
        public static string GetTempFileFullPath(string fileName, bool autoDelete = true)
        {
            string tempPath = GetTempDirectory(true);

            if (fileName.StartsWith("."))
            {
                fileName = Path.ChangeExtension(Path.GetRandomFileName(), fileName);
            }
            else
            {
                string filePath = Path.Combine(tempPath, fileName);
                if (autoDelete)
                {
                    if (Directory.Exists(filePath) ||
                        (File.Exists(filePath) && !TzUtils.DeleteFile(filePath, false)))
                    {
                        string subPath = Path.Combine(tempPath, Path.GetRandomFileName());
                        Directory.CreateDirectory(subPath);
                        // fileName is now rooted, so the final Path.Combine returns it unchanged
                        // rather than prefixing tempPath again.
                        fileName = Path.Combine(subPath, fileName);
                    }
                }
            }

            return Path.Combine(tempPath, fileName);
        }
        #endregion

        #region Security
        /// <summary>
        /// Hashes the salt bytes followed by the UTF-8 bytes of value with "HASH" appended, and
        /// returns uppercase hex with two digits per byte: 64 characters for SHA-256, 40 for SHA-1,
        /// 32 for MD5.
        /// </summary>
        public static string getHash(string value, byte[] salt, System.Security.Cryptography.HashAlgorithm algoritm)
        {
            return string.Join(string.Empty, algoritm.ComputeHash(salt.Concat(Encoding.UTF8.GetBytes(value + "HASH")).ToArray()).Select(item => item.ToString("X2")));
        }

        public static string getHashSHA256(string value, byte[] salt)
        {
            using (var bytes = new System.Security.Cryptography.SHA256Managed())
                return getHash(value, salt, bytes);
        }

        public static string getHashSHA1(string value, byte[] salt)
        {
            using (var bytes = new System.Security.Cryptography.SHA1Managed())
                return getHash(value, salt, bytes);
        }

        public static string getHashMD5(string value, byte[] salt)
        {
            using (var bytes = new System.Security.Cryptography.MD5CryptoServiceProvider())
                return getHash(value, salt, bytes);
        }

        /// <summary>
        /// Twenty bytes from the cryptographic random generator, suitable for passing as salt to
        /// the getHash methods.
        /// </summary>
        public static byte[] generateSalt()
        {
            var bytes = new byte[20];
            using (var random = new System.Security.Cryptography.RNGCryptoServiceProvider())
            {
                random.GetBytes(bytes);
            }

            return bytes;
        }

        /// <summary>
        /// Salting with the server address makes the code differ per server while staying the same
        /// for a given machine, domain and user.
        /// </summary>
        internal static string GetSecureCode(string serverAddress)
        {
            byte[] salt = System.Text.Encoding.UTF8.GetBytes(serverAddress);
            string machineName = Environment.MachineName + Environment.UserDomainName + Environment.UserName;
            return getHashSHA1(machineName, salt);
        }

        /// <summary>
        /// Returns the physical address of the first adapter, in enumeration order, whose address
        /// text is non-empty, as hex digits without separators, or an empty string when none has
        /// one.
        /// </summary>
        public static string GetMACAddress()
        {
            NetworkInterface[] nics = NetworkInterface.GetAllNetworkInterfaces();
            string sMacAddress = string.Empty;
            foreach (NetworkInterface adapter in nics)
            {
                if (sMacAddress == String.Empty)// only return MAC Address from first card  
                {
                    sMacAddress = adapter.GetPhysicalAddress().ToString();
                }
            }

            return sMacAddress;
        }
        #endregion
    }
}

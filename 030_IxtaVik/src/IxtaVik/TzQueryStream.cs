using System;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text;
using System.Threading;
using ICSharpCode.SharpZipLib.Zip;

namespace IxtaVik
{
    /// <summary>
    /// Meldung der Netzwerkschicht mit ihrer Protokollstufe (wie <see cref="TzTypesSettings.LogLevel"/>)
    /// </summary>
    public delegate void LogMessageHandler(int level, string source, string message);

    /// <summary>
    /// Ausnahme der Netzwerkschicht mit ihrer Protokollstufe
    /// </summary>
    public delegate void LogExceptionHandler(int level, string source, Exception ex);

    /// <summary>
    /// Leitungsformat der Anfrage (wie IxtaVik.QueryStreamer, Version 2):
    /// Kopf von 32 Byte: Datengrösse (int), Kennung (Guid), Befehl, Ergebnis, Typ, Anzahl Anhänge,
    /// Flags (Speicher, XML, Kompression, Kind-Anfrage), Version, Prüfsumme (Summe der Bytes 0..29);
    /// danach das DataSet als XML mit Schema oder BinaryFormatter, wahlweise als Zip-Eintrag "DATA";
    /// danach je Anhang ein Kopf von 32 Byte (Grösse, Name mit 16 Zeichen, Prüfsumme) und der Dateiinhalt.
    /// </summary>
    public partial class TzQuery
    {
        #region Konstanten des Protokolls

        /// <summary>
        /// Version des Leitungsformats
        /// </summary>
        public const byte QUERY_VERSION = 2;

        /// <summary>
        /// Grösse des Kopfs einer Anfrage
        /// </summary>
        public const int QUERY_HEADER_SIZE = 32;

        /// <summary>
        /// Grösse des Kopfs eines Anhangs
        /// </summary>
        public const int QUERY_FILE_HEADER_SIZE = 32;

        const int FILE_NAME_SIZE = 16;
        const string DATA_ENTRY = "DATA";
        const int WAIT_STEP = 50;

        static readonly PropertyInfo socketProperty =
            typeof(NetworkStream).GetProperty("Socket", BindingFlags.Instance | BindingFlags.NonPublic);

        #endregion

        #region Protokollierung

        /// <summary>
        /// Meldungen der Netzwerkschicht; der Client-Manager hängt hier sein eigenes Protokoll ein
        /// </summary>
        public static LogMessageHandler OnLogMessage = (level, source, message) =>
        {
            if (TzTypesSettings.LogLevel >= level) TzTypesSettings.LogMessage(source, message);
        };

        /// <summary>
        /// Ausnahmen der Netzwerkschicht
        /// </summary>
        public static LogExceptionHandler OnLogException = (level, source, ex) =>
        {
            if (TzTypesSettings.LogLevel >= level) TzTypesSettings.LogException(source, ex);
        };

        static void Log(int level, string message)
        {
            LogMessageHandler handler = OnLogMessage;
            if (handler != null) handler(level, "TzQuery", message);
        }

        #endregion

        #region Zustand der Übertragung

        volatile bool processing;

        /// <summary>
        /// Ergebnis des letzten WaitData/Read/Send
        /// </summary>
        public TzQueryStateEnum state { get; private set; }

        /// <summary>
        /// Ausnahme des letzten fehlgeschlagenen WaitData/Read/Send
        /// </summary>
        public Exception exception { get; private set; }

        /// <summary>
        /// Sperrobjekt des Kanals (wird an Kopien weitergegeben)
        /// </summary>
        public object SyncRoot { get; private set; } = new object();

        /// <summary>
        /// true, solange die Anfrage gelesen oder gesendet wird
        /// </summary>
        public bool isProcessing
        {
            get { return processing; }
        }

        /// <summary>
        /// Anfrage wird beim Empfänger in einer eigenen Aufgabe verarbeitet (Flag im Kopf)
        /// </summary>
        public bool toChild { get; set; }

        /// <summary>
        /// Zeitpunkt, zu dem die Anfrage zuletzt gesendet bzw. gelesen wurde (Statusleiste des Hauptfensters)
        /// </summary>
        public DateTime Time { get; private set; }

        /// <summary>
        /// Grösse der Daten (DataSet ohne Anhänge, Bytes) beim letzten Senden bzw. Lesen
        /// </summary>
        public int DataSize { get; private set; }

        /// <summary>
        /// DataSet als XML mit Schema (sonst BinaryFormatter)
        /// </summary>
        public bool UseXML { get; set; } = true;

        #endregion

        #region Abbruch und Fehlertext

        /// <summary>
        /// Macht aus der Anfrage eine Abbruch-Anfrage für dieselbe Kennung (ohne Daten)
        /// </summary>
        public void Abort()
        {
            QueryType = TzQueryType.Abort;
            Empty = true;
        }

        /// <summary>
        /// Fehler der Antwort: Titel, Meldung und Beschreibung aus den Tabellen ErrorMessage oder ErrorFields
        /// </summary>
        /// <returns>Ergebnis der Antwort</returns>
        public TzCommandError GetErrorMessage(out string caption, out string message, out string description)
        {
            // Vorgabe, wenn keine Fehlertabelle passt: der Text des Fehlers ([TzLocalization] von TzCommandError)
            message = TzErrorProvider.ErrorMessage(Result);
            caption = Result.ToString();
            description = String.Empty;
            if (DS != null && !DS.Tables.Contains("ErrorRights"))
            {
                if (DS.Tables.Contains("ErrorMessage") && DS.Tables["ErrorMessage"].Rows.Count > 0)
                {
                    // Standardtabelle mit der Meldung
                    DataTable dtMessage = DS.Tables["ErrorMessage"];
                    caption = Cmd.ToString();
                    message = description = dtMessage.Rows[0]["message"].ToString();
                    if (dtMessage.Columns.Contains("description"))
                        description = dtMessage.Rows[0]["description"].ToString();
                }
                else if (!DS.Tables.Contains("ErrorProtocol") && DS.Tables.Contains("ErrorFields")
                    && DS.Tables["ErrorFields"].Rows.Count > 0)
                {
                    // Liste der fehlenden Felder: erste Zeile ist die Tabelle
                    DataTable dtErrors = DS.Tables["ErrorFields"];
                    caption = Cmd.ToString();
                    StringBuilder sb = new StringBuilder();
                    sb.Append(String.Format("Datatable '{0}' does not contains this fields:{1}", dtErrors.Rows[0][0], Environment.NewLine));
                    for (int i = 1; i < dtErrors.Rows.Count; i++)
                        sb.Append(" - " + dtErrors.Rows[i][0] + Environment.NewLine);
                    description = sb.ToString();
                }
            }
            return Result;
        }

        /// <summary>
        /// Fehlermeldung der Antwort als ein Text; withDescription: die Beschreibung anhängen, wenn sie mehr sagt
        /// </summary>
        public string GetErrorMessage(bool withDescription)
        {
            string caption, message, description;
            GetErrorMessage(out caption, out message, out description);
            if (withDescription && !String.IsNullOrEmpty(description) && description != message)
                return message + Environment.NewLine + description;
            return message;
        }

        #endregion

        #region Warten auf Daten

        /// <summary>
        /// Wartet, bis auf dem Kanal Daten anliegen, ohne sie zu lesen.
        /// Bei einem NetworkStream wird der Socket abgefragt; andere Ströme (SSL) liefern sofort true, Read blockiert dann.
        /// </summary>
        /// <param name="stream">Kanal</param>
        /// <param name="breakEvent">gesetzt: Warten abbrechen (state BREAK)</param>
        /// <param name="resetEvent">gesetzt: Warten neu beginnen (state RESET)</param>
        /// <returns>true, wenn Daten anliegen</returns>
        public bool WaitData(Stream stream, WaitHandle breakEvent, WaitHandle resetEvent = null)
        {
            state = TzQueryStateEnum.NONE;
            exception = null;
            try
            {
                if (stream == null) throw new TzQueryConnectionClosedException();
                NetworkStream networkStream = stream as NetworkStream;
                if (networkStream == null) return true;

                Socket socket = socketProperty == null ? null : socketProperty.GetValue(networkStream, null) as Socket;
                int timeout = TzTypesSettings.NetTimeout * 1000;
                Stopwatch sw = Stopwatch.StartNew();
                while (true)
                {
                    if (breakEvent != null && breakEvent.WaitOne(0, false))
                    {
                        state = TzQueryStateEnum.BREAK;
                        return false;
                    }
                    if (resetEvent != null && resetEvent.WaitOne(0, false))
                    {
                        state = TzQueryStateEnum.RESET;
                        return false;
                    }
                    if (socket != null)
                    {
                        // lesbar ohne Daten heisst: die Gegenseite hat geschlossen
                        if (socket.Poll(WAIT_STEP * 1000, SelectMode.SelectRead))
                        {
                            if (socket.Available > 0) return true;
                            throw new TzQueryConnectionClosedException();
                        }
                    }
                    else
                    {
                        if (networkStream.DataAvailable) return true;
                        Thread.Sleep(WAIT_STEP);
                    }
                    if (timeout > 0 && sw.ElapsedMilliseconds > timeout)
                        throw new TzQueryTimeoutException(timeout);
                }
            }
            catch (Exception ex)
            {
                return Fail("WaitData", ex, true);
            }
        }

        #endregion

        #region Lesen

        /// <summary>
        /// Liest eine Anfrage vom Kanal: Kopf, DataSet und Anhänge
        /// </summary>
        /// <param name="stream">Kanal</param>
        /// <param name="handler">Behandlung von Ausnahmen (z.B. Speichermangel: Daten über eine Datei), darf null sein</param>
        /// <returns>true, wenn die Anfrage vollständig gelesen wurde; sonst state und exception</returns>
        public bool Read(Stream stream, TzQueryExceptionHandler handler)
        {
            state = TzQueryStateEnum.NONE;
            exception = null;
            processing = true;
            try
            {
                if (stream == null) throw new TzQueryConnectionClosedException();
                byte[] header = new byte[QUERY_HEADER_SIZE];
                ReadBytes(stream, header, QUERY_HEADER_SIZE);
                byte countAttachments;
                int dataSize = ParseHeader(header, out countAttachments);
                DataSize = dataSize;
                Time = DateTime.Now;

                // frische Anfrage: nichts von der Vorgängerin übernehmen
                RetryOnError = false;
                attachments = new TzQueryAttachments();
                if (handler != null) handler.OnInit(this);

                ReadDataSet(stream, dataSize, handler);
                for (int i = 0; i < countAttachments; i++)
                    ReadAttachment(stream);

                state = TzQueryStateEnum.OK;
                Log(1, String.Format("Read: ID='{0}' CMD='{1}' RESULT='{2}' SIZE='{3}' ATTACHMENTS='{4}'", CmdGUID, Cmd, Result, dataSize, countAttachments));
                return true;
            }
            catch (Exception ex)
            {
                return Fail("Read", ex, true);
            }
            finally
            {
                processing = false;
            }
        }

        int ParseHeader(byte[] header, out byte countAttachments)
        {
            short checkSum = BitConverter.ToInt16(header, QUERY_HEADER_SIZE - 2);
            if (checkSum != GetCheckSum(header))
            {
                Log(1, "Query checksum failed");
                throw new TzQueryWrongHeaderException();
            }
            byte version = header[29];
            if (version != QUERY_VERSION) throw new TzQueryWrongVersionException(version);

            int dataSize = BitConverter.ToInt32(header, 0);
            if (dataSize < 0) throw new TzQueryWrongHeaderException();
            byte[] guid = new byte[16];
            Buffer.BlockCopy(header, 4, guid, 0, 16);
            CmdGUID = new Guid(guid);
            Cmd = (TzCommand)BitConverter.ToUInt16(header, 20);
            Result = (TzCommandError)BitConverter.ToUInt16(header, 22);
            QueryType = (TzQueryType)header[24];
            countAttachments = header[25];
            byte flags = header[28];
            UseMemory = (flags & 0x01) != 0;
            UseXML = (flags & 0x02) != 0;
            UseCompression = (flags & 0x04) != 0;
            toChild = (flags & 0x08) != 0;
            return dataSize;
        }

        void ReadDataSet(Stream stream, int dataSize, TzQueryExceptionHandler handler)
        {
            if (dataSize == 0)
            {
                // nur Kopf: leere Anfrage, das DataSet bleibt für Antworten benutzbar
                DS = new DataSet("DS");
                empty = true;
                return;
            }
            empty = false;

            string tempFile = null;
            Stream raw = null;
            try
            {
                // Rohdaten im Speicher oder in einer temporären Datei
                if (UseMemory)
                {
                    try
                    {
                        raw = new MemoryStream(dataSize);
                    }
                    catch (Exception ex) when (handler != null && handler.OnException(this, ex))
                    {
                        raw = null;
                    }
                }
                if (raw == null)
                {
                    tempFile = TzTypesSettings.GetTempFileName(false);
                    raw = new FileStream(tempFile, FileMode.Create, FileAccess.ReadWrite);
                }
                CopyBytes(stream, raw, dataSize);

                while (true)
                {
                    try
                    {
                        raw.Position = 0;
                        DS = DecodeDataSet(raw);
                        break;
                    }
                    catch (Exception ex) when (raw is MemoryStream && handler != null && handler.OnException(this, ex))
                    {
                        // Speicher reicht nicht: Rohdaten in eine Datei und von dort lesen
                        tempFile = TzTypesSettings.GetTempFileName(false);
                        FileStream fs = new FileStream(tempFile, FileMode.Create, FileAccess.ReadWrite);
                        raw.Position = 0;
                        raw.CopyTo(fs);
                        raw.Dispose();
                        raw = fs;
                    }
                }
            }
            finally
            {
                if (raw != null) raw.Dispose();
                if (tempFile != null) TzUtils.DeleteFile(tempFile, false);
            }
        }

        DataSet DecodeDataSet(Stream raw)
        {
            Stream source = raw;
            ZipInputStream zipStream = null;
            try
            {
                if (UseCompression)
                {
                    zipStream = new ZipInputStream(raw) { IsStreamOwner = false };
                    if (zipStream.GetNextEntry() == null) throw new TzQueryWrongHeaderException();
                    source = zipStream;
                }
                if (UseXML)
                {
                    DataSet ds = new DataSet();
                    ds.ReadXml(new GuidOverrideXmlReader(source), XmlReadMode.ReadSchema);
                    return ds;
                }
                return (DataSet)new BinaryFormatter { Binder = new DataSetBinder() }.Deserialize(source);
            }
            finally
            {
                if (zipStream != null) zipStream.Dispose();
            }
        }

        /// <summary>
        /// Lässt beim BinaryFormatter nur die Typen eines DataSets zu
        /// </summary>
        internal sealed class DataSetBinder : SerializationBinder
        {
            public override Type BindToType(string assemblyName, string typeName)
            {
                Type type = Type.GetType(typeName + ", " + assemblyName, false);
                Type element = type;
                while (element != null && element.HasElementType) element = element.GetElementType();
                if (element == null || !(element.Assembly == typeof(DataSet).Assembly || element.IsPrimitive || element.IsEnum
                    || element == typeof(object) || element == typeof(string) || element == typeof(decimal)
                    || element == typeof(DateTime) || element == typeof(DateTimeOffset) || element == typeof(TimeSpan)
                    || element == typeof(Guid) || element == typeof(Version) || element == typeof(DBNull) || element.FullName == "System.UnitySerializationHolder"
                    || element == typeof(System.Collections.ArrayList) || element == typeof(System.Collections.Hashtable)
                    || element == typeof(System.Collections.BitArray)))
                    throw new SerializationException("Type not allowed: " + typeName);
                return type;
            }
        }

        void ReadAttachment(Stream stream)
        {
            byte[] header = new byte[QUERY_FILE_HEADER_SIZE];
            ReadBytes(stream, header, QUERY_FILE_HEADER_SIZE);
            if (BitConverter.ToInt16(header, QUERY_FILE_HEADER_SIZE - 2) != GetCheckSum(header))
            {
                Log(1, "QueryAttachment checksum failed");
                throw new TzQueryWrongHeaderException();
            }
            long size = BitConverter.ToInt64(header, 0);
            if (size < 0) throw new TzQueryWrongHeaderException();
            StringBuilder name = new StringBuilder();
            for (int i = 8; i < 8 + FILE_NAME_SIZE && header[i] != 0; i++)
                name.Append((char)header[i]);

            string filePath = TzTypesSettings.GetTempFileName(false);
            Guid guid = CmdGUID;
            try
            {
                using (FileStream fs = new FileStream(filePath, FileMode.Create, FileAccess.Write))
                {
                    // Fortschritt des Anhangs für GetCopyStatus (Prozent)
                    CopyBytes(stream, fs, size, done => copyStatus[guid] = size <= 0 ? 100 : (int)(done * 100 / size));
                }
            }
            finally
            {
                int dummy;
                copyStatus.TryRemove(guid, out dummy);
            }
            attachments.Add(new TzQueryAttachment(name.ToString(), filePath, false, size) { removable = true });
        }

        #endregion

        #region Senden

        /// <summary>
        /// Sendet die Anfrage: Kopf, DataSet (ausser bei leerer Anfrage) und Anhänge
        /// </summary>
        /// <param name="stream">Kanal</param>
        /// <param name="handler">Behandlung von Ausnahmen (z.B. Speichermangel: Daten über eine Datei), darf null sein</param>
        /// <returns>true, wenn alles geschrieben wurde; sonst state und exception</returns>
        public bool Send(Stream stream, TzQueryExceptionHandler handler)
        {
            state = TzQueryStateEnum.NONE;
            exception = null;
            processing = true;
            string tempFile = null;
            try
            {
                if (stream == null) throw new TzQueryConnectionClosedException();
                if (handler != null) handler.OnInit(this);

                // Daten vorbereiten, damit die Grösse im Kopf steht
                MemoryStream data = null;
                int dataSize = 0;
                if (!Empty)
                {
                    while (true)
                    {
                        try
                        {
                            if (UseMemory)
                            {
                                data = new MemoryStream();
                                EncodeDataSet(data);
                                dataSize = (int)data.Length;
                            }
                            else
                            {
                                tempFile = TzTypesSettings.GetTempFileName(false);
                                using (FileStream fs = new FileStream(tempFile, FileMode.Create, FileAccess.Write))
                                {
                                    EncodeDataSet(fs);
                                    dataSize = (int)fs.Length;
                                }
                            }
                            break;
                        }
                        catch (Exception ex) when (UseMemory && handler != null && handler.OnException(this, ex))
                        {
                            // nochmals, jetzt über eine Datei
                            if (data != null) data.Dispose();
                            data = null;
                        }
                    }
                }

                DataSize = dataSize;
                Time = DateTime.Now;
                stream.Write(CreateHeader(dataSize), 0, QUERY_HEADER_SIZE);
                if (dataSize > 0)
                {
                    if (data != null)
                    {
                        byte[] buffer = data.GetBuffer();
                        int sent = 0;
                        while (sent < dataSize)
                        {
                            int count = Math.Min(TzTypesSettings.BufferSize, dataSize - sent);
                            stream.Write(buffer, sent, count);
                            sent += count;
                        }
                        data.Dispose();
                    }
                    else
                    {
                        using (FileStream fs = new FileStream(tempFile, FileMode.Open, FileAccess.Read))
                        {
                            CopyBytes(fs, stream, dataSize);
                        }
                    }
                }

                foreach (TzQueryAttachment attachment in attachments)
                {
                    using (FileStream fs = new FileStream(attachment.filePath, FileMode.Open, FileAccess.Read, FileShare.Read))
                    {
                        stream.Write(CreateFileHeader(attachment.name, fs.Length), 0, QUERY_FILE_HEADER_SIZE);
                        CopyBytes(fs, stream, fs.Length);
                    }
                }
                stream.Flush();

                state = TzQueryStateEnum.OK;
                Log(1, String.Format("Send: ID='{0}' CMD='{1}' RESULT='{2}' SIZE='{3}' ATTACHMENTS='{4}'", CmdGUID, Cmd, Result, dataSize, attachments.Count));
                return true;
            }
            catch (Exception ex)
            {
                return Fail("Send", ex, false);
            }
            finally
            {
                processing = false;
                if (tempFile != null) TzUtils.DeleteFile(tempFile, false);
            }
        }

        void EncodeDataSet(Stream target)
        {
            if (!UseCompression)
            {
                WriteDataSet(target);
                return;
            }
            using (ZipOutputStream zipStream = new ZipOutputStream(target) { IsStreamOwner = false })
            {
                zipStream.SetLevel(TzTypesSettings.CompressionLevel);
                zipStream.PutNextEntry(new ZipEntry(DATA_ENTRY));
                WriteDataSet(zipStream);
                zipStream.CloseEntry();
                zipStream.Finish();
            }
        }

        void WriteDataSet(Stream target)
        {
            if (UseXML)
            {
                GuidOverrideXmlWriter writer = new GuidOverrideXmlWriter(target);
                DS.WriteXml(writer, XmlWriteMode.WriteSchema);
                writer.Flush();
            }
            else
            {
                DS.RemotingFormat = SerializationFormat.Binary;
                new BinaryFormatter().Serialize(target, DS);
            }
        }

        byte[] CreateHeader(int dataSize)
        {
            byte[] header = new byte[QUERY_HEADER_SIZE];
            Buffer.BlockCopy(BitConverter.GetBytes(dataSize), 0, header, 0, 4);
            Buffer.BlockCopy(CmdGUID.ToByteArray(), 0, header, 4, 16);
            Buffer.BlockCopy(BitConverter.GetBytes((ushort)Cmd), 0, header, 20, 2);
            Buffer.BlockCopy(BitConverter.GetBytes((ushort)Result), 0, header, 22, 2);
            header[24] = (byte)QueryType;
            header[25] = attachments.Count;
            byte flags = 0;
            if (UseMemory) flags |= 0x01;
            if (UseXML) flags |= 0x02;
            if (UseCompression && dataSize > 0) flags |= 0x04;
            if (toChild) flags |= 0x08;
            header[28] = flags;
            header[29] = QUERY_VERSION;
            Buffer.BlockCopy(BitConverter.GetBytes(GetCheckSum(header)), 0, header, QUERY_HEADER_SIZE - 2, 2);
            return header;
        }

        static byte[] CreateFileHeader(string name, long size)
        {
            byte[] header = new byte[QUERY_FILE_HEADER_SIZE];
            Buffer.BlockCopy(BitConverter.GetBytes(size), 0, header, 0, 8);
            // Name: höchstens 16 Zeichen, je ein Byte
            for (int i = 0; i < name.Length && i < FILE_NAME_SIZE; i++)
                header[8 + i] = (byte)name[i];
            Buffer.BlockCopy(BitConverter.GetBytes(GetCheckSum(header)), 0, header, QUERY_FILE_HEADER_SIZE - 2, 2);
            return header;
        }

        #endregion

        #region Hilfsfunktionen

        /// <summary>
        /// Prüfsumme: Summe aller Bytes ausser den letzten zwei
        /// </summary>
        static short GetCheckSum(byte[] bytes)
        {
            short result = 0;
            for (int i = 0; i < bytes.Length - 2; i++)
                result += bytes[i];
            return result;
        }

        static void ReadBytes(Stream stream, byte[] buffer, int count)
        {
            int read = 0;
            while (read < count)
            {
                int n = stream.Read(buffer, read, count - read);
                if (n <= 0) throw new TzQueryConnectionClosedException();
                read += n;
            }
        }

        /// <summary>
        /// Fortschritt (Prozent) des Anhangs, den die Antwort auf die Anfrage cmdGUID gerade liest; 0, wenn keiner gelesen wird
        /// </summary>
        public static int GetCopyStatus(Guid cmdGUID)
        {
            int status;
            return copyStatus.TryGetValue(cmdGUID, out status) ? status : 0;
        }

        static readonly System.Collections.Concurrent.ConcurrentDictionary<Guid, int> copyStatus = new System.Collections.Concurrent.ConcurrentDictionary<Guid, int>();

        static void CopyBytes(Stream source, Stream target, long count, Action<long> progress = null)
        {
            int bufferSize = (int)Math.Min(count, target is FileStream || source is FileStream ? TzTypesSettings.BufferFileSize : TzTypesSettings.BufferSize);
            byte[] buffer = new byte[Math.Max(bufferSize, 1)];
            long done = 0;
            while (done < count)
            {
                int n = source.Read(buffer, 0, (int)Math.Min(buffer.Length, count - done));
                if (n <= 0) throw new TzQueryConnectionClosedException();
                target.Write(buffer, 0, n);
                done += n;
                if (progress != null) progress(done);
            }
        }

        /// <summary>
        /// Hält den Fehler fest: Zustand aus der Art der Ausnahme
        /// </summary>
        bool Fail(string source, Exception ex, bool reading)
        {
            exception = ex;
            state = GetState(ex, reading);
            if (state == TzQueryStateEnum.ReadFailed || state == TzQueryStateEnum.WriteFailed)
            {
                Log(0, String.Format("{0}: CMD='{1}' state='{2}' {3}", source, Cmd, state, ex.Message));
                LogExceptionHandler handler = OnLogException;
                if (handler != null) handler(1, "TzQuery." + source, ex);
            }
            else
            {
                Log(1, String.Format("{0}: CMD='{1}' state='{2}' {3}", source, Cmd, state, ex.Message));
            }
            return false;
        }

        static TzQueryStateEnum GetState(Exception ex, bool reading)
        {
            if (ex is TzQueryConnectionClosedException || ex is ObjectDisposedException)
                return TzQueryStateEnum.NODATA;
            if (ex is TzQueryWrongHeaderException)
                return TzQueryStateEnum.WRONG_HEADER;
            if (ex is TzQueryWrongVersionException)
                return TzQueryStateEnum.WRONG_VERSION;
            if (ex is TzQueryTimeoutException)
                return TzQueryStateEnum.TIMEOUT;
            if (ex is TzQueryCancelledException || ex is ThreadAbortException || ex is ThreadInterruptedException)
                return TzQueryStateEnum.BREAK;
            SocketException socketException = ex as SocketException ?? ex.InnerException as SocketException;
            if (socketException != null)
            {
                switch (socketException.SocketErrorCode)
                {
                    case SocketError.TimedOut:
                    case SocketError.WouldBlock:
                        return TzQueryStateEnum.TIMEOUT;
                    case SocketError.ConnectionReset:
                    case SocketError.ConnectionAborted:
                    case SocketError.Shutdown:
                    case SocketError.NotConnected:
                    case SocketError.Disconnecting:
                        return TzQueryStateEnum.NODATA;
                }
            }
            return reading ? TzQueryStateEnum.ReadFailed : TzQueryStateEnum.WriteFailed;
        }

        #endregion
    }
}

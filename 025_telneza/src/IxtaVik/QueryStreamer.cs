/*
 * Sends and receives a query over a byte stream as a fixed-size header, an optional serialized
 * DataSet body and a run of attachment files. Write serializes query.DS as XML or binary and can
 * zip it, staging through memory or temp files, then emits the header, the body and each
 * attachment with its own file header; Read consumes the same sequence in the same order.
 * SetHeader and GetHeader pack and unpack the header, whose version byte selects the number
 * encoding and the attachment header layout. Fields such as version, dataSize, countAttachments
 * and the Use* flags are instance state shared across calls, and GetHeader overwrites them from
 * whatever header it receives.
 */
using System;
using System.Text;
using System.IO;
using System.Data;
using System.Threading;
using System.Collections;
using System.Runtime.Serialization.Formatters.Binary;
using TelneZa;
using ICSharpCode.SharpZipLib.Zip;

namespace IxtaVik
{
	/// <summary>
	///  streamer for query
	/// </summary>
	public class QueryStreamer : IQueryStreamer<IQuery>
	{
		//служебные переменные
		private static int counter;
		/// <summary>
		/// Per-call number taken from the static counter by Interlocked.Increment in Read and
		/// Write, so concurrent instances get distinct values; used only to name LogDS output
		/// files.
		/// </summary>
		private uint sequenceNumber;
		/// <summary>
		/// Set at the start of each Read or Write; every helper reads and fills this query, so the
		/// helpers only make sense during one of those calls.
		/// </summary>
		private IQuery query;

		//header fields
		private byte version = Types.QUERY_VERSION;
		/// <summary>
		/// Body length in bytes after serialization and any compression; SetHeader writes it into
		/// header bytes 0-3 and GetHeader reads it back, where 0 means an empty query.
		/// </summary>
		private int dataSize;
		/// <summary>
		/// On write it is taken from query.Attachments.Count; on read it comes from the header and
		/// decides how many attachment blocks Read consumes.
		/// </summary>
		private byte countAttachments;

		/// <summary>
		/// Reused buffer holding the last header built or parsed; Write sends exactly
		/// QUERY_HEADER_SIZE bytes of it.
		/// </summary>
		private byte[] headerBytes = new byte[Types.QUERY_HEADER_SIZE];
		/// <summary>
		/// Carried only in flag bit 3 of version 1 and 2 headers; the version 0 branches neither
		/// write nor read it.
		/// </summary>
		public bool isAsync;

		//ограничение использования памяти
		private bool sendAll = Types.QuerySendAll;
		/// <summary>
		/// These flags are written into the header and replaced by the received values in
		/// GetHeader, so after a Read they describe the sender's choices.
		/// </summary>
		public bool UseMemory = true;
		public bool UseXML = true;
		public bool UseCompression = Types.WithCompression;

		/// <summary>
		/// Versions 0 and 1 use the Utils hex conversions for numbers and a name-first attachment
		/// header; any other version uses BitConverter's native byte order.
		/// </summary>
		private bool IsVersion01 { get { return version == 0 || version == 1; } }
		private int FileHeaderSize { get { return IsVersion01 ? Types.QUERY_FILE_HEADER_SIZE_260 : Types.QUERY_FILE_HEADER_SIZE_32; } }

		void LogMessage(String msg)
		{
			if (!Types.isLogEnabled)
				return;
			Utils.LogMessage(msg);
		}

		void LogDS(bool readOrSend)
		{
			// Example: with sequence number 26, a read produces a name starting "0000001A_R_"
			// followed by the command name.
			var name = String.Format("{0:X8}_{1}_{2}.xml", sequenceNumber, readOrSend ? "R" : "S", query.Cmd);
			var path = Path.Combine(Types.LOGDIR, name);
			// The path logged is the one SaveToFile returns, not the one passed in.
			path = Utils.SaveToFile(query.DS, path);
			LogMessage(String.Format("{0}: path='{1}'", readOrSend ? "Read Query" : "Send Query", path));
		}

		void ReadHeader(Stream stream, int headerSize, out byte[] bytes)
		{
			bytes = new byte[headerSize];
			// The MemoryStream wraps the fixed array, so the bytes ReadData copies land directly
			// in the returned buffer.
			using(MemoryStream ms = new MemoryStream(bytes))
			{
				ReadData(stream, ms, headerSize, true);
			}
		}

		/// <summary>
		/// Copies exactly size bytes from stream to streamOut in chunks, then rewinds streamOut.
		/// The chunk is capped at BufferFileSize for file output and BufferSize otherwise, and
		/// shrinks to size when size is smaller.
		/// </summary>
		void ReadData(Stream stream, Stream streamOut, long size, bool isHeader = false)
		{
			//to memory or disk
			int defaultBufferSize = streamOut is FileStream ? Types.BufferFileSize : Types.BufferSize;
			int bufferSize = size < defaultBufferSize ? (int)size : defaultBufferSize;
			byte[] buffer = new byte[bufferSize];

			long sizeReaded = 0;

			if(Types.LogLevel > 0)
				LogMessage(String.Format("Read {0} bytes: Size='{1}' BufferSize='{2}'", isHeader ? "Header" : "Data", size, bufferSize));

			while(sizeReaded < size)
			{
				long sizeRemain = size - sizeReaded;

				// Example: size 10000 with a 4096 buffer asks for 4096, 4096, then 1808 bytes;
				// Read may return fewer, and the loop simply asks again for the rest.
				int readRemain = sizeRemain < bufferSize ? (int)sizeRemain : bufferSize;
				int readed = stream.Read(buffer, 0, readRemain);
				// A zero-byte read means the peer closed before the announced length arrived.
				if(readed <= 0)
					throw new QueryConnectionClosedException();
				if(Types.LogLevel > 0)
					LogMessage(String.Format("Read {0} bytes: '{1}'", isHeader ? "Header" : "Data", readed));

				if(Types.LogLevel > 1)
				{
					var str = BitConverter.ToString(buffer, 0, readed);
					LogMessage(String.Format("{0}[{2} BEGIN]{0}{1}{0}[{2} END]", Environment.NewLine, str, isHeader ? "HEADER" : "DATA"));
				}
				sizeReaded += readed;
				streamOut.Write(buffer, 0, readed);
			}

			if (Types.LogLevel > 0)
				LogMessage(String.Format("Read {0} bytes OK", isHeader ? "Header" : "Data"));
			// Rewinding matters because ReadDS and ZipInputStream consume streamOut from its
			// start.
			streamOut.Position = 0;
		}

		/// <summary>
		/// Replaces query.DS with a DataSet parsed from stream: XML with embedded schema when
		/// UseXML is set, otherwise BinaryFormatter with TzQuery.DataSetBinder as its binder. The
		/// format has to match the UseXML flag the sender put in the header.
		/// </summary>
		void ReadDS(Stream stream)
		{
			if(stream.Position != 0)
				stream.Position = 0;
			if(UseXML)
			{
				query.DS = new DataSet();
				query.DS.ReadXml(stream, XmlReadMode.ReadSchema);
			}
			else
			{
				var formatter = new BinaryFormatter { Binder = new TzQuery.DataSetBinder() };
				query.DS = (DataSet)formatter.Deserialize(stream);
			}
		}

		/// <summary>
		/// Mirrors ReadDS: XML with schema, or a DataSet switched to binary remoting format and
		/// written by BinaryFormatter, chosen by UseXML.
		/// </summary>
		void WriteDS(Stream stream)
		{
			if(UseXML)
			{
				query.DS.WriteXml(stream, XmlWriteMode.WriteSchema);
			}
			else
			{
				query.DS.RemotingFormat = SerializationFormat.Binary;
				var formatter = new BinaryFormatter();
				formatter.Serialize(stream, query.DS);
			}
		}

		/// <summary>
		/// Extracts only the first zip entry into stream, using the entry's declared Size as the
		/// byte count, and rewinds stream afterwards for ReadDS.
		/// </summary>
		void UnzipStream(ZipInputStream zipStream, Stream stream)
		{
			int size;
			byte[] buffer;

			if(stream.Position != 0)
				stream.Position = 0;
			// The cast to int limits an entry to int range.
			int sizeReceived = (int)zipStream.GetNextEntry().Size;

			//Начальные установки
			size = sizeReceived < Types.BufferFileSize ? sizeReceived : Types.BufferFileSize;
			buffer = new byte[size];
			int sizeRead = 0;
			while(sizeRead < sizeReceived)
			{
				int sizeRemain = sizeReceived - sizeRead;
				int sizeToRead = sizeRemain < size ? sizeRemain : size;
				int readed = zipStream.Read(buffer, 0, sizeToRead);
				// If the zip data ends early, copying stops without error and stream ends up
				// shorter than the declared size.
				if(readed <= 0)
					break;
				stream.Write(buffer, 0, readed);
				sizeRead += readed;
			}
			stream.Position = 0;
		}

		/// <summary>
		/// Fills headerBytes from query and dataSize, so Write calls it only after the body has
		/// been produced. Layout: 0-3 dataSize, 4-19 query ID, 20-21 Cmd, 22-23 Result, 24 Type,
		/// 25-28 version-specific, 29 version, last two bytes checksum.
		/// </summary>
		void SetHeader()
		{
			//Количество приложений
			countAttachments = query.Attachments.Count;

			if(IsVersion01)
			{
				Buffer.BlockCopy(Utils.ConvertIntToHex(dataSize), 0, headerBytes, 0, 4);
				Buffer.BlockCopy(query.ID.ToByteArray(), 0, headerBytes, 4, 16);
				Buffer.BlockCopy(Utils.ConvertShortToHex((Int16)query.Cmd), 0, headerBytes, 20, 2);
				Buffer.BlockCopy(Utils.ConvertShortToHex((Int16)query.Result), 0, headerBytes, 22, 2);
			}
			else
			{
				Buffer.BlockCopy(BitConverter.GetBytes(dataSize), 0, headerBytes, 0, 4);
				Buffer.BlockCopy(query.ID.ToByteArray(), 0, headerBytes, 4, 16);
				Buffer.BlockCopy(BitConverter.GetBytes((Int16)query.Cmd), 0, headerBytes, 20, 2);
				Buffer.BlockCopy(BitConverter.GetBytes((Int16)query.Result), 0, headerBytes, 22, 2);
			}

			switch(version)
			{
				case 0:
					headerBytes[24] = (byte)query.Type;
					// Version 0 stores each flag in its own byte, and byte 26 is 0 when UseMemory
					// is true.
					headerBytes[25] = (byte)(UseCompression ? 1 : 0);
					headerBytes[26] = (byte)(UseMemory ? 0 : 1);
					headerBytes[27] = countAttachments;
					headerBytes[28] = 0;
					break;
				case 1:
				case 2:
					headerBytes[24] = (byte)query.Type;
					headerBytes[25] = countAttachments;
					headerBytes[26] = 0;
					headerBytes[27] = 0;

					// Versions 1 and 2 pack the flags into byte 28: bit 0 UseMemory, bit 1 UseXML,
					// bit 2 UseCompression, bit 3 isAsync. Example: UseMemory and UseCompression
					// true with the others false gives 1 + 4 = 5.
					BitArray bits = new BitArray(8);
					bits.Set(0, UseMemory);
					bits.Set(1, UseXML);
					bits.Set(2, UseCompression);
					bits.Set(3, isAsync);
					bits.Set(4, false);
					bits.Set(5, false);
					bits.Set(6, false);
					bits.Set(7, false);
					byte b = 0;
					for(int i = 0; i < bits.Count; i++)
						if(bits.Get(i))
							b += (byte)(1 << i);

					headerBytes[28] = b;
					break;
			}

			headerBytes[29] = version;

			// The checksum covers every byte except the last two, so it is computed only after
			// byte 29 holds the version.
			Int16 checkSumm = GetCheckSumm(headerBytes);
			Buffer.BlockCopy(IsVersion01 ? Utils.ConvertShortToHex(checkSumm) : BitConverter.GetBytes(checkSumm), 0, headerBytes, Types.QUERY_HEADER_SIZE - 2, 2);

			LogMessage(String.Format("Query: DataSize='{0}' cmd='{1}' result='{2}'", dataSize, query.Cmd, query.Result));
			if(Types.LogLevel > 1)
			{
				String str = BitConverter.ToString(headerBytes);
				LogMessage(String.Format("{0}[HEADER BEGIN]{0}{1}{0}[HEADER END]", Environment.NewLine, str));
			}
		}

		/// <summary>
		/// Parses a received header into query and the instance fields. The version byte is read
		/// first because it selects the number encoding. The checksum is compared after all fields
		/// are parsed and before the version check, so a corrupt header raises
		/// QueryWrongHeaderException even when its version is unknown.
		/// </summary>
		void GetHeader(byte[] bytes)
		{
			byte[] partBytes;

			Buffer.BlockCopy(bytes, 0, headerBytes, 0, Types.QUERY_HEADER_SIZE);

			version = headerBytes[29];

			// Placeholder that both branches below overwrite.
			Int16 headerCheckSumm = 0x7FFF;

			if(IsVersion01)
			{
				partBytes = new byte[4];
				Buffer.BlockCopy(headerBytes, 0, partBytes, 0, 4);
				dataSize = Utils.ConvertHexToInt(partBytes);
				partBytes = new byte[16];
				Buffer.BlockCopy(headerBytes, 4, partBytes, 0, 16);
				query.ID = new Guid(partBytes);
				partBytes = new byte[2];
				Buffer.BlockCopy(headerBytes, 20, partBytes, 0, 2);
				// Cmd and Result travel as 16-bit values; casting through UInt16 keeps values
				// above 32767 from going negative before the enum conversion.
				query.Cmd = (TelneZa.TzCommand)((UInt16)Utils.ConvertHexToShort(partBytes));
				partBytes = new byte[2];
				Buffer.BlockCopy(headerBytes, 22, partBytes, 0, 2);
				query.Result = (TelneZa.TzCommandError)((UInt16)Utils.ConvertHexToShort(partBytes));
				partBytes = new byte[2];
				Buffer.BlockCopy(headerBytes, Types.QUERY_HEADER_SIZE - 2, partBytes, 0, 2);
				headerCheckSumm = Utils.ConvertHexToShort(partBytes);
			}
			else
			{
				dataSize = BitConverter.ToInt32(headerBytes, 0);
				partBytes = new byte[16];
				Buffer.BlockCopy(headerBytes, 4, partBytes, 0, 16);
				query.ID = new Guid(partBytes);
				query.Cmd = (TelneZa.TzCommand)((UInt16)BitConverter.ToInt16(headerBytes, 20));
				query.Result = (TelneZa.TzCommandError)((UInt16)BitConverter.ToInt16(headerBytes, 22));
				headerCheckSumm = BitConverter.ToInt16(headerBytes, Types.QUERY_HEADER_SIZE - 2);
			}

			Boolean isWrongVersionCase = false;

			switch(version)
			{
				case 0:
					query.Type = (QueryType)headerBytes[24];
					UseCompression = headerBytes[25] == 1;
					UseMemory = headerBytes[26] == 0;
					countAttachments = headerBytes[27];
					// Version 0 has no XML flag, so XML is assumed.
					UseXML = true;
					break;
				case 1:
				case 2:
					query.Type = (QueryType)headerBytes[24];
					countAttachments = headerBytes[25];
					BitArray bits = new BitArray(new byte[] { headerBytes[28] });
					UseMemory = bits.Get(0);
					UseXML = bits.Get(1);
					UseCompression = bits.Get(2);
					isAsync = bits.Get(3);
					break;
				default:
					isWrongVersionCase = true;
					break;
			}

			Int16 summ = GetCheckSumm(headerBytes);

			LogMessage(String.Format("Query: DataSize='{0}' cmd='{1}' result='{2}'", dataSize, query.Cmd, query.Result));
			if(Types.LogLevel > 1)
			{
				String str = BitConverter.ToString(headerBytes);
				LogMessage(String.Format("{0}[HEADER BEGIN]{0}{1}{0}[HEADER END]", Environment.NewLine, str));
			}

			if(summ != headerCheckSumm)
			{
				LogMessage("Query checkSumm failed");
				throw new QueryWrongHeaderException();
			}

			if(isWrongVersionCase)
				throw new QueryWrongVersionException(version);
		}

		/// <summary>
		/// Adds every byte except the last two into an Int16; in the default unchecked context the
		/// sum wraps past 32767 instead of throwing. Example: bytes 1, 2, 3 followed by two
		/// checksum bytes give 6.
		/// </summary>
		Int16 GetCheckSumm(byte[] bytes)
		{
			Int16 result = 0;
			// Считаем контрольную сумму байт
			for(int i = 0; i < (bytes.Length - 2); i++)
			{
				var hexValue = bytes[i];
				result += hexValue;
			}
			return result;
		}

		/// <summary>
		/// Builds the per-attachment header. Versions 0 and 1 put the name in bytes 0-254 and the
		/// size as a 4-byte value at 255, with no checksum; other versions put an 8-byte size
		/// first, a 16-byte name at offset 8 and a checksum in the last two bytes.
		/// </summary>
		byte[] SetFileHeader(QueryAttachment attachment)
		{
			var headerBytes = new byte[FileHeaderSize];
			if(IsVersion01)
			{
				Buffer.BlockCopy(Utils.ConvertStringToBytes(attachment.name, 255), 0, headerBytes, 0, 255);
				// The size is cast to int here, so this layout carries only int-range sizes.
				Buffer.BlockCopy(Utils.ConvertIntToHex((int)attachment.size), 0, headerBytes, 255, 4);
			}
			else
			{
				Buffer.BlockCopy(BitConverter.GetBytes(attachment.size), 0, headerBytes, 0, 8);
				Buffer.BlockCopy(Utils.ConvertStringToBytes(attachment.name, 16), 0, headerBytes, 8, 16);
				var checkSumm = GetCheckSumm(headerBytes);
				Buffer.BlockCopy(BitConverter.GetBytes(checkSumm), 0, headerBytes, headerBytes.Length - 2, 2);
			}
			return headerBytes;
		}

		/// <summary>
		/// Reverses SetFileHeader and returns an attachment whose file path comes from
		/// Utils.GetTempFileName(true). For versions other than 0 and 1, a checksum mismatch
		/// returns null, which Read turns into an exception.
		/// </summary>
		QueryAttachment GetFileHeader(byte[] bytes)
		{
			if(IsVersion01)
			{
				byte[] partBytes = new byte[255];
				Buffer.BlockCopy(bytes, 0, partBytes, 0, 255);
				var name = Utils.ConvertBytesToString(partBytes);
				partBytes = new byte[4];
				Buffer.BlockCopy(bytes, 255, partBytes, 0, 4);
				var size = Utils.ConvertHexToInt(partBytes);
				return new QueryAttachment(name, Utils.GetTempFileName(true), false, size);
			}
			else
			{
				long size = BitConverter.ToInt64(bytes, 0);
				byte[] partBytes = new byte[16];
				Buffer.BlockCopy(bytes, 8, partBytes, 0, 16);
				var name = Utils.ConvertBytesToString(partBytes);
				var controlSumm = BitConverter.ToInt16(bytes, bytes.Length - 2);
				var checkSumm = GetCheckSumm(bytes);
				if(controlSumm != checkSumm)
				{
					LogMessage("QueryAttachment checkSumm failed");
					return null;
				}

				return new QueryAttachment(name, Utils.GetTempFileName(true), false, size);
			}
		}

		/// <summary>добавляет в массив ExtendedProperties идентификатор запроса и код выполнения запроса</summary>
		public void AddExtendedProperties()
		{
			// Creates an empty DataSet when none exists so the keys have somewhere to go. Keys
			// that are already present are left untouched, and RES is added only for a result
			// other than NONE.
			if(query.DS == null)
				query.DS = new DataSet();
			if(!query.DS.ExtendedProperties.ContainsKey("CMD"))
				query.DS.ExtendedProperties.Add("CMD", query.Cmd);
			if(!query.DS.ExtendedProperties.ContainsKey("ID"))
				query.DS.ExtendedProperties.Add("ID", query.ID);
			if(!query.DS.ExtendedProperties.ContainsKey("RES"))
				if(query.Result != TelneZa.TzCommandError.NONE)
					query.DS.ExtendedProperties.Add("RES", query.Result);
		}

		/// <summary>
		/// Reads the dataSize body announced by GetHeader into query.DS, so it must follow
		/// GetHeader. A size of zero marks the query empty and leaves DS as it is. The memory path
		/// buffers in MemoryStreams; the disk path uses temp files that are deleted on every exit.
		/// </summary>
		void ReadData(Stream stream)
		{
			if(dataSize < 0)
				throw new Exception("DataSize < 0");
			if(dataSize == 0)
			{
				query.Empty = true;
				return;
			}
			query.Empty = false;

			if(UseMemory)
			{
				// Capacity matches dataSize so the buffer need not grow while ReadData fills it.
				using(MemoryStream ms = new MemoryStream(dataSize))
				{
					//read data
					ReadData(stream, ms, dataSize);
					//unzip or not
					if(UseCompression)
					{
						using(ZipInputStream zs = new ZipInputStream(ms))
						{
							using(MemoryStream msUnzip = new MemoryStream())
							{
								UnzipStream(zs, msUnzip);
								ReadDS(msUnzip);
							}
						}
					}
					else
						ReadDS(ms);
				}
			}
			else
			{
				//читаем во временный файл
				String tempFile1 = String.Empty;
				String tempFile2 = String.Empty;

				// The inner finally closes the streams before this outer one deletes the temp
				// files; tempFile2 stays empty when the body is not compressed.
				try
				{
					tempFile1 = Utils.GetTempFileName(false);

					FileStream fs1 = null;
					FileStream fs2 = null;
					ZipInputStream zs = null;

					try
					{
						fs1 = new FileStream(tempFile1, FileMode.OpenOrCreate);

						//read data
						ReadData(stream, fs1, dataSize);

						//unzip or not
						if(UseCompression)
						{
							//создаем файл для распаковки датасета
							tempFile2 = Utils.GetTempFileName(false);
							fs2 = new FileStream(tempFile2, FileMode.OpenOrCreate);
							zs = new ZipInputStream(fs1);
							UnzipStream(zs, fs2);
							ReadDS(fs2);
						}
						else
							ReadDS(fs1);
					}
					finally
					{
						if(fs1 != null)
						{
							fs1.Close();
							fs1 = null;
						}
						if(fs2 != null)
						{
							fs2.Close();
							fs2 = null;
						}
						if(zs != null)
						{
							zs.Close();
							zs = null;
						}
					}
				}
				finally
				{
					TzUtils.DeleteFile(tempFile1, false);
					TzUtils.DeleteFile(tempFile2, false);
				}
			}
			Utils.FixDataSetDateTime(query.DS, false);
		}

		/// <summary>
		/// Returns an empty string when Result is zero, otherwise the message part of the overload
		/// below.
		/// </summary>
		public String GetErrorMessage()
		{
			if((UInt16)query.Result == 0)
				return String.Empty;
			String caption;
			String message;
			String description;
			GetErrorMessage(out caption, out message, out description);
			return message;
		}

		public TelneZa.TzCommandError GetErrorMessage(out String caption, out String message, out String description)
		{
			//Случай по умолчанию, если таблица не удовлетворим требованиям
			message = query.Result.ToString();
			caption = query.Result.ToString();
			description = String.Empty;
			// All three texts default to the Result name. A DataSet with an ErrorRights table
			// keeps those defaults. Otherwise an ErrorMessage table supplies Cmd as the caption
			// and the first row's message and optional description, and an ErrorFields table, when
			// there is no ErrorProtocol table, becomes a list.
			if(query.DS != null && !query.DS.Tables.Contains("ErrorRights"))
			{
				//Случай, когда возвращается стандартная таблица
				if(query.DS.Tables.Contains("ErrorMessage"))
				{
					// Only row 0 of the message table is used.
					DataTable dtMessage = query.DS.Tables["ErrorMessage"].Copy();
					caption = query.Cmd.ToString();
					message = description = dtMessage.Rows[0]["message"].ToString();
					if(dtMessage.Columns.Contains("description"))
					{
						description = dtMessage.Rows[0]["description"].ToString();
					}
				}

				//Случай, когда возвращается список отсутствующих полей
				else if(!query.DS.Tables.Contains("ErrorProtocol") && query.DS.Tables.Contains("ErrorFields"))
				{
					caption = query.Cmd.ToString();
					message = query.Result.ToString();
					DataTable dtErrors = query.DS.Tables["ErrorFields"];
					StringBuilder sb = new StringBuilder();
					//Первая строка - заголовок
					sb.Append(String.Format("Datatable '{0}' does not contains this fields:{1}", dtErrors.Rows[0][0].ToString(), Environment.NewLine));
					for(int i = 1; i < dtErrors.Rows.Count; i++)
						sb.Append(" - " + dtErrors.Rows[i][0].ToString() + Environment.NewLine);
					description = sb.ToString();
				}
			}
			return query.Result;
		}

		//=====================================================================
		//                      Streamer methods part
		//=====================================================================

		/// <summary>Запись таблиц на передачу</summary>
		public void Write(IQuery query, Stream stream)
		{
			// Sends in the order Read expects: the header, the body unless the query is empty,
			// then each attachment as a file header followed by the raw file bytes.
			if(query == null)
				throw new ArgumentNullException("query is null");
			this.query = query;
			this.sequenceNumber = (uint)Interlocked.Increment(ref counter);
			String tempFile1 = String.Empty;
			String tempFile2 = String.Empty;
			byte[] bytes = null;
			try
			{
				LogMessage("Send data...");
				// An empty query sends only the header with dataSize 0, which Read treats as
				// Empty.
				if(query.Empty)
				{
					dataSize = 0;
				}
				else
				{
					// Converts the DS dates before serializing; the reading side calls the same
					// helper with false after loading.
					Utils.FixDataSetDateTime(query.DS, true);

					//если используем память, то данные пишем в поток в памяти
					if(UseMemory)
					{
						if(UseCompression)
						{
							using(MemoryStream ms = new MemoryStream())
							{
								using(ZipOutputStream zipStream = new ZipOutputStream(ms))
								{
									// Compression level 1 and a single entry named DATA;
									// UnzipStream on the reader extracts just this first entry.
									zipStream.SetLevel(1);
									ZipEntry zipEntry = new ZipEntry("DATA");
									zipStream.PutNextEntry(zipEntry);
									WriteDS(zipStream);
									zipStream.CloseEntry();
									zipStream.Finish();
									// GetBuffer returns the whole backing array, which can be
									// longer than the data, so dataSize comes from Length and only
									// that many bytes are sent. The array stays referenced after
									// the stream is disposed.
									bytes = ms.GetBuffer();
									dataSize = (int)ms.Length;
								}
							}
						}
						else
						{
							using(MemoryStream ms = new MemoryStream())
							{
								WriteDS(ms);
								bytes = ms.GetBuffer();
								dataSize = (int)ms.Length;
							}
						}
					}
					else
					{
						// Disk path: the DataSet goes to tempFile1 and is optionally zipped into
						// tempFile2; either way, tempFile2 names the file that gets sent.
						tempFile1 = Utils.GetTempFileName(false);
						using(FileStream fs1 = new FileStream(tempFile1, FileMode.OpenOrCreate))
						{
							WriteDS(fs1);

							FileInfo fileInfo = null;

							if(UseCompression)
							{
								//создаем файл для сжатия данных, если это необходимо
								tempFile2 = Utils.GetTempFileName(false);
								using(FileStream fs2 = new FileStream(tempFile2, FileMode.OpenOrCreate))
								{
									using(ZipOutputStream zipStream = new ZipOutputStream(fs2))
									{
										fileInfo = new FileInfo(tempFile1);
										zipStream.SetLevel(1);
										ZipEntry zipEntry = new ZipEntry("DATA");
										zipEntry.DateTime = fileInfo.CreationTime;
										zipEntry.Size = fileInfo.Length;
										zipStream.PutNextEntry(zipEntry);
										// The copy loop stops when fs1.Read returns 0 at end of
										// file, not on sizeRemain.
										int sizeRemain = (int)fileInfo.Length;
										byte[] bytes2 = new byte[(sizeRemain < Types.BufferFileSize) ? sizeRemain : Types.BufferFileSize];
										fs1.Position = 0;

										int sizeWrote = 0;
										while((sizeWrote = fs1.Read(bytes2, 0, bytes2.Length)) != 0)
										{
											zipStream.Write(bytes2, 0, sizeWrote);
										}
										zipStream.Finish();
									}
								}
							}
							else
								tempFile2 = tempFile1;

							// Without compression tempFile2 equals tempFile1, so this is the
							// uncompressed file's length.
							fileInfo = new FileInfo(tempFile2);
							dataSize = (int)fileInfo.Length;
						}
					}
				}

				//Формирование заголовка и послед. передача
				SetHeader();

				// SetHeader has just used dataSize, so the header announces exactly the body
				// length sent below.
				if(query.Empty)
				{
					LogMessage("SendHeader");
					stream.Write(headerBytes, 0, Types.QUERY_HEADER_SIZE);
					if(Types.LogLevel > 1)
					{
						var str = BitConverter.ToString(headerBytes, 0, Types.QUERY_HEADER_SIZE);
						LogMessage(String.Format("{0}[HEADER BEGIN]{0}{1}{0}[HEADER END]", Environment.NewLine, str));
					}
				}
				else
				{
					//сначала передаем данные, если они есть
					bool isSendAll = sendAll && dataSize < 10485760;
					// When QuerySendAll is on, bodies below 10485760 bytes go out in a single
					// Write; larger ones are always chunked.
					LogMessage("SendHeader");
					stream.Write(headerBytes, 0, Types.QUERY_HEADER_SIZE);
					if(Types.LogLevel > 1)
					{
						var str = BitConverter.ToString(headerBytes, 0, Types.QUERY_HEADER_SIZE);
						LogMessage(String.Format("{0}[HEADER BEGIN]{0}{1}{0}[HEADER END]", Environment.NewLine, str));
					}
					if(UseMemory)
					{
						if(isSendAll)
						{
							LogMessage("Use memory, send all");
							stream.Write(bytes, 0, dataSize);
						}
						else
						{
							LogMessage("Use memory, send buffers");
							// Example: dataSize 10 with BufferSize 4 writes 4, 4, then 2 bytes,
							// the chunk shrinking to the remainder.
							var remainSize = dataSize < Types.BufferSize ? dataSize : Types.BufferSize;
							var sentSize = 0;
							while(sentSize < dataSize)
							{
								stream.Write(bytes, sentSize, remainSize);
								sentSize += remainSize;
								var sizeRest = dataSize - sentSize;
								remainSize = sizeRest < remainSize ? sizeRest : remainSize;
							}
						}
						if(Types.LogLevel > 1)
						{
							var str = BitConverter.ToString(bytes, 0, dataSize);
							LogMessage(String.Format("{0}[BYTES BEGIN]{0}{1}{0}[BYTES END]", Environment.NewLine, str));
						}
					}
					else
					{
						if(isSendAll)
						{
							LogMessage("Use hdd, send all");
							// Loads the whole file into one array so it can go out in a single
							// Write.
							using(FileStream fs1 = new FileStream(tempFile2, FileMode.Open, FileAccess.Read))
							{
								//buffer for send
								int sizeRead = 0;
								int fileSize = (int)fs1.Length;
								int remainSize = fileSize < Types.BufferSize ? fileSize : Types.BufferSize;
								bytes = new byte[fileSize];
								while(sizeRead < dataSize)
								{
									var n = fs1.Read(bytes, sizeRead, remainSize);
									sizeRead += n;
									var sizeRest = dataSize - sizeRead;
									remainSize = sizeRest < remainSize ? sizeRest : remainSize;
								}
							}
							stream.Write(bytes, 0, dataSize);
							if(Types.LogLevel > 1)
							{
								var str = BitConverter.ToString(bytes, 0, dataSize);
								LogMessage(String.Format("{0}[BYTES BEGIN]{0}{1}{0}[BYTES END]", Environment.NewLine, str));
							}
						}
						else
						{
							LogMessage("Use hdd, send buffers");
							using(FileStream fs1 = new FileStream(tempFile2, FileMode.Open, FileAccess.Read))
							{
								//buffer for send
								int sizeRead = 0;
								int fileSize = (int)fs1.Length;
								int remainSize = fileSize < Types.BufferSize ? fileSize : Types.BufferSize;
								bytes = new byte[remainSize];
								while(sizeRead < dataSize)
								{
									// Each chunk is written with the count actually read, which
									// may be less than requested.
									var n = fs1.Read(bytes, 0, remainSize);
									sizeRead += n;
									stream.Write(bytes, 0, n);
									if(Types.LogLevel > 1)
									{
										var str = BitConverter.ToString(bytes, 0, n);
										LogMessage(String.Format("{0}[BYTES BEGIN]{0}{1}{0}[BYTES END]", Environment.NewLine, str));
									}
									var sizeRest = dataSize - sizeRead;
									remainSize = sizeRest < remainSize ? sizeRest : remainSize;
								}
							}
						}
					}
				}

				//затем передаем файлы
				foreach(var attachment in query.Attachments)
				{
					// Attachments follow the body back to back; Read takes their count from the
					// header and each length from the file header.
					byte[] headerBytesAttach = SetFileHeader(attachment);
					//передаем заголовок файла
					stream.Write(headerBytesAttach, 0, FileHeaderSize);
					using(FileStream fs3 = new FileStream(attachment.filePath, FileMode.Open, FileAccess.Read))
					{
						long sizeSchipped = 0;
						var attachmentFileSize = fs3.Length;
						//send file from 'sizeSchipped' to 'attachment.size'
						int size = attachmentFileSize < Types.BufferFileSize ? (int)attachmentFileSize : Types.BufferFileSize;
						byte[] bytesFile = new byte[size];
						// The file is sent at its actual length on disk, while the file header
						// carries attachment.size.
						while(sizeSchipped < attachmentFileSize)
						{
							long sizeRemain = attachmentFileSize - sizeSchipped;
							int sizeSend = sizeRemain < size ? (int)sizeRemain : size;
							int sizeRead = fs3.Read(bytesFile, 0, sizeSend);
							sizeSchipped += sizeRead;
							stream.Write(bytesFile, 0, sizeRead);
						}
					}
				}

				// Adds CMD, ID and RES to the local DataSet after it has been sent, so these keys
				// are not part of the transmitted body.
				AddExtendedProperties();
				if(Types.LogLevel > 0)
					LogDS(false);
				if(Types.LogLevel > 0)
					LogMessage(String.Format("ID:'{0}' CMD:'{1}' SIZE: '{2}'", query.ID, query.Cmd, dataSize));
			}
			catch(ThreadAbortException)
			{
				// A thread abort during sending is surfaced as a cancellation.
				throw new QueryCancelledException();
			}
			catch (Exception ex)
			{
				LogMessage("Exception: " + ex.Message);
				Utils.LogException(ex);
				throw ex;
			}
			finally
			{
				// Temp files are removed whether sending succeeds or fails.
				bytes = null;
				TzUtils.DeleteFile(tempFile2, false);
				TzUtils.DeleteFile(tempFile1, false);
			}
		}

		/// <summary>считывание запроса</summary>
		public void Read(IQuery query, Stream stream)
		{
			// Consumes one query in Write's order: the header, then the body, then
			// countAttachments attachment blocks.
			if(query == null)
				throw new ArgumentNullException("query is null");

			this.query = query;
			this.sequenceNumber = (uint)Interlocked.Increment(ref counter);

			byte[] bytes;
			ReadHeader(stream, Types.QUERY_HEADER_SIZE, out bytes);
			// After this call, version, countAttachments and the Use* flags reflect the sender,
			// and they decide how the body and file headers are read.
			GetHeader(bytes);

			//считываем DataSet
			ReadData(stream);

			//считываем аттачменты
			for(int i = 0; i < countAttachments; i++)
			{
				//считываем заголовок файла
				//получаем имя файла и его размер
				//записываем его в папку
				ReadHeader(stream, FileHeaderSize, out bytes);
				var attachment = GetFileHeader(bytes);
				if(attachment == null)
					throw new Exception("Query: attachment is null");
				// Fills the file at attachment.filePath with exactly attachment.size bytes, then
				// marks it removable before adding it to the query.
				using(FileStream fs = new FileStream(attachment.filePath, FileMode.Open))
				{
					ReadData(stream, fs, attachment.size);
					attachment.removable = true;
					query.Attachments.Add(attachment);
				}
			}
			// Runs after all reading so the ID, Cmd and Result from the header land in DS,
			// including a DS created here for an empty query.
			AddExtendedProperties();

			if(Types.LogLevel > 0)
				LogDS(true);
			LogMessage(String.Format("ID:'{0}' CMD:'{1}' SIZE: '{2}'", query.ID, query.Cmd, dataSize));
		}
	}
}

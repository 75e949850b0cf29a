// Stand-in für Microsoft SQL Server: eine TDS-Verbindung (Pakete, Login, Batch, RPC, Transaktionen, Antwort-Token).
using System.Buffers.Binary;
using System.Net.Sockets;
using System.Text;

namespace SqlServerStandIn;

sealed class Session
{
	readonly Server server;
	public Server Server => server;
	readonly TcpClient client;
	readonly NetworkStream stream;
	int packetSize = 4096;
	uint tdsVersion = 0x74000004;
	public readonly int Spid;
	public string HostName = "", AppName = "", LoginName = "", LoginDb = "master";
	public Engine Engine;
	public DateTime LoginTime = DateTime.Now;
	readonly TdsWriter w = new();
	bool pendingDone;
	ushort pendingStatus, pendingCmd, pendingToken;
	long pendingCount;

	public static readonly bool Trace = Environment.GetEnvironmentVariable("SQL_STANDIN_TRACE") == "1";

	public Session(Server server, TcpClient client)
	{
		this.server = server;
		this.client = client;
		stream = client.GetStream();
		Spid = server.NewSpid();
	}

	public void Kill() { try { client.Close(); } catch { } }

	public void Run()
	{
		lock (server.Sessions) server.Sessions.Add(this);
		try
		{
			while (true)
			{
				var (type, status, payload) = ReadMessage();
				if (payload == null) break;
				if (Trace) Console.Error.WriteLine($"spid {Spid}: request 0x{type:X2} status 0x{status:X2} {payload.Length} bytes");
				if ((status & 0x08) != 0 && Engine != null) Engine.Reset((status & 0x10) != 0);
				switch (type)
				{
					case 0x12: PreLogin(payload); break;
					case 0x10: if (!Login(payload)) return; break;
					case 0x01: SqlBatch(payload); break;
					case 0x03: Rpc(payload); break;
					case 0x0E: TransactionManager(payload); break;
					case 0x06: Done(0xFD, 0x20, 0, 0); Flush(); break;
					default: Error(4002, "The incoming tabular data stream (TDS) protocol stream is incorrect.", 16); Flush(); break;
				}
			}
		}
		catch (IOException) { }
		catch (ObjectDisposedException) { }
		catch (Exception e) { Console.Error.WriteLine($"spid {Spid}: {e}"); }
		finally
		{
			lock (server.Sessions) server.Sessions.Remove(this);
			Engine?.Dispose();
			client.Close();
		}
	}

	#region Pakete
	// MARS: nach dem Login kommen die TDS-Pakete in SMP-Rahmen (16 Byte, SMID 0x53), je Sitzung (SID) ein eigener Strom
	readonly Dictionary<ushort, SmpSession> smp = new();
	ushort currentSid;
	bool inSmp;

	sealed class SmpSession { public MemoryStream Body = new(); public byte Type; public uint Seq, Received; }

	(byte, byte, byte[]) ReadMessage()
	{
		var body = new MemoryStream();
		var header = new byte[8];
		byte type = 0, status;
		while (true)
		{
			if (!ReadExact(header, 1)) return (0, 0, null);
			if (header[0] == 0x53)
			{
				var smpHeader = new byte[16];
				smpHeader[0] = 0x53;
				if (!ReadExact(smpHeader, 15, 1)) return (0, 0, null);
				byte flags = smpHeader[1];
				ushort sid = BinaryPrimitives.ReadUInt16LittleEndian(smpHeader.AsSpan(2));
				int length = (int)BinaryPrimitives.ReadUInt32LittleEndian(smpHeader.AsSpan(4));
				uint seq = BinaryPrimitives.ReadUInt32LittleEndian(smpHeader.AsSpan(8));
				var data = new byte[length - 16];
				if (!ReadExact(data, data.Length)) return (0, 0, null);
				inSmp = true;
				if ((flags & 0x01) != 0) { smp[sid] = new SmpSession(); continue; }
				if ((flags & 0x04) != 0) { smp.Remove(sid); continue; }
				if ((flags & 0x08) == 0) continue;
				if (!smp.TryGetValue(sid, out var ss)) smp[sid] = ss = new SmpSession();
				ss.Received = seq;
				ss.Type = data[0];
				ss.Body.Write(data, 8, data.Length - 8);
				if ((data[1] & 0x01) == 0) { SmpSend(sid, 0x02, Array.Empty<byte>()); continue; }
				currentSid = sid;
				var msg = ss.Body.ToArray();
				ss.Body.SetLength(0);
				return (ss.Type, data[1], msg);
			}
			if (!ReadExact(header, 7, 1)) return (0, 0, null);
			type = header[0];
			status = header[1];
			int len = BinaryPrimitives.ReadUInt16BigEndian(header.AsSpan(2));
			var part = new byte[len - 8];
			if (!ReadExact(part, part.Length)) return (0, 0, null);
			body.Write(part);
			if ((status & 0x01) != 0) return (type, status, body.ToArray());
		}
	}

	bool ReadExact(byte[] buf, int count, int off = 0)
	{
		count += off;
		while (off < count)
		{
			int n = stream.Read(buf, off, count - off);
			if (n <= 0) return false;
			off += n;
		}
		return true;
	}

	void SmpSend(ushort sid, byte flags, byte[] data)
	{
		if (!smp.TryGetValue(sid, out var ss)) smp[sid] = ss = new SmpSession();
		if ((flags & 0x08) != 0) ss.Seq++;
		var h = new byte[16 + data.Length];
		h[0] = 0x53; h[1] = flags;
		BinaryPrimitives.WriteUInt16LittleEndian(h.AsSpan(2), sid);
		BinaryPrimitives.WriteUInt32LittleEndian(h.AsSpan(4), (uint)h.Length);
		BinaryPrimitives.WriteUInt32LittleEndian(h.AsSpan(8), ss.Seq);
		// Empfangsfenster weit offen: der Stand-in liest jede Anfrage ganz
		BinaryPrimitives.WriteUInt32LittleEndian(h.AsSpan(12), ss.Received + 1000);
		data.CopyTo(h, 16);
		stream.Write(h);
	}

	/// <summary>Schickt die gesammelten Token als Antwort (Pakettyp 4); das letzte DONE ohne DONE_MORE.</summary>
	void Flush()
	{
		FlushDone(false);
		var data = w.ToArray();
		w.Clear();
		int max = packetSize - 8, off = 0;
		byte id = 1;
		do
		{
			int n = Math.Min(max, data.Length - off);
			var pkt = new byte[n + 8];
			pkt[0] = 4;
			pkt[1] = (byte)(off + n >= data.Length ? 1 : 0);
			BinaryPrimitives.WriteUInt16BigEndian(pkt.AsSpan(2), (ushort)(n + 8));
			BinaryPrimitives.WriteUInt16BigEndian(pkt.AsSpan(4), (ushort)Spid);
			pkt[6] = id++;
			Array.Copy(data, off, pkt, 8, n);
			if (inSmp) SmpSend(currentSid, 0x08, pkt);
			else stream.Write(pkt);
			off += n;
		} while (off < data.Length);
	}
	#endregion

	#region Login
	void PreLogin(byte[] p)
	{
		// MARS wie vom Client verlangt (Option 4)
		byte mars = 0;
		for (int i = 0; i + 4 < p.Length && p[i] != 0xFF; i += 5)
			if (p[i] == 4) mars = p[BinaryPrimitives.ReadUInt16BigEndian(p.AsSpan(i + 1))];
		// VERSION, ENCRYPTION = NOT_SUP, INSTOPT, THREADID, MARS
		var opts = new (byte Token, byte[] Data)[]
		{
			(0, new byte[] { 15, 0, 0x07, 0xD0, 0, 0 }), (1, new byte[] { 2 }), (2, new byte[] { 0 }), (3, new byte[0]), (4, new byte[] { mars })
		};
		int off = opts.Length * 5 + 1;
		foreach (var o in opts) { w.Byte(o.Token); w.UShortBE(off); w.UShortBE(o.Data.Length); off += o.Data.Length; }
		w.Byte(0xFF);
		foreach (var o in opts) w.Bytes(o.Data);
		Flush();
	}

	bool Login(byte[] p)
	{
		uint ver = BinaryPrimitives.ReadUInt32LittleEndian(p.AsSpan(4));
		if (ver < tdsVersion) tdsVersion = ver;
		packetSize = Math.Clamp((int)BinaryPrimitives.ReadUInt32LittleEndian(p.AsSpan(8)), 512, 32767);
		bool ext = (p[27] & 0x10) != 0;
		string Field(int at) => Encoding.Unicode.GetString(p, BinaryPrimitives.ReadUInt16LittleEndian(p.AsSpan(at)), BinaryPrimitives.ReadUInt16LittleEndian(p.AsSpan(at + 2)) * 2);
		HostName = Field(36);
		LoginName = Field(40);
		AppName = Field(48);
		string db = Field(68);
		if (db.Length > 0) LoginDb = db;
		var file = server.DbFile(LoginDb);
		if (file == null)
		{
			Error(4060, $"Cannot open database \"{LoginDb}\" requested by the login. The login failed.", 11);
			Error(18456, $"Login failed for user '{LoginName}'.", 14);
			Done(0xFD, 0x02, 0, 0);
			Flush();
			return false;
		}
		LoginDb = Path.GetFileNameWithoutExtension(file);
		Engine = new Engine(server, this, LoginDb);
		EnvChange(1, LoginDb, "master");
		Info(5701, $"Changed database context to '{LoginDb}'.");
		w.Byte(0xE3); w.UShort(8); w.Byte(7); w.Byte(5); w.Bytes(TdsWriter.Collation); w.Byte(0);
		EnvChange(2, "us_english", "");
		var prog = "Microsoft SQL Server";
		w.Byte(0xAD); w.UShort(1 + 4 + 1 + prog.Length * 2 + 4);
		w.Byte(1); w.Byte((byte)(tdsVersion >> 24)); w.Byte((byte)(tdsVersion >> 16)); w.Byte((byte)(tdsVersion >> 8)); w.Byte((byte)tdsVersion);
		w.BVarChar(prog); w.Bytes(new byte[] { 15, 0, 0x07, 0xD0 });
		EnvChange(4, packetSize.ToString(), "4096");
		if (ext && tdsVersion >= 0x74000004) w.Byte(0xAE).Byte(0xFF);
		Done(0xFD, 0, 0, 0);
		Flush();
		return true;
	}
	#endregion

	#region Anfragen
	static int SkipAllHeaders(byte[] p) => p.Length >= 4 ? (int)BinaryPrimitives.ReadUInt32LittleEndian(p) : 0;

	void SqlBatch(byte[] p)
	{
		int off = SkipAllHeaders(p);
		string sql = Encoding.Unicode.GetString(p, off, p.Length - off);
		if (Trace) Console.Error.WriteLine($"spid {Spid}: {sql}");
		Engine.ExecuteBatch(sql, null, false);
		Flush();
	}

	void Rpc(byte[] p)
	{
		var r = new TdsReader(p, SkipAllHeaders(p));
		while (!r.End)
		{
			string proc;
			int nameLen = r.UShort();
			if (nameLen == 0xFFFF)
			{
				int id = r.UShort();
				proc = id switch { 10 => "sp_executesql", 1 => "sp_cursor", 11 => "sp_prepare", 12 => "sp_execute", 13 => "sp_prepexec", 15 => "sp_unprepare", _ => "sp_" + id };
			}
			else proc = r.Chars(nameLen);
			r.UShort();
			var pars = new List<RpcParam>();
			while (!r.End && r.Peek() != 0xFF && r.Peek() != 0x80 && r.Peek() != 0xFE) pars.Add(r.Param());
			if (!r.End) r.Byte();
			Engine.ExecuteRpc(proc, pars);
		}
		Flush();
	}

	void TransactionManager(byte[] p)
	{
		var r = new TdsReader(p, SkipAllHeaders(p));
		int req = r.UShort();
		try
		{
			switch (req)
			{
				case 5: r.Byte(); Engine.Begin(r.TxName()); break;
				case 7: r.TxName(); bool again = !r.End && (r.Byte() & 1) != 0; Engine.Commit(); if (again) Engine.Begin(""); break;
				case 8:
					string name = r.TxName(); bool again2 = !r.End && (r.Byte() & 1) != 0;
					Engine.Rollback(name); if (again2) Engine.Begin(""); break;
				case 9: Engine.Save(r.TxName()); break;
				default: throw new SqlError(8509, "Distributed transactions are not supported by this server.");
			}
			Done(0xFD, 0, 0, 0);
		}
		catch (SqlError e) { Error(e.Number, e.Message, e.Class); Done(0xFD, 0x02, 0, 0); }
		Flush();
	}
	#endregion

	#region Token
	public void EnvChange(byte type, string newValue, string oldValue)
	{
		w.Byte(0xE3); w.UShort(1 + 1 + newValue.Length * 2 + 1 + oldValue.Length * 2);
		w.Byte(type); w.BVarChar(newValue); w.BVarChar(oldValue);
	}

	/// <summary>ENVCHANGE 8/9/10 (Transaktion begonnen/bestätigt/zurückgesetzt) mit dem 8-Byte-Deskriptor.</summary>
	public void EnvChangeTx(byte type, long descriptor)
	{
		var d = BitConverter.GetBytes(descriptor);
		w.Byte(0xE3); w.UShort(11);
		w.Byte(type);
		if (type == 8) { w.Byte(8); w.Bytes(d); w.Byte(0); }
		else { w.Byte(0); w.Byte(8); w.Bytes(d); }
	}

	public void Error(int number, string message, byte cls = 16) => Message(0xAA, number, message, cls);
	public void Info(int number, string message) => Message(0xAB, number, message, 0);

	void Message(byte token, int number, string message, byte cls)
	{
		FlushDone(true);
		if (message.Length > 4000) message = message.Substring(0, 4000);
		string srv = Environment.MachineName;
		w.Byte(token); w.UShort(4 + 1 + 1 + 2 + message.Length * 2 + 1 + srv.Length * 2 + 1 + 4);
		w.Int(number); w.Byte(1); w.Byte(cls); w.USVarChar(message); w.BVarChar(srv); w.BVarChar(""); w.Int(1);
	}

	/// <summary>DONE/DONEPROC/DONEINPROC; wird zurückgehalten, bis klar ist, ob noch etwas folgt (DONE_MORE).</summary>
	public void Done(ushort token, ushort status, ushort curCmd, long count)
	{
		FlushDone(true);
		pendingDone = true; pendingToken = token; pendingStatus = status; pendingCmd = curCmd; pendingCount = count;
	}

	public bool HasPendingDone => pendingDone;

	void FlushDone(bool more)
	{
		if (!pendingDone) return;
		pendingDone = false;
		w.Byte((byte)pendingToken); w.UShort(pendingStatus | (more ? 1 : 0)); w.UShort(pendingCmd); w.Long(pendingCount);
	}

	public void ReturnStatus(int value) { FlushDone(true); w.Byte(0x79); w.Int(value); }

	public void Result(ResultSet rs)
	{
		FlushDone(true);
		w.Byte(0x81); w.UShort(rs.Columns.Count);
		foreach (var c in rs.Columns)
		{
			w.Int(0); w.UShort(c.Nullable ? 0x09 : 0x08);
			c.Type.WriteInfo(w);
			w.BVarChar(c.Name);
		}
		foreach (var row in rs.Rows)
		{
			w.Byte(0xD1);
			for (int i = 0; i < row.Length; i++) rs.Columns[i].Type.WriteValue(w, row[i]);
		}
	}

	public void ReturnValue(int ordinal, string name, SqlType type, object value)
	{
		FlushDone(true);
		w.Byte(0xAC); w.UShort(ordinal); w.BVarChar(name); w.Byte(1); w.Int(0); w.UShort(0x09);
		type.WriteInfo(w); type.WriteValue(w, value);
	}
	#endregion
}

/// <summary>SQL-Server-Fehler mit Nummer, der als ERROR-Token an den Client geht.</summary>
sealed class SqlError : Exception
{
	public readonly int Number;
	public readonly byte Class;
	public SqlError(int number, string message, byte cls = 16) : base(message) { Number = number; Class = cls; }
}

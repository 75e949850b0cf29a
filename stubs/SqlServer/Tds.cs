// Stand-in für Microsoft SQL Server: TDS-Datentypen lesen (RPC-Parameter) und schreiben (Spalten, Werte).
using System.Buffers.Binary;
using System.Globalization;
using System.Numerics;
using System.Text;

namespace SqlServerStandIn;

sealed class TdsWriter
{
	readonly MemoryStream ms = new();
	// SQL_Latin1_General_CP1_CI_AS
	public static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 };

	public TdsWriter Byte(byte b) { ms.WriteByte(b); return this; }
	public void Bytes(byte[] b) => ms.Write(b, 0, b.Length);
	public void UShort(int v) { Span<byte> s = stackalloc byte[2]; BinaryPrimitives.WriteUInt16LittleEndian(s, (ushort)v); ms.Write(s); }
	public void UShortBE(int v) { Span<byte> s = stackalloc byte[2]; BinaryPrimitives.WriteUInt16BigEndian(s, (ushort)v); ms.Write(s); }
	public void Int(int v) { Span<byte> s = stackalloc byte[4]; BinaryPrimitives.WriteInt32LittleEndian(s, v); ms.Write(s); }
	public void Long(long v) { Span<byte> s = stackalloc byte[8]; BinaryPrimitives.WriteInt64LittleEndian(s, v); ms.Write(s); }
	public void BVarChar(string s) { Byte((byte)s.Length); Bytes(Encoding.Unicode.GetBytes(s)); }
	public void USVarChar(string s) { UShort(s.Length); Bytes(Encoding.Unicode.GetBytes(s)); }
	public byte[] ToArray() => ms.ToArray();
	public void Clear() => ms.SetLength(0);
}

sealed class TdsReader
{
	readonly byte[] p;
	int pos;
	public TdsReader(byte[] p, int pos) { this.p = p; this.pos = pos; }
	public bool End => pos >= p.Length;
	public byte Peek() => p[pos];
	public byte Byte() => p[pos++];
	public int UShort() { int v = BinaryPrimitives.ReadUInt16LittleEndian(p.AsSpan(pos)); pos += 2; return v; }
	public int Int() { int v = BinaryPrimitives.ReadInt32LittleEndian(p.AsSpan(pos)); pos += 4; return v; }
	public long Long() { long v = BinaryPrimitives.ReadInt64LittleEndian(p.AsSpan(pos)); pos += 8; return v; }
	public byte[] Take(int n) { var b = p.AsSpan(pos, n).ToArray(); pos += n; return b; }
	public string Chars(int n) { var s = Encoding.Unicode.GetString(p, pos, n * 2); pos += n * 2; return s; }
	public string BVarChar() => Chars(Byte());
	/// <summary>Transaktionsname im TM-Request: die Länge zählt Bytes, nicht Zeichen (SqlClient schreibt Länge*2).</summary>
	public string TxName() => Chars(Byte() / 2);

	/// <summary>Ein RPC-Parameter: Name, Status, TYPE_INFO, Wert (als .NET-Wert).</summary>
	public RpcParam Param()
	{
		var prm = new RpcParam { Name = BVarChar() };
		prm.Output = (Byte() & 1) != 0;
		byte type = Byte();
		prm.TypeCode = type;
		switch (type)
		{
			case 0x26: case 0x68: case 0x6D: case 0x6E: case 0x6F: case 0x24:
			{
				prm.MaxLen = Byte();
				int len = Byte();
				prm.Value = len == 0 ? null : FixedValue(type, len);
				break;
			}
			case 0x30: prm.Value = (long)Byte(); break;
			case 0x34: prm.Value = (long)(short)UShort(); break;
			case 0x38: prm.Value = (long)Int(); break;
			case 0x7F: prm.Value = Long(); break;
			case 0x32: prm.Value = Byte() != 0; break;
			case 0x3E: prm.Value = BitConverter.Int64BitsToDouble(Long()); break;
			case 0x3B: prm.Value = (double)BitConverter.Int32BitsToSingle(Int()); break;
			case 0x6A: case 0x6C:
			{
				prm.MaxLen = Byte(); Byte(); int scale = Byte();
				int len = Byte();
				if (len == 0) break;
				bool positive = Byte() == 1;
				var mag = new BigInteger(Take(len - 1), isUnsigned: true);
				var d = (decimal)mag / (decimal)BigInteger.Pow(10, scale);
				prm.Value = positive ? d : -d;
				break;
			}
			case 0x28:
			{
				int len = Byte();
				if (len == 3) prm.Value = new DateTime(1, 1, 1).AddDays(Int24());
				break;
			}
			case 0x29: case 0x2A: case 0x2B:
			{
				int scale = Byte();
				int len = Byte();
				if (len == 0) break;
				int tlen = scale <= 2 ? 3 : scale <= 4 ? 4 : 5;
				var tb = new byte[8]; Array.Copy(Take(tlen), tb, tlen);
				var ticks = BitConverter.ToInt64(tb) * (long)Math.Pow(10, 7 - scale);
				if (type == 0x29) { prm.Value = new TimeSpan(ticks); break; }
				var dt = new DateTime(1, 1, 1).AddDays(Int24()).AddTicks(ticks);
				if (type == 0x2B) { int offMin = (short)UShort(); prm.Value = new DateTimeOffset(dt.AddMinutes(offMin), TimeSpan.FromMinutes(offMin)); }
				else prm.Value = dt;
				break;
			}
			case 0xE7: case 0xEF: case 0xA7: case 0xAF:
			{
				prm.MaxLen = UShort(); Take(5);
				var b = prm.MaxLen == 0xFFFF ? Plp() : ShortBytes();
				if (b != null) prm.Value = type == 0xE7 || type == 0xEF ? Encoding.Unicode.GetString(b) : Encoding.Latin1.GetString(b);
				break;
			}
			case 0xA5: case 0xAD:
			{
				prm.MaxLen = UShort();
				prm.Value = prm.MaxLen == 0xFFFF ? Plp() : ShortBytes();
				break;
			}
			case 0x63: case 0x23: case 0x22:
			{
				Int(); if (type != 0x22) Take(5);
				int len = Int();
				if (len >= 0) { var b = Take(len); prm.Value = type == 0x63 ? Encoding.Unicode.GetString(b) : type == 0x23 ? Encoding.Latin1.GetString(b) : b; }
				break;
			}
			case 0xF1:
			{
				if (Byte() != 0) { BVarChar(); BVarChar(); Chars(UShort()); }
				var b = Plp();
				if (b != null) prm.Value = Encoding.Unicode.GetString(b);
				break;
			}
			default:
				throw new SqlError(8016, $"The incoming tabular data stream (TDS) remote procedure call (RPC) protocol stream is incorrect. Parameter \"{prm.Name}\": data type 0x{type:X2} is unknown.");
		}
		return prm;
	}

	int Int24() { int v = p[pos] | p[pos + 1] << 8 | p[pos + 2] << 16; pos += 3; return v; }

	byte[] ShortBytes() { int len = UShort(); return len == 0xFFFF ? null : Take(len); }

	byte[] Plp()
	{
		long total = Long();
		if (total == -1) return null;
		var ms = new MemoryStream();
		while (true)
		{
			int chunk = Int();
			if (chunk == 0) break;
			ms.Write(Take(chunk));
		}
		return ms.ToArray();
	}

	object FixedValue(byte type, int len)
	{
		switch (type)
		{
			case 0x26: return len switch { 1 => (long)Byte(), 2 => (long)(short)UShort(), 4 => (long)Int(), _ => Long() };
			case 0x68: return Byte() != 0;
			case 0x6D: return len == 4 ? (double)BitConverter.Int32BitsToSingle(Int()) : BitConverter.Int64BitsToDouble(Long());
			case 0x6E:
				if (len == 4) return Int() / 10000m;
				long hi = Int(); long lo = (uint)Int();
				return ((hi << 32) | lo) / 10000m;
			case 0x6F:
				if (len == 4) { int days = UShort(); int mins = UShort(); return new DateTime(1900, 1, 1).AddDays(days).AddMinutes(mins); }
				int d = Int(); uint t = (uint)Int();
				return new DateTime(1900, 1, 1).AddDays(d).AddMilliseconds(Math.Round(t * 10 / 3.0));
			default: return new Guid(Take(16));
		}
	}
}

sealed class RpcParam
{
	public string Name;
	public bool Output;
	public byte TypeCode;
	public int MaxLen;
	public object Value;
}

/// <summary>Ein Resultset, ganz gelesen, mit dem SQL-Server-Typ jeder Spalte.</summary>
sealed class ResultSet
{
	public readonly List<Column> Columns = new();
	public readonly List<object[]> Rows = new();
}

sealed class Column
{
	public string Name;
	public SqlType Type;
	public bool Nullable = true;
}

/// <summary>Ein SQL-Server-Datentyp, wie er in COLMETADATA steht, und wie ein Wert davon geschrieben wird.</summary>
sealed class SqlType
{
	public enum K { Int, BigInt, SmallInt, TinyInt, Bit, Float, Real, Decimal, DateTime, Guid, NVarChar, NVarCharMax, VarBinary, VarBinaryMax }
	public readonly K Kind;
	public readonly int Precision, Scale;
	public SqlType(K kind, int precision = 0, int scale = 0) { Kind = kind; Precision = precision; Scale = scale; }

	public static readonly string DateFormat = "yyyy-MM-dd HH:mm:ss.fff";
	static readonly string[] DateFormats = { "yyyy-MM-dd HH:mm:ss.fff", "yyyy-MM-dd HH:mm:ss", "yyyy-MM-dd HH:mm:ss.FFFFFFF", "yyyy-MM-dd", "yyyy-MM-ddTHH:mm:ss.FFFFFFF", "yyyy-MM-dd HH:mm" };

	/// <summary>Typ aus dem deklarierten Spaltentyp (CREATE TABLE, CAST); null, wenn unbekannt.</summary>
	public static SqlType FromDeclared(string decl)
	{
		if (string.IsNullOrWhiteSpace(decl)) return null;
		var d = decl.Trim().ToLowerInvariant().Replace("[", "").Replace("]", "");
		string name = d.Split('(', ' ')[0];
		int p = 18, s = 0;
		int lp = d.IndexOf('(');
		if (lp >= 0)
		{
			var args = d.Substring(lp + 1).TrimEnd(')', ' ').Split(',');
			int.TryParse(args[0].Trim(), out p);
			if (args.Length > 1) int.TryParse(args[1].Trim(), out s);
		}
		return name switch
		{
			"int" => new SqlType(K.Int),
			"bigint" => new SqlType(K.BigInt),
			"smallint" => new SqlType(K.SmallInt),
			"tinyint" => new SqlType(K.TinyInt),
			"bit" => new SqlType(K.Bit),
			"float" or "double" => new SqlType(K.Float),
			"real" => new SqlType(K.Real),
			"decimal" or "numeric" => new SqlType(K.Decimal, Math.Clamp(p, 1, 38), Math.Clamp(s, 0, 38)),
			"money" => new SqlType(K.Decimal, 19, 4),
			"smallmoney" => new SqlType(K.Decimal, 10, 4),
			"datetime" or "smalldatetime" or "date" or "datetime2" or "datetimeoffset" => new SqlType(K.DateTime),
			"uniqueidentifier" => new SqlType(K.Guid),
			"char" or "varchar" or "nchar" or "nvarchar" or "sysname" => d.Contains("max") || d.Contains("-1") ? new SqlType(K.NVarCharMax) : new SqlType(K.NVarChar),
			"text" or "ntext" or "xml" or "time" => new SqlType(K.NVarCharMax),
			"binary" or "varbinary" or "timestamp" or "rowversion" => d.Contains("max") || d.Contains("-1") ? new SqlType(K.VarBinaryMax) : new SqlType(K.VarBinary),
			"image" => new SqlType(K.VarBinaryMax),
			_ => null
		};
	}

	/// <summary>Typ aus den Werten einer Ausdrucksspalte (SQLite kennt dort keinen deklarierten Typ).</summary>
	public static SqlType FromValues(IEnumerable<object> values)
	{
		SqlType t = null;
		foreach (var v in values)
		{
			if (v == null || v is DBNull) continue;
			var vt = v switch
			{
				long l => l is >= int.MinValue and <= int.MaxValue ? new SqlType(K.Int) : new SqlType(K.BigInt),
				double => new SqlType(K.Decimal, 38, 8),
				byte[] b => new SqlType(b.Length > 8000 ? K.VarBinaryMax : K.VarBinary),
				string s => IsDate(s) ? new SqlType(K.DateTime) : new SqlType(s.Length > 4000 ? K.NVarCharMax : K.NVarChar),
				_ => new SqlType(K.NVarChar)
			};
			if (t == null || Rank(vt) > Rank(t)) t = vt;
		}
		return t ?? new SqlType(K.Int);
	}

	static int Rank(SqlType t) => t.Kind switch { K.Int => 1, K.BigInt => 2, K.Decimal => 3, K.DateTime => 4, K.NVarChar => 5, K.NVarCharMax => 6, K.VarBinary => 7, _ => 8 };

	public static bool IsDate(string s) => s.Length >= 10 && s.Length <= 27 && s[4] == '-' && s[7] == '-' && TryDate(s, out _);

	public static bool TryDate(string s, out DateTime d) => DateTime.TryParseExact(s, DateFormats, CultureInfo.InvariantCulture, DateTimeStyles.None, out d);

	/// <summary>Wandelt einen SQLite-Wert in den .NET-Wert dieses Typs; false, wenn er nicht passt.</summary>
	public bool TryConvert(object v, out object r)
	{
		r = null;
		if (v == null || v is DBNull) return true;
		try
		{
			switch (Kind)
			{
				case K.Int: r = v is string si ? int.Parse(si, CultureInfo.InvariantCulture) : checked((int)Convert.ToInt64(v)); if (v is double dd && dd != Math.Floor(dd)) return false; return true;
				case K.BigInt: r = v is string sb ? long.Parse(sb, CultureInfo.InvariantCulture) : Convert.ToInt64(v); return true;
				case K.SmallInt: r = checked((short)Convert.ToInt64(v, CultureInfo.InvariantCulture)); return true;
				case K.TinyInt: r = checked((byte)Convert.ToInt64(v, CultureInfo.InvariantCulture)); return true;
				case K.Bit: r = v is string sbit ? (sbit == "1" || sbit.Equals("true", StringComparison.OrdinalIgnoreCase)) : Convert.ToDouble(v) != 0; return true;
				case K.Float: case K.Real: r = Convert.ToDouble(v, CultureInfo.InvariantCulture); return true;
				case K.Decimal:
				{
					// mit den Nachkommastellen der Spalte, wie SQL Server (7 → 7.00 bei decimal(18,2))
					var d = Math.Round(Convert.ToDecimal(v, CultureInfo.InvariantCulture), Math.Min(Scale, 28));
					r = d + new decimal(0, 0, 0, false, (byte)Math.Min(Scale, 28));
					return true;
				}
				case K.DateTime: if (v is string sd && TryDate(sd, out var dt)) { r = dt; return true; } return false;
				case K.Guid: r = v is byte[] gb ? new Guid(gb) : Guid.Parse(v.ToString()); return true;
				case K.NVarChar: case K.NVarCharMax:
					r = v switch { string s => s, double d => d.ToString("R", CultureInfo.InvariantCulture), byte[] b => Encoding.UTF8.GetString(b), _ => Convert.ToString(v, CultureInfo.InvariantCulture) };
					return Kind == K.NVarCharMax || ((string)r).Length <= 4000;
				default:
					r = v as byte[] ?? Encoding.UTF8.GetBytes(Convert.ToString(v, CultureInfo.InvariantCulture));
					return Kind == K.VarBinaryMax || ((byte[])r).Length <= 8000;
			}
		}
		catch (Exception e) when (e is FormatException or OverflowException or InvalidCastException) { return false; }
	}

	public void WriteInfo(TdsWriter w)
	{
		switch (Kind)
		{
			case K.Int: w.Byte(0x26).Byte(4); break;
			case K.BigInt: w.Byte(0x26).Byte(8); break;
			case K.SmallInt: w.Byte(0x26).Byte(2); break;
			case K.TinyInt: w.Byte(0x26).Byte(1); break;
			case K.Bit: w.Byte(0x68).Byte(1); break;
			case K.Float: w.Byte(0x6D).Byte(8); break;
			case K.Real: w.Byte(0x6D).Byte(4); break;
			case K.Decimal: w.Byte(0x6A).Byte(17).Byte((byte)Precision).Byte((byte)Scale); break;
			case K.DateTime: w.Byte(0x6F).Byte(8); break;
			case K.Guid: w.Byte(0x24).Byte(16); break;
			case K.NVarChar: w.Byte(0xE7); w.UShort(8000); w.Bytes(TdsWriter.Collation); break;
			case K.NVarCharMax: w.Byte(0xE7); w.UShort(0xFFFF); w.Bytes(TdsWriter.Collation); break;
			case K.VarBinary: w.Byte(0xA5); w.UShort(8000); break;
			case K.VarBinaryMax: w.Byte(0xA5); w.UShort(0xFFFF); break;
		}
	}

	public void WriteValue(TdsWriter w, object v)
	{
		bool isNull = v == null || v is DBNull;
		switch (Kind)
		{
			case K.Int: case K.BigInt: case K.SmallInt: case K.TinyInt:
				if (isNull) { w.Byte(0); break; }
				long l = Convert.ToInt64(v);
				if (Kind == K.Int) { w.Byte(4); w.Int((int)l); }
				else if (Kind == K.BigInt) { w.Byte(8); w.Long(l); }
				else if (Kind == K.SmallInt) { w.Byte(2); w.UShort((int)l); }
				else { w.Byte(1); w.Byte((byte)l); }
				break;
			case K.Bit: if (isNull) w.Byte(0); else w.Byte(1).Byte((byte)((bool)v ? 1 : 0)); break;
			case K.Float: if (isNull) w.Byte(0); else { w.Byte(8); w.Long(BitConverter.DoubleToInt64Bits((double)v)); } break;
			case K.Real: if (isNull) w.Byte(0); else { w.Byte(4); w.Int(BitConverter.SingleToInt32Bits((float)(double)v)); } break;
			case K.Decimal:
			{
				if (isNull) { w.Byte(0); break; }
				decimal d = Math.Round((decimal)v, Math.Min(Scale, 28));
				var bits = decimal.GetBits(d);
				var unscaled = new BigInteger((uint)bits[0]) | new BigInteger((uint)bits[1]) << 32 | new BigInteger((uint)bits[2]) << 64;
				int ds = (bits[3] >> 16) & 0xFF;
				var mag = ds <= Scale ? unscaled * BigInteger.Pow(10, Scale - ds) : unscaled / BigInteger.Pow(10, ds - Scale);
				var bytes = new byte[16];
				mag.TryWriteBytes(bytes, out _, isUnsigned: true);
				w.Byte(17); w.Byte((byte)(d < 0 ? 0 : 1)); w.Bytes(bytes);
				break;
			}
			case K.DateTime:
			{
				if (isNull) { w.Byte(0); break; }
				var dt = (DateTime)v;
				var basis = new DateTime(1900, 1, 1);
				int days = (int)Math.Floor((dt - basis).TotalDays);
				var time = dt - basis.AddDays(days);
				w.Byte(8); w.Int(days); w.Int((int)Math.Round(time.TotalMilliseconds * 0.3));
				break;
			}
			case K.Guid: if (isNull) w.Byte(0); else { w.Byte(16); w.Bytes(((Guid)v).ToByteArray()); } break;
			case K.NVarChar: case K.VarBinary:
			{
				if (isNull) { w.UShort(0xFFFF); break; }
				var b = v as byte[] ?? Encoding.Unicode.GetBytes((string)v);
				w.UShort(b.Length); w.Bytes(b);
				break;
			}
			default:
			{
				if (isNull) { w.Long(-1); break; }
				var b = v as byte[] ?? Encoding.Unicode.GetBytes((string)v);
				w.Long(b.Length);
				if (b.Length > 0) { w.Int(b.Length); w.Bytes(b); }
				w.Int(0);
				break;
			}
		}
	}

	/// <summary>Typ eines Ausgabeparameters aus dem TDS-Typ des Eingabeparameters.</summary>
	public static SqlType FromTds(RpcParam p) => p.TypeCode switch
	{
		0x26 or 0x38 => p.MaxLen == 8 ? new SqlType(K.BigInt) : p.MaxLen == 2 ? new SqlType(K.SmallInt) : p.MaxLen == 1 ? new SqlType(K.TinyInt) : new SqlType(K.Int),
		0x7F => new SqlType(K.BigInt),
		0x68 or 0x32 => new SqlType(K.Bit),
		0x6D or 0x3E => new SqlType(K.Float),
		0x6A or 0x6C or 0x6E => new SqlType(K.Decimal, 38, 4),
		0x6F => new SqlType(K.DateTime),
		0x24 => new SqlType(K.Guid),
		0xA5 or 0xAD or 0x22 => new SqlType(K.VarBinaryMax),
		_ => new SqlType(K.NVarCharMax)
	};
}

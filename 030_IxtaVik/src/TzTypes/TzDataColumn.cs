/*
 * Describes one data column by name, CLR type and position, and, for typed columns, by a field
 * kind with symbol limits and a trim flag. Setup maps a TzFieldType to a CLR type and trim flag,
 * and DefValue maps the same kind to a default of matching type. The two switches must stay in
 * step when a kind is added, or a column's default would not fit its type.
 */
using System;
namespace IxtaVik
{
	public class TzDataColumn
	{
		public readonly Enum Enum		= null;
		public readonly string Name		= null;
		public readonly Type Type		= null;
		public readonly int minSymbols;
		public readonly int maxSymbols;
		public readonly TzFieldType FieldType;
		public readonly int Index	= -1;

		public readonly bool useTrim	= false;

		/// <summary>
		/// Bounds of the SQL datetime range, narrower than DateTime's own range; DefValue returns
		/// the lower one for SqlDateMin.
		/// </summary>
		public static DateTime SqlMinDateTime = System.Data.SqlTypes.SqlDateTime.MinValue.Value;
		public static DateTime SqlMaxDateTime = System.Data.SqlTypes.SqlDateTime.MaxValue.Value;

		/// <summary>
		/// Short form for untyped columns: Enum stays null, FieldType keeps its zero value, the
		/// symbol limits are 0 and useTrim is false.
		/// </summary>
		public TzDataColumn(string name, Type type, int index)
		{
			Name = name;
			Type = type;
			this.Index = index;
		}

		public TzDataColumn(Enum enumField, string name, TzFieldType fieldType, Type type, int minSymbols, int maxSymbols, bool useTrim, int index)
		{
			Enum = enumField;
			Name = name;
			FieldType = fieldType;
			Type = type;
			this.minSymbols = minSymbols;
			this.maxSymbols = maxSymbols;
			this.useTrim = useTrim;
			Index = index;
		}

		/// <summary>
		/// Shared default instances returned by DefValue, so every column gets the same string,
		/// Guid and empty array object, unlike VarBinary, which gets a new array on each read.
		/// </summary>
		public static string defString = string.Empty;
		public static string defVersion = "0.0.0.0";
		public static Guid defGuid = Guid.Empty;
		public static Byte[] defBytes = new Byte[0];

		public object DefValue
		{
			get
			{
				// DateTime and Date are read on each access, so the default follows the current
				// clock, not the column's creation time; unknown kinds fall back to the shared
				// empty string, as Setup falls back to string.
				switch (FieldType)
				{
					case TzFieldType.String: return defString;
					case TzFieldType.StringNoTrim: return defString;
					case TzFieldType.Version: return defVersion;
					case TzFieldType.DateTime: return DateTime.Now;
					case TzFieldType.Date: return DateTime.Today;
					case TzFieldType.DateMin: return DateTime.MinValue;
					case TzFieldType.DateMax: return DateTime.MaxValue;
					case TzFieldType.SqlDateMin: return TzDataColumn.SqlMinDateTime;
					case TzFieldType.False: return false;
					case TzFieldType.True: return true;
					case TzFieldType.Byte0: return (Byte)0x00;
					case TzFieldType.Byte1: return (Byte)0x01;
					case TzFieldType.Integer1m: return (Int32)(-1);
					// The plain literal 0 is already Int32, so it boxes the same type as the casts
					// around it.
					case TzFieldType.Integer0: return 0;
					case TzFieldType.Integer1: return (Int32)1;
					case TzFieldType.Decimal1: return Decimal.One;
					case TzFieldType.Decimal0: return Decimal.Zero;
					case TzFieldType.Decimal100: return 100m;
					case TzFieldType.Guid: return defGuid;
					case TzFieldType.Array: return defBytes;
					// A fresh zero-filled array sized by minSymbols, so minSymbols 16 gives 16
					// zero bytes; a negative minSymbols throws.
					case TzFieldType.VarBinary: return new Byte[this.minSymbols];
					default: return defString;
				}
			}
		}

		/// <summary>
		/// Derives the CLR type and trim flag for a field kind; useTrim starts false, so only
		/// String, Version and unknown kinds turn it on.
		/// </summary>
		public static void Setup(TzFieldType fieldType, out Type Type, out bool useTrim)
		{
			useTrim = false;
			switch (fieldType)
			{
				case TzFieldType.String:
					Type = typeof (System.String);
					useTrim = true;
					return;
				// Differs from String only by leaving useTrim false.
				case TzFieldType.StringNoTrim:
					Type = typeof (System.String);
					useTrim = false;
					return;
				case TzFieldType.Version:
					Type = typeof (System.String);
					useTrim = true;
					return;
				case TzFieldType.DateTime:
					Type = typeof (DateTime);
					return;
				case TzFieldType.Date:
					Type = typeof (DateTime);
					return;
				case TzFieldType.DateMin:
					Type = typeof (DateTime);
					return;
				case TzFieldType.DateMax:
					Type = typeof (DateTime);
					return;
				case TzFieldType.SqlDateMin:
					Type = typeof (DateTime);
					return;
				case TzFieldType.False:
					Type = typeof (Boolean);
					return;
				case TzFieldType.True:
					Type = typeof (Boolean);
					return;
				case TzFieldType.Byte0:
					Type = typeof (Byte);
					return;
				case TzFieldType.Byte1:
					Type = typeof (Byte);
					return;
				case TzFieldType.Integer1m:
					Type = typeof (Int32);
					return;
				case TzFieldType.Integer0:
					Type = typeof (Int32);
					return;
				case TzFieldType.Integer1:
					Type = typeof (Int32);
					return;
				case TzFieldType.Decimal1:
					Type = typeof (Decimal);
					return;
				case TzFieldType.Decimal0:
					Type = typeof (Decimal);
					return;
				case TzFieldType.Decimal100:
					Type = typeof (Decimal);
					return;
				case TzFieldType.Guid:
					Type = typeof (Guid);
					return;
				case TzFieldType.Array:
					Type = typeof (Byte[]);
					return;
				case TzFieldType.VarBinary:
					Type = typeof (Byte[]);
					return;
				default:
					Type = typeof (System.String);
					useTrim = true;
					return;
			}
		}

		/// <summary>
		/// Returns Name, which is null if the column was built with a null name.
		/// </summary>
		public override string ToString()
		{
			return this.Name;
		}
	}
}

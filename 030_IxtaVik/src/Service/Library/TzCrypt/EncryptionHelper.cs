/*
 * Declares an attribute that marks enum field identifiers as encrypted, a family of encryption
 * exceptions, and a helper that scans the primary filter fields of every registered table for that
 * attribute. GetEncryptedTables yields one EncryptionTable per table that has at least one marked
 * field. Each entry carries the table, its marked fields and a client identifier. The specific
 * exceptions all derive from EncryptionException, so one catch clause handles all of them.
 */
using System;

namespace IxtaVik.Encryption
{

	[AttributeUsage(AttributeTargets.Field, AllowMultiple = false, Inherited = false)]
	public class EncryptedFieldAttribute: Attribute
	{
		public Enum ClientFID { get; private set; }

		public EncryptedFieldAttribute(object clientFID)
		{
			// The argument is cast to Enum, so a value that is not an enum throws
			// InvalidCastException here.
			ClientFID = (Enum)clientFID;
		}
	}

	public class EncryptionException : Exception
	{
		public EncryptionException(string message) :base(message)
        { }

        public EncryptionException(string message, Exception innerException) : base(message, innerException)
        { }
	}

	public class WrongDataException : EncryptionException
	{
		public WrongDataException(Exception innerException): base(TzLocalization.CreateText(510175, "Wrong ecrypted data"), innerException) { }
	}


	public class WrongPasswordException : EncryptionException
	{
		public WrongPasswordException() : base(TzLocalization.CreateText(510176, "Wrong password")) { }
	}

	public class PasswordNotEnteredException : EncryptionException
	{
		public PasswordNotEnteredException() : base(TzLocalization.CreateText(510177, "Pasword was not entered")) { }
	}


	public static class EncryptionHelper
	{
		public static System.Collections.Generic.IList<EncryptionTable> GetEncryptedTables()
		{
			var list = new System.Collections.Generic.List<EncryptionTable>();
			foreach (var info in TzTableProvider.Instance.tableInfoList)
			{
				EncryptionTable et = null;
				System.Collections.Generic.List<System.Enum> fidList = null;
				foreach (System.Enum fid in info.FilterPrimary)
				{
					var attr = TzAttributProvider.GetAttribute<EncryptedFieldAttribute>(fid);
					if( attr != null )
					{
                        // The entry is created on the first marked field, and its ClientFID comes
                        // from that field only; the ClientFID values of later marked fields are
                        // not compared. A table with no marked fields gets no entry.
                        if (et == null)
                        {
                            et = new EncryptionTable();
							et.ClientFID = attr.ClientFID;
							et.Table = info.Table;
							fidList = new System.Collections.Generic.List<System.Enum>();
                        }
                        fidList.Add(fid);
                    }
				}
				if (et != null)
				{
					et.Fields = fidList.ToArray();
					list.Add(et);
                }
			}
			return list;
		}


	}

}

using System;
using System.Data;
using IxtaVik;

namespace JalraRex
{
	/// <summary>
	/// Angaben zu einer Datenbanksperre (DBLocker.ToInfo): wer mit welchem Befehl sperrt und auf welchen Befehl gewartet wird;
	/// geht als Tabelle "LockInfo" an den Client
	/// </summary>
	public class CmdLockInfo
	{
		public TzCommand cmd;
		public Guid cmdID;
		public DateTime Time;
		public string user;
		public Guid lockID;
		public TzCommand lockedCMD;
		public Guid lockedCMDGuid;

		public string ToString(string separator)
		{
			return string.Join(separator, "USER: " + user, "CMD: " + cmd, string.Format("TIME: {0:HH:mm:ss.ffff}", Time), "LOCKED CMD: " + lockedCMD);
		}

		public override string ToString()
		{
			return ToString("; ");
		}

		public DataTable ToTable()
		{
			var t = new DataTable("LockInfo");
			t.Columns.Add("user", typeof(string));
			t.Columns.Add("cmd", typeof(int));
			t.Columns.Add("cmdID", typeof(Guid));
			t.Columns.Add("time", typeof(DateTime));
			t.Columns.Add("lockID", typeof(Guid));
			t.Columns.Add("lockedCmd", typeof(int));
			t.Columns.Add("lockedCmdID", typeof(Guid));
			t.Rows.Add(user, (int)cmd, cmdID, Time, lockID, (int)lockedCMD, lockedCMDGuid);
			return t;
		}
	}
}

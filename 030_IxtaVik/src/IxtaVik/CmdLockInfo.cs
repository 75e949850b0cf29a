using System;
using System.Data;

namespace IxtaVik
{
    /// <summary>
    /// Angaben zu einer Befehlssperre: welcher Befehl (mit Kennung) von wem seit wann sperrt,
    /// und welcher Befehl (mit Kennung) darauf wartet.
    /// </summary>
    public class CmdLockInfo
    {
        /// <summary>
        /// Sperrender Befehl
        /// </summary>
        public TzCommand cmd;

        /// <summary>
        /// Kennung der sperrenden Anfrage
        /// </summary>
        public Guid cmdID = Guid.Empty;

        /// <summary>
        /// Beginn der Sperre
        /// </summary>
        public DateTime Time = DateTime.MinValue;

        /// <summary>
        /// Benutzer des sperrenden Befehls
        /// </summary>
        public string user = string.Empty;

        /// <summary>
        /// Kennung der Sperre
        /// </summary>
        public Guid lockID = Guid.Empty;

        /// <summary>
        /// Wartender (gesperrter) Befehl
        /// </summary>
        public TzCommand lockedCMD;

        /// <summary>
        /// Kennung der wartenden Anfrage
        /// </summary>
        public Guid lockedCMDGuid = Guid.Empty;

        public CmdLockInfo()
        {
        }

        /// <summary>
        /// Kopie
        /// </summary>
        public CmdLockInfo(CmdLockInfo info)
        {
            if (info == null) return;
            cmd = info.cmd;
            cmdID = info.cmdID;
            Time = info.Time;
            user = info.user;
            lockID = info.lockID;
            lockedCMD = info.lockedCMD;
            lockedCMDGuid = info.lockedCMDGuid;
        }

        public string ToString(string separator)
        {
            return string.Join(separator, "USER: " + user, "CMD: " + cmd, string.Format("TIME: {0:HH:mm:ss.ffff}", Time), "LOCKED CMD: " + lockedCMD);
        }

        public override string ToString()
        {
            return ToString("; ");
        }

        /// <summary>
        /// Die Sperre als Tabelle "LockInfo" für den Client
        /// </summary>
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

/*
 * Keeps per-table scratch data for an import pass in Hashtables, and declares the delegate,
 * event-argument and enum types that go with it. ImportExchange maps each TzTable to one TzData;
 * Table fetches or creates that entry, and Add overwrites it. ScriptEventsArgs carries a manager,
 * a script file and a cancel flag to handlers.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Security.Permissions;
using System.Data.SqlClient;

using IxtaVik;
using System.ServiceModel;

namespace JalraRex
{
    public sealed class TzServerClass
    {
        public static void Test()
        {
        }
    }

    //Class for saving data temporary for import - warning it is not thread safe
    class TzData
    {
        internal TzTable tableID;
        internal Hashtable ht;

        private bool used;
        internal TzData(TzTable table)
        {
            tableID = table;
            ht = new Hashtable();
            used = false;
        }

        internal bool isUsed
        {
            get
            {
                return used;
            }
        }
        /// <summary>
        /// The flag only moves from false to true; nothing here resets it.
        /// </summary>
        internal void Use()
        {
            used = true;
        }
    }

    //Local class using hashtables
    class ImportExchange
    {
        internal Hashtable tzData;
        internal bool isLocalOp;
        internal ImportExchange(bool boolLocalOrImport)
        {
            isLocalOp = boolLocalOrImport;
            tzData = new Hashtable();
        }
        internal void Clear()
        {
            if (tzData != null)
                tzData.Clear();
            // Add and Table dereference tzData, so call them only before Clear.
            tzData = null;
        }

        internal bool Add(TzData data)
        {
            // Removing first lets a new TzData replace the one already stored for the same table,
            // since Hashtable.Add throws on a duplicate key.
            if (tzData.ContainsKey(data.tableID)) tzData.Remove(data.tableID);
            tzData.Add(data.tableID, data);
            return true;
        }
        internal TzData Table(TzTable table)
        {
            // A missing table gets a fresh empty TzData, which is stored, so repeat calls return
            // the same object.
            if (tzData.ContainsKey(table))
                return (TzData)tzData[table];
            else
            {
                TzData data = new TzData(table);
                tzData.Add(table, data);
                return data;
            }
        }
    }

    public delegate void CmdInfoEventHandler(CmdInfo cmdInfo);
    public delegate void NetClientEventHandler(INetClient client);
    public delegate void ScriptEventHandler(ScriptEventsArgs e);

    public class ScriptEventsArgs : EventArgs
    {
        TzDBManager m_dbm;
        TzScriptFile m_scriptFile;
        bool m_cancelEvent;

        public ScriptEventsArgs(TzDBManager dbm, TzScriptFile scriptFile)
        {
            m_scriptFile = scriptFile;
            m_cancelEvent = false;
            m_dbm = dbm;
        }

        public TzDBManager Manager
        {
            get { return this.m_dbm; }
        }

        public TzScriptFile ScriptFile
        {
            get { return this.m_scriptFile; }
        }

        public bool CancelEvent
        {
            get { return this.m_cancelEvent; }

            set { this.m_cancelEvent = value; }
        }
    }

    internal enum TzUsageType
    {
        /// <summary>
        /// The explicit 0 makes the members consecutive, from sel_import at 1 to special at 5.
        /// </summary>
        sel_local = 0,
        sel_import,
        sel_report,
        sel_frn,
        update,
        special
    }
}

/*
 * Declares delegate signatures shared across the namespace. They cover callbacks receiving a bool,
 * DataSet, DataTable, list or exit arguments, and handlers returning a table, bool, command error,
 * buffer count or an access decision.
 */
using System.Collections.Generic;
using System.Data;

namespace IxtaVik {
	public delegate void Bool2EventHandler(bool value);
	public delegate void DataSetEventHandler(DataSet ds);
	public delegate void ExitEventHandler(ExitEventArgs args);
	public delegate int BufferHandler(byte[] buffer, int offset, int size);
	public delegate void DataTableDelegate(DataTable dt);
	public delegate void IListDelegate(System.Collections.IList list);
	public delegate bool AccessEventHandler(TzAccessArea area, TzAccessMethod method);
	public delegate DataTable DataTableEventHandler();
	public delegate bool BoolEventHandler();
	public delegate TzCommandError CmdEventHandler();
}

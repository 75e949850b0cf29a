/*
 * Describes running a TzQuery in four ways: with a callback on an ISynchronizeInvoke context,
 * through ProcessQuery with optional events, through Query returning a TzCommandError, or as a
 * Task. A command can also be aborted by its GUID.
 */
using System;
using System.Threading.Tasks;

namespace IxtaVik {
	public interface IQueryManager {
		event IxtaVik.QueryEventHandler QueryProcessed;
		event IxtaVik.QueryEventHandler SystemQueryProcessed;
		void QueryWithCallback(System.ComponentModel.ISynchronizeInvoke context, TzQuery sendQuery, Action<TzQuery> callback, TzQueryExecuteOptions options = null);
		TzQuery ProcessQuery(TzQuery sendQuery, bool withEvents = true, IxtaVik.NullEventHandler handler = null);
		TzCommandError Query(TzQuery sendQuery);
		Task<TzQuery> TaskQuery(TzQuery sendQuery, TzQueryExecuteOptions options = null);
		bool Abort(TzCommand cmd, Guid cmdGuid);
	}
}

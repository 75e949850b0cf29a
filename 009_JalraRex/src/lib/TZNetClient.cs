/*
 * Supplies two nested helpers for the net client: COATreeView reads balance, carried-forward
 * balance and budget figures from its own row fields and builds a per-node key from its type,
 * while FYSorter puts fiscal-year rows in order by their first date.
 */
using System;
using System.Collections.Generic;
using System.Security.Cryptography.X509Certificates;

using IxtaVik;

namespace JalraRex
{
    public partial class TzNetClient : INetClient, IDisposable, IQueryManager, IDBInfo, IObbenixInstanceQueryManager, IDBQueryManager, IDBInfoProvider, IErrorManager
    {

		public partial class COATreeView : TzDataRow
		{
			public TzNetClient.COATreeView Compare { get { return compare; } }
            public List<TzNetClient.COATreeView> Nodes { get { return nodeList; } }
            public TzNetClient.COA COA { get { return coa; } }

            public decimal Balance { get { return this[TzCOATreeViewFrnFilter.Balance].DecimalValue; } }
            public decimal BalanceCF { get { return this[TzCOATreeViewFrnFilter.BalanceCF].DecimalValue; } }
            public decimal Budget { get { return this[TzCOATreeViewFrnFilter.Budget].DecimalValue; } }

            public int	Level {get;set;}

			public string Key { get { return GetKey(Code); } } 

			/// <summary>
			/// The key is the type, a dot, then a suffix picked by type: BalanceOrNominal for
			/// Analysim nodes, Name for unknown ones, otherwise the code, or Name when Code is null
			/// or empty.
			/// </summary>
			private string	GetKey		(string code)
			{
				if(Type == (int)COATreeViewType.Analysim)
				{
					return Type.ToString() + "." + BalanceOrNominal.ToString();
				}
				else if(Type == (int)COATreeViewType.unknown)
				{
					return Type.ToString() + "." + Name;
				}
				else
				{
					return Type.ToString() + "." + (string.IsNullOrEmpty(Code) ? Name : code);
				}
			}
		}

		internal class FYSorter : IComparer<TzDataRow>
		{
			/// <summary>
			/// Ascending by FirstDate, so earlier fiscal years sort first.
			/// </summary>
			public int		Compare(TzDataRow x, TzDataRow y)
			{
				return DateTime.Compare(x[TzFiscalYearFilter.FirstDate].DateValue, y[TzFiscalYearFilter.FirstDate].DateValue);
			}
		}

		// X509Certificate2Comparer: nach JalraRex/TZ/TZSLib/TzNetClient.Certificates.cs verschoben (im Build)
    }
}

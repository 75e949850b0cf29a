using System.Collections;
using System.Collections.Generic;
using IxtaVik;

namespace JalraRex
{
	/// <summary>
	/// Container für RZ-Clients
	/// </summary>
	internal class TzNetClientData : IEnumerable
	{
		// lock object
		private readonly object syncRoot = new object();

		/// <summary>
		/// ctor
		/// </summary>
		public TzNetClientData()
		{

		}

		/// <summary>
		/// listClients Anzahl
		/// </summary>
		public int Count
		{
			get
			{
				lock (syncRoot)
				{
					return listClients.Count;
				}
			}
		}


		/// <summary>
		/// List mit Lock append
		/// </summary>
		/// <param name="netClient"></param>
		public void Add(INetClient netClient)
		{
			lock (syncRoot)
			{
				// No duplicate check; one client can be added twice.
				listClients.Add(netClient);
			}
		}


		/// <summary>
		/// List mit Lock remove
		/// </summary>
		/// <param name="netClient"></param>
		public bool Remove(INetClient netClient)
		{
			lock (syncRoot)
			{
				// Removes only the first match; false if absent.
				return listClients.Remove(netClient);
			}
		}


		/// <summary>
		/// IEnumerator
		/// </summary>
		/// <returns></returns>
		public IEnumerator GetEnumerator()
		{
			lock (syncRoot)
			{
				// Copy made under the lock, so callers iterate a snapshot: Add/Remove during a
				// foreach neither blocks nor throws, but later changes are not seen.
				return new List<INetClient>(listClients).GetEnumerator();
			}
		}

		private List<INetClient> listClients = new List<INetClient>();
	}
}

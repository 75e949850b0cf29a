/*
 * Holds data views in a hashtable keyed by each view's DataViewEnum, so there is at most one view
 * per enum value. Adding a view whose enum is already present replaces the stored view instead of
 * adding a second one.
 */
using System.Collections;
using System.Collections.Generic;
using IxtaVik;
using BizBusMessagingAPI;
using DocuWare.Platform.ServerClient;
namespace JalraRex
{
	class TzDataViewCollection
	{
		internal TzDataView this[TzDataViewEnum dvEnum]
		{
			
			// Returns null when no view is stored for the enum.
			get
			{
				if (Contains(dvEnum))
					return m_htViews[dvEnum] as TzDataView;
				else
					return null;
			}
			
			// Only replaces an existing entry; setting an enum that is not present is ignored.
			set
			{
				if (Contains(dvEnum))
					m_htViews[dvEnum] = value;
			}
		}
		
		private Hashtable m_htViews = new Hashtable();
		
		/// <summary>
		/// Both the replace path and the insert path return false.
		/// </summary>
		internal bool Add(TzDataView dataView)
		{
			if (Contains(dataView)) 
			{
				this[dataView.DataViewEnum] = dataView;
				return false;
			}
			
			m_htViews.Add(dataView.DataViewEnum, dataView);

			return false;
		}
		
		internal bool Contains(TzDataViewEnum dvEnum)
		{
			return m_htViews.ContainsKey(dvEnum);
		}
		
		internal bool Contains(TzDataView dataView)
		{
			return m_htViews.ContainsKey(dataView.DataViewEnum);
		}
		
		/// <summary>
		/// Removing an enum that is not present does nothing.
		/// </summary>
		internal void Remove(TzDataViewEnum dvEnum)
		{
			if (m_htViews.ContainsKey(dvEnum))
				m_htViews.Remove(dvEnum);
		}
		
		internal void Clear()
		{
			m_htViews.Clear();
		}
	}
}

using System.Collections;
using System.ComponentModel;

namespace PelriDor
{
	/// <summary>
	/// Zawiera kolekcjê Item'ów Reading'a.
	/// </summary>
	public class ReadingItemCollection: System.Collections.CollectionBase
	{
		/// <summary>
		/// W³aœciciel Reading'a.
		/// </summary>
		private TzReading m_Parent; // parent, where all columns will be placed
		/// <summary>
		/// Tablica haszuj¹ca Item'y.
		/// </summary>
		private System.Collections.Hashtable m_Table;

		#region Properties
		/// <summary>
		/// W³asnoœæ, pobiera lub przypisuje w³aœciciela Reading'a.
		/// </summary>
		[Browsable(false)]
		public TzReading Parent
		{
			get
			{
				return m_Parent;
			}
			set
			{
				m_Parent = value;
			}
		}
		/// <summary>
		/// W³asnoœæ indeksowatna pozycji.
		/// </summary>
		public ReadingItem this[int index]
		{
			get
			{
				return List[index] as ReadingItem;
			}
			set
			{
				List[index] = value;
			}
		}
		/// <summary>
		/// W³asnoœæ indeksowana nazw¹ Item'a.
		/// </summary>
		public ReadingItem this[string index]
		{
			get
			{
				return this[FindItem(index)] as ReadingItem;
			}
			set
			{
				this[FindItem(index)] = value;
			}
		}
		#endregion

		#region Constructors and destructors
		/// <summary>
		/// Konstruktor.
		/// </summary>
		public ReadingItemCollection()
		{
			Init();
		}
		#endregion
		#region Methods
		/// <summary>
		/// Metoda, dodaje nowy Item.
		/// </summary>
		/// <param name="item"></param>
		public void Add(ReadingItem item)
		{
			// The item takes the current owner before it enters the list; a later change to Parent
			// does not reach items already added.
			item.Parent = m_Parent;
			List.Add(item);
		}
		#region Members
		//
		// Method: Init()
		// Does: Inicjalizuje stan obiektu.
		//
		private void Init()
		{
			m_Table = new Hashtable(20);
		}
		//
		// Method: FindItem(string)
		// Does: Odnajduje pozycje Item'a wzgledem nazwy.
		//
		private int FindItem(string name)
		{
			// An unknown name gives null from the Hashtable, and the cast to int then throws.
			return (int)m_Table[name];
		}
		/// <summary>
		/// Metoda, aktualizuje zawartosc w³aœciciela Reading'a (wywoluje metode
		/// UpdateControl).
		/// </summary>
		private void Update()
		{
			// Without an owner there is no control to refresh.
			if(m_Parent != null)
			{
				m_Parent.UpdateControl();
			}
		}
		#endregion
		#region Reaction for events
		/// <summary>
		/// Reakcja kolekcji na zdarzenie OnClear.
		/// </summary>
		protected override void OnClear()
		{
			// Items are disposed before the base clear empties the list, while they can still be
			// enumerated.
			foreach(ReadingItem colm in this)
			{
				colm.Dispose();
			}
			base.OnClear ();
		}
		/// <summary>
		/// Reakcja kolekcji, na zdarzenie OnInsertComplete.
		/// </summary>
		/// <param name="index"></param>
		/// <param name="value"></param>
		protected override void OnInsertComplete(int index, object value)
		{
			base.OnInsertComplete (index, value);
			ReadingItem item = value as ReadingItem;
			// Names must be unique, because Hashtable.Add throws when the name is already a key.
			m_Table.Add(item.Name, index);
			Update();
		}
		/// <summary>
		/// Reakcja kolekcji, na zdarzenie OnRemoveComplete.
		/// </summary>
		/// <param name="index"></param>
		/// <param name="value"></param>
		protected override void OnRemoveComplete(int index, object value)
		{
			base.OnRemoveComplete (index, value);
			ReadingItem item = value as ReadingItem;
			m_Table.Remove(item.Name);
			// Removing an item shifts every later item down by one, so their stored positions are
			// rewritten; removing index 1 of four items moves the items at 2 and 3 to 1 and 2.
			for(int i = index; i < InnerList.Count; i++)
			{
				m_Table[((ReadingItem)InnerList[i]).Name] = i;
			}
			Update();
		}
		/// <summary>
		/// Reakcja kolekcji, na zdarzenie OnClearComplete.
		/// </summary>
		protected override void OnClearComplete()
		{
			base.OnClearComplete ();
			m_Table.Clear();
			Update();
		}
		#endregion
		#endregion
		/// <summary>
		/// Metoda, zwraca informacjê podana jako tekst.
		/// </summary>
		/// <returns></returns>
		public override string ToString()
		{
			return "Items";
		}
	}
}

using System;
using System.Collections;
using System.Data;
using IxtaVik;
using PelriDor;

namespace PelvaTor {
	#region TzSchema
	/// <summary>
	/// Collection class for a search schematic
	/// </summary>
	public partial class TzSchema : CollectionBase {

		#region Construction

		/// <summary>Initializes the Schema object</summary>
		public TzSchema() {}

		#endregion

		/// <summary>Indexer</summary>
		public TzSchemaItem this[ int index ] {
			get { return List[index] as TzSchemaItem; }
		}

		/// <summary>Adds an item to the collection</summary>
		/// <param name="item">item to add</param>
		/// <returns>position of the new item in the collection</returns>
		public int Add( TzSchemaItem item ) {
			return List.Add( item );
		}

		/// <summary>Adds an item to the collection</summary>
		/// <param name="itemEnum">enum value of the field</param>
		/// <param name="column">grid column to add</param>
		/// <returns>TzSchemaItem</returns>
		public TzSchemaItem Add( Enum itemEnum, TzColumn column ) {
			TzSchemaItem schemaItem = new TzSchemaItem( itemEnum, column );
			Add( schemaItem );
			return schemaItem;
		}

		/// <summary>Removes an item from the collection</summary>
		/// <param name="item">item to remove</param>
		public void Remove( TzSchemaItem item ) {
			List.Remove( item );
		}

		/// <summary>
		/// Enriches the schema collection (only called on the search reading pane)
		/// </summary>
		/// <param name="ds">DataSet containing all additional needed areas</param>
		public virtual void Fill( DataSet ds ) {}
	} 
	#endregion

	#region TzSchemaItem
	/// <summary>
	/// Item used in schema collection
	/// </summary>
	public class TzSchemaItem {
		private Enum				m_itemEnum;
		private int					m_textID;
		private string				m_strongCaption				= string.Empty;
		private TzColumn			m_column;
		private TzFilterControl		m_filter;
		private bool				m_useTextID;

		/// <summary>Initializes a TzSchemaItem object used for cell range (using strongly typed enumeration)</summary>
		/// <param name="itemEnum">enumeration value</param>
		/// <param name="textID">strongly typed text ID for the label</param>
		public TzSchemaItem( Enum itemEnum, int textID ) {
			m_itemEnum		= itemEnum;
			m_textID		= textID;
			m_strongCaption = TzLocalization.GetLocalization( m_textID ).Text;
		}

		/// <summary>Initializes a TzSchemaItem object used for grid columns</summary>
		/// <param name="itemEnum">enumeration value</param>
		/// <param name="column">column object</param>
		public TzSchemaItem( Enum itemEnum, TzColumn column ) {
			m_itemEnum		= itemEnum;
			m_column		= column;
		}
		
		/// <summary>Initializes a TzSchemaItem object used for grid columns</summary>
		/// <param name="itemEnum">enumeration value</param>
		/// <param name="column">column object</param>
		/// <param name="textID">strongly typed text ID for the label</param>
		public TzSchemaItem( Enum itemEnum, TzColumn column, int textID ) {
			m_itemEnum		= itemEnum;
			m_column		= column;
			m_textID        = textID;
			m_useTextID		= true;
			m_strongCaption = TzLocalization.GetLocalization( m_textID ).Text;
		}

		/// <summary>Initializes a TzSchemaItem object used for grid columns</summary>
		/// <param name="itemEnum">enumeration value</param>
		/// <param name="column">column object</param>
		/// <param name="filter">filter object</param>
		/// <param name="textID">strongly typed text ID for the label</param>
		public TzSchemaItem( Enum itemEnum, TzColumn column, TzFilterControl filter, int textID ) {
			m_itemEnum		= itemEnum;
			m_column		= column;
			m_textID        = textID;
			m_useTextID		= true;
			m_filter		= filter;
			m_strongCaption = TzLocalization.GetLocalization( m_textID ).Text;
		}
		
		/// <summary>Initializes a TzSchemaItem object used for specialized filter objects</summary>
		/// <param name="itemEnum">enumeration value</param>
		/// <param name="filter">filter object</param>
		/// <param name="textID">strongly typed text ID for the label</param>
		public TzSchemaItem( Enum itemEnum, TzFilterControl filter, int textID ) {
			m_itemEnum		= itemEnum;
			m_filter		= filter;
			m_textID		= textID;
			m_strongCaption = TzLocalization.GetLocalization( m_textID ).Text;
		}

		/// <summary>Returns the enum field</summary>
		public Enum Enum { get { return m_itemEnum; } }
		
		/// <summary>Is true, if the item is bound to a grid column</summary>
		public bool Bindable { get { return m_column != null; } }
		
		/// <summary>Returns the strongly typed ID of the text used for the caption</summary>
		public int TextID { 
			get {
				if( m_column != null && !m_useTextID )
					return m_column.CaptionID;
				else
					return m_textID;
			} 
		}
		
		/// <summary>Returns the text to display if not from resource</summary>
		public string Caption { 
			get {
				if( m_column != null && !m_useTextID )
					return m_column.Caption;
				else
					return m_strongCaption;
			} 
		}
		
		/// <summary>Returns the special filter control to display</summary>
		public TzFilterControl Filter { 
			get {
				if( m_filter == null && m_column != null )
					return m_column.IEditInfo.FilterControl;
				else
					return m_filter;
			} 
		}
		
		/// <summary>Returns the grid column which is bindable with this value</summary>
		public TzColumn Column { 
			get { 
				return m_column;
			} 
			set {
				m_column = value;
			}
		}
	}
	#endregion
}

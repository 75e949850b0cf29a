/*
 * Holds descriptor objects for groups of tables. A TzIEModeInfo keeps a list of TzTable values,
 * the other TzIEModeInfo objects it depends on, and a back-reference to the TzIEMainModeInfo that
 * lists it as a child. A TzIEMainModeInfo groups TzIEModeInfo objects into three arrays. Its
 * constructor sets MainMode on every child, so that back-reference exists only once the main mode
 * has been built. TzIEModes looks up a TzIEModeInfo by name through a name-to-index table over an
 * ordered list.
 */
using System.Collections;
using IxtaVik;

namespace PelvaTor
{
    public class TzIEModeInfo : TzLocalizationString
    {
        #region Members
        /// <summary>
        /// Both filter and BoolProperties start null and stay null until a caller assigns them, so
        /// readers must check before use.
        /// </summary>
        public TzStringFilter filter;
        public string FilterName = string.Empty;
        public bool isNecessary;
        public ArrayList BoolProperties;
        TzTable[] m_tables;
        bool m_onlyMaster;
        /// <summary>
        /// Null until SetDependence runs, because the constructor does not set it.
        /// </summary>
        TzIEModeInfo[] m_dependentModes;
        /// <summary>
        /// Set by the TzIEMainModeInfo constructor for each of its children. It stays null for a
        /// unit that is in no main mode's child list.
        /// </summary>
        TzIEMainModeInfo mainMode = null;
        #endregion

        #region Properties
        /// <summary>
        /// Name is the same string as Text, so it follows any later change to Text.
        /// </summary>
        public string Name { get { return this.Text; } }
        public TzIEMainModeInfo MainMode
        {
            get { return mainMode; }
            set { mainMode = value; }
        }

        public TzTable[] Tables
        {
            get { return m_tables; }
        }

        public bool OnlyMaster
        {
            get { return m_onlyMaster; }
        }

        public TzIEModeInfo[] DependentModes
        {
            get { return m_dependentModes; }
        }

        #endregion

        #region Constructor
        public TzIEModeInfo(string text, TzTable[] tables, bool onlyMaster)
            : base(text)
        {
            this.Text = text;
            m_tables = tables;
            m_onlyMaster = onlyMaster;
        }
        #endregion

        #region Methods
        /// <summary>
        /// Stores the array reference as given and replaces any earlier one. An empty array and
        /// null are different states for readers of DependentModes.
        /// </summary>
        public void SetDependence(TzIEModeInfo[] dependentModes)
        {
            m_dependentModes = dependentModes;
        }
        #endregion
    }

    public class TzIEMainModeInfo : TzLocalizationString
    {
        #region Members
        bool onlyMaster = false;
        TzIEModeInfo[] shureTables;
        TzIEModeInfo[] dependentTables;
        TzIEModeInfo[] childTables;
        public bool isExistData;    //For export info
        #endregion

        #region Properties
        public bool OnlyMaster
        {
            get { return onlyMaster; }
        }

        public TzIEModeInfo[] ShureTables
        {
            get { return shureTables; }
        }
        public TzIEModeInfo[] DependentTables
        {
            get { return dependentTables; }
        }
        public TzIEModeInfo[] ChildTables
        {
            get { return childTables; }
        }
        #endregion

        #region Constructor
        /// <summary>
        /// The obligatories array becomes DependentTables. The childs array must be non-null and
        /// hold no null entries, because the loop dereferences each one and would throw
        /// NullReferenceException. If one unit appears in the child lists of two main modes, the
        /// main mode constructed last owns its MainMode.
        /// </summary>
        public TzIEMainModeInfo(string text, bool onlyMaster
            , TzIEModeInfo[] shures, TzIEModeInfo[] childs
            , TzIEModeInfo[] obligatories)
            : base(text)
        {
            this.Text = text;
            this.onlyMaster = onlyMaster;
            this.childTables = childs;
            this.dependentTables = obligatories;
            shureTables = shures;
            foreach (TzIEModeInfo v in childs)
                v.MainMode = this;
        }
        #endregion
    }
	
   	public class TzIEModes : IEnumerable
	{
		ArrayList items = new ArrayList();
		/// <summary>
		/// Maps a name to the position of its item in items, so the two collections must stay in
		/// step for the indexer to return the right object.
		/// </summary>
		Hashtable htNames = new Hashtable();

		public TzIEModes()
		{
		}
		
		/// <summary>
		/// Returns null for an unknown name. A null name makes Hashtable.ContainsKey throw
		/// ArgumentNullException.
		/// </summary>
		public TzIEModeInfo this[string name]
		{
			get
			{
				if (htNames.ContainsKey(name))
				{
					int p = (int)htNames[name];
					return (TzIEModeInfo)items[p];
				}
				return null;
			}
		}
		
		/// <summary>
		/// Enumerates items in list order, independent of htNames.
		/// </summary>
		public IEnumerator GetEnumerator()
		{
			return items.GetEnumerator();
		}
	}
}

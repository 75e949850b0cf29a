/*
 * Attribute pairing a tree view type with a flag telling whether processing continues on error;
 * both are fixed at construction.
 */
using System;

namespace IxtaVik
{
	/// <summary>
	/// Summary description for TzTreeViewItemAttribute.
	/// </summary>
	public class TzTreeViewItemAttribute : Attribute
	{
		private TzTreeViewType    m_type;
		private bool              m_continueOnError;

		public TzTreeViewItemAttribute(TzTreeViewType type, bool continueOnErr)
		{
			m_type = type;
			m_continueOnError = continueOnErr;
		}

		public TzTreeViewType TreeViewType { get { return m_type; } }
		public bool ContinueOnError { get { return m_continueOnError; } }
	}
}

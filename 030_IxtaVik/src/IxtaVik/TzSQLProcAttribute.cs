/*
 * Attribute holding a SQL text and its parameter list.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace IxtaVik
{
	/// <summary>
	/// Summary description for TzSQLQueryAttribute.
	/// </summary>
	public class TzSQLQueryAttribute : Attribute
	{
		public readonly string SQL;
		public readonly IList Parameters;

		public TzSQLQueryAttribute(string SQL) : this(SQL, null)
        {
		}

        public TzSQLQueryAttribute(string SQL, object[] parameters)
        {
            this.SQL = SQL;

            // A null array becomes an empty ArrayList, so Parameters is never null; a given array
            // is stored as the IList itself.
            if (parameters == null)
                Parameters = new ArrayList(0);
            else
                Parameters = parameters;
        }
        
    }
}

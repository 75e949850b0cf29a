/*
 * Row type for TzTable.UserAccount. It can be built empty or from an existing System.Data.DataRow,
 * and its string form is the account's login.
 */
using System; using System.Diagnostics; using System.Windows.Forms; using System.Linq; using System.Text; using System.Collections.Generic; using System.Data; using System.Data.SqlClient; using System.Runtime.InteropServices; using System.ComponentModel; using System.Collections; using System.Xml; using System.Xml.Serialization; using System.Security.Cryptography; using System.Security.Principal; using System.IO; using System.Globalization; using System.Configuration; using System.Security; using System.Data.SqlTypes; using System.Diagnostics.Contracts; using System.Configuration.Install; using System.ServiceProcess; using System.Runtime.Serialization; using System.ServiceModel;
namespace IxtaVik {
    [TzTableName(TzTable.UserAccount)]
    public class TzUserAccountDataRow : TzDataRow {
        public TzUserAccountDataRow()
        {
        }
        /// <summary>
        /// Passes the DataRow straight to the base TzDataRow constructor. This class does no
        /// copying or checks of its own.
        /// </summary>
        public TzUserAccountDataRow(DataRow dr) : base(dr)
        {
        }
        public override string ToString()
        {
            // Reads the untrimmed StringValue of the login field.
            return this[TzUserAccountFilter.login].StringValue;
        }
    }

}

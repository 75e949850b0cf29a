/*
 * Row type for TzTable.BankConnection that, unlike the other row classes here, exposes typed
 * properties over four fields: Name and Description as strings, and Id and BankSettingsType as
 * Int32. Each setter writes the field's Value through the inherited indexer, and each getter reads
 * a converted view of the same field. Setting a property and using the indexer directly therefore
 * act on the same stored value.
 */
using System; using System.Diagnostics; using System.Windows.Forms; using System.Linq; using System.Text; using System.Collections.Generic; using System.Data; using System.Data.SqlClient; using System.Runtime.InteropServices; using System.ComponentModel; using System.Collections; using System.Xml; using System.Xml.Serialization; using System.Security.Cryptography; using System.Security.Principal; using System.IO; using System.Globalization; using System.Configuration; using System.Security; using System.Data.SqlTypes; using System.Diagnostics.Contracts; using System.Configuration.Install; using System.ServiceProcess; using System.Runtime.Serialization; using System.ServiceModel;
namespace IxtaVik {
    ///////////////////////////////////////////////////////////////////////////
    // DataRow
    [TzTableName(TzTable.BankConnection)]
    public class BankConnectionDataRow : TzDataRow {
        ///////////////////////////////////////////////////////////////////////
        // Public Hooks
        public String Name
        {
            // Stores the name exactly as passed; trimming happens only on read.
            set { this[BankConnectionFilter.Name].Value = value; }
            // Trimmed on read, so a name set as " Main " reads back as "Main".
            get { return this[BankConnectionFilter.Name].StringTrimValue; }
        }
        public String Description
        {
            set { this[BankConnectionFilter.Description].Value = value; }
            get { return this[BankConnectionFilter.Description].StringTrimValue; }
        }

        /// <summary>
        /// Id is as writable as the other properties, and nothing here prevents it from being
        /// reassigned after it has been set.
        /// </summary>
        public Int32 Id
        {
            set { this[BankConnectionFilter.Id].Value = value; }
            get { return this[BankConnectionFilter.Id].IntValue; }
        }
        public Int32 BankSettingsType
        {
            set { this[BankConnectionFilter.BankSettingsType].Value = value; }
            get { return this[BankConnectionFilter.BankSettingsType].IntValue; }
        }
        ///////////////////////////////////////////////////////////////////////
        // Constructor
        public BankConnectionDataRow()
        {
        }
    }
}

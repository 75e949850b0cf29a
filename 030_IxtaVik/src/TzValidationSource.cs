/*
 * Bundles the context a validation run needs (client, fiscal year, VAT period, optional database
 * manager and client ID) with a fresh DataSet, and defines an attribute that marks members for
 * validation.
 */
using System;
using System.Linq;
using System.Data;

namespace IxtaVik
{
    public class TzValidationSource
    {
        public readonly IDBManager DBM;
        public readonly int? clientID;
        public readonly Guid clientGUID = Guid.Empty;
        public readonly int fiscalYearFID = -1;
        public readonly int vatPeriodFID = -1;        
		/// <summary>
		/// A new empty DataSet for each instance.
		/// </summary>
		public readonly DataSet DS = new DataSet();

		public TzValidationSource(Guid clientGUID, int fiscalYearFID, int vatPeriodFID, IDBManager dbm = null, int? clientID = null)
		{
			this.clientGUID = clientGUID;
			this.fiscalYearFID = fiscalYearFID;
			this.vatPeriodFID = vatPeriodFID;
			this.DBM = dbm;
			this.clientID = clientID;
		}
	}

    [AttributeUsage(AttributeTargets.All)]
    public class TzValidationOptionAttribute : Attribute
    {
        public TzValidationOptionAttribute()
        {
            // Members carrying the attribute count as used in validation unless UseInValidation is
            // set to false.
            this.UseInValidation = true;
        }

        public bool UseInValidation { get; set; }
    }

}

/*
 * Subclasses of the coincidence-check attribute, each tailoring the shared check to one kind of
 * record. Those that override OnCheckCoincedence read fields of the row being checked, adjust the
 * coincidence filter with the ^= operator on TzFilter, and then hand the adjusted filter to the
 * base method, which runs the database check. Those that override ProcessingDBManager leave the
 * filter alone and append a descending sort key to the database manager. The base method calls
 * that hook after it has set the row and selection and before it runs the check. The pay-method
 * attribute does both.
 */
using System.Data;
using IxtaVik;

namespace IxtaVik
{
    #region COA
    /// <summary>
    /// Only rows flagged as master change the filter; for any other row the filter passed in goes
    /// to the base check unchanged.
    /// </summary>
    public class TzCOACoincedenceClassAttribute : TzCoincedenceClassAttribute
    {
        protected override TzCommandError OnCheckCoincedence(IDBManager dbm, TzDataRow row, out DataTable dt, TzFilter coincedenceFilter)
        {
            if (row[TzCOAFilter.isMaster].BooleanValue)
                coincedenceFilter ^= TzCOAFilter.name;

            return base.OnCheckCoincedence(dbm, row, out dt, coincedenceFilter);
        }
    }

    public class TzCoaTreeViewCoincedenceClassAttribute : TzCoincedenceClassAttribute
    {
        protected override TzCommandError OnCheckCoincedence(IDBManager dbm, TzDataRow row, out DataTable dt, TzFilter coincedenceFilter)
        {
            // The row's type column is read as an integer and cast to TzTreeItemType; Result,
            // Comment and any value not listed in the switch leave the filter untouched.
            switch ((TzTreeItemType)row[TzCOATreeViewFilter.type].IntValue)
            {
                case TzTreeItemType.Account:
                    // For accounts, the account area and name are first combined with the empty
                    // filter by | and the result is applied with ^= in one step.
                    coincedenceFilter ^= TzFilter.EmptyFilter | TzCOATreeViewFilter.accAreaFID | TzCOATreeViewFilter.name;
                    break;
                case TzTreeItemType.AccountGroup:
                case TzTreeItemType.Counter:
                case TzTreeItemType.AccountMirror:
                case TzTreeItemType.AccountCopy:
                    coincedenceFilter ^= TzFilter.EmptyFilter | TzCOATreeViewFilter.name;
                    break;
                case TzTreeItemType.Result:
                    break;
                case TzTreeItemType.Comment:
                    break;
            }
            
            return base.OnCheckCoincedence(dbm, row, out dt, coincedenceFilter);
        }
    }

    public class TzAccountAreaCoincedenceClassAttribute : TzCoincedenceClassAttribute
    {
        protected override TzCommandError OnCheckCoincedence(IDBManager dbm, TzDataRow row, out DataTable dt, TzFilter coincedenceFilter)
        {
            // Exactly one of the two fields is applied: name when the row's name is null or empty,
            // otherwise balanceOrNominal.
            if (string.IsNullOrEmpty(row[TzAccountAreaFilter.name].StringValue))
                coincedenceFilter ^= TzAccountAreaFilter.name;
            else
                coincedenceFilter ^= TzAccountAreaFilter.balanceOrNominal;

            return base.OnCheckCoincedence(dbm, row, out dt, coincedenceFilter);
        }
    }
    #endregion

    #region MasterData

    public class TzPartyCoincedenceClassAttribute : TzCoincedenceClassAttribute
    {
        protected override TzCommandError OnCheckCoincedence(IDBManager dbm, TzDataRow row, out DataTable dt, TzFilter coincedenceFilter)
        {
            // Numbered and free-form party numbers are alternatives: a positive partyNum applies
            // freePartyNum; failing that, a non-blank free number applies partyNum; when both are
            // empty, for example partyNum 0 and freePartyNum "  " (trimmed to length 0), the
            // filter passes on unchanged.
            if (row[TzPartyFilter.partyNum].IntValue > 0)
            {
                coincedenceFilter ^= TzPartyFilter.freePartyNum;
            }
            else
                if (row[TzPartyFilter.freePartyNum].StringTrimValue.Length > 0)
                {
                    coincedenceFilter ^= TzPartyFilter.partyNum;
                }
            return base.OnCheckCoincedence(dbm, row, out dt, coincedenceFilter); ;
        }
    }

    public class TzDebtorCoincedenceClassAttribute : TzCoincedenceClassAttribute
    {
        /// <summary>
        /// The base hook runs first so whatever it sets up stays in place, and then the modify date
        /// is appended as a descending sort key.
        /// </summary>
        protected override void ProcessingDBManager(IDBManager dbm)
        {
            base.ProcessingDBManager(dbm);
            
            dbm.Order.Add(TzDebtorFilter.modifyDate, SortOrder.Descending);
        }
    }

    public class TzCreditorCoincedenceClassAttribute : TzCoincedenceClassAttribute
    {
        protected override void ProcessingDBManager(IDBManager dbm)
        {
            base.ProcessingDBManager(dbm);
            
            dbm.Order.Add(TzCreditorFilter.modifyDate, SortOrder.Descending);
        }
    }

    public class TzPersonCoincedenceClassAttribute : TzCoincedenceClassAttribute
    {
        protected override void ProcessingDBManager(IDBManager dbm)
        {
            base.ProcessingDBManager(dbm);
            
            // Same pattern as the debtor and creditor attributes, but the descending sort key is
            // personID.
            dbm.Order.Add(TzPersonFilter.personID, SortOrder.Descending);
        }
    }

	public class TzPayMethodCoincedenceClassAttribute : TzCoincedenceClassAttribute
	{
	    protected override TzCommandError OnCheckCoincedence(IDBManager dbm, TzDataRow row, out DataTable dt, TzFilter coincedenceFilter)
	    {
	        // A pay type key of zero or below counts as unset, and only then is payTypeFID applied
	        // to the filter.
	        if (row[TzPayMethodFilter.payTypeFID].IntValue <= 0)
	        {
	            coincedenceFilter ^= TzPayMethodFilter.payTypeFID;
	        }
	        return base.OnCheckCoincedence(dbm, row, out dt, coincedenceFilter);
	    }

	    protected override void ProcessingDBManager(IDBManager dbm)
	    {
	        base.ProcessingDBManager(dbm);

	        dbm.Order.Add(TzPayMethodFilter.payMethodID, SortOrder.Descending);
	    }
	}
	#endregion

    public class TzInvoiceCoincedenceClassAttribute : TzCoincedenceClassAttribute
    {
        protected override TzCommandError OnCheckCoincedence(IDBManager dbm, TzDataRow row, out DataTable dt, TzFilter coincedenceFilter)
        {
            // Mirrors the party attribute: a positive invoiceNum applies freeInvoiceNum, otherwise
            // a non-blank trimmed freeInvoiceNum applies invoiceNum, and with neither the filter
            // passes unchanged.
            if (row[TzInvoiceFilter.invoiceNum].IntValue > 0)
            {
                coincedenceFilter ^= TzInvoiceFilter.freeInvoiceNum;
            }
            else
                if (row[TzInvoiceFilter.freeInvoiceNum].StringTrimValue.Length > 0)
                {
                    coincedenceFilter ^= TzInvoiceFilter.invoiceNum;
                }
            return base.OnCheckCoincedence(dbm, row, out dt, coincedenceFilter); ;
        }
    }
}

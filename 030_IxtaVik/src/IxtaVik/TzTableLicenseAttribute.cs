/*
 * Attributes that decide how a table's rows count against licenses. The base class holds a license
 * item or group type and answers, through overridable members, whether the table takes part in
 * license checks, which license type applies, whether a check is needed and whether a license
 * count covers the real row count. IsCheckRequiered may also add criteria to the passed TzCriteria
 * that narrow the rows to be counted. Subclasses override it for user accounts, currencies,
 * invoices and payments, and the person-role subclasses pick the license type from an IDBManager's
 * criteria or data row.
 */
using System;

namespace IxtaVik
{
	/// <summary>
	/// Summary description for TzTableLicenseAttribute.
	/// </summary>
	public class TzTableLicenseAttribute : Attribute
	{
		/// <summary>
		/// Starts as NONE and is replaced by any type passed in; the parameterless and bool-only
		/// constructors keep NONE.
		/// </summary>
		private Enum m_type = TzLicenseItemType.NONE;
		/// <summary>
		/// True unless a constructor taking useInLicenseCheck passes false.
		/// </summary>
		private bool m_useInLicenseCheck = true;
		

		public TzTableLicenseAttribute(TzLicenseItemType type)
		{
			m_type = type;
		}

		public TzTableLicenseAttribute(TzLicenseItemType type, bool useInLicenseCheck)
		{
			m_type = type;
			m_useInLicenseCheck = useInLicenseCheck;
		}

		public TzTableLicenseAttribute(TzLicenseGroupType type)
		{
			m_type = type;
		}

		public TzTableLicenseAttribute()
		{
			m_type = TzLicenseItemType.NONE;
		}

		public TzTableLicenseAttribute(bool useInLicenseCheck)
		{
			m_type = TzLicenseItemType.NONE;
			m_useInLicenseCheck = useInLicenseCheck;
		}
		
		public virtual bool UseInLicenseCheck             { get { return m_useInLicenseCheck; } }
		public virtual bool GlobalLicense                 { get { return false; } }
		public virtual bool CheckByClientFID              { get { return true; } }

		/// <summary>
		/// The base ignores dbm and returns the stored type; the person-role subclasses derive it
		/// from dbm instead.
		/// </summary>
		public virtual Enum GetLicenseType(IDBManager dbm)              { return m_type; }
		public virtual bool UseInGroupLicenseCheck        { get { return true; } }
		/// <summary>
		/// A check is needed exactly when the instance does not license the stored type; the
		/// criteria are left untouched.
		/// </summary>
		public virtual bool IsCheckRequiered(TzLicenseInstance instance, TzCriteria criteria)  
		{ 
			return !instance.IsLicensed(m_type);
		}

		/// <summary>
		/// Licensed while the licensed count reaches the real count, e.g. 5 licensed and 5 real is
		/// true, 5 and 6 is false.
		/// </summary>
		public virtual bool IsLicensed(int licenseCount, int realCount)
		{
			if (licenseCount >= realCount)
				return true;

			return false;
		}
	}

	/// <summary>
	/// Summary description for TzClientTableLicenseAttribute.
	/// </summary>
	public class TzClientTableLicenseAttribute : TzTableLicenseAttribute
	{
		/// <summary>
		/// Client licensing is global and is left out of both the normal and the group license
		/// check.
		/// </summary>
		public TzClientTableLicenseAttribute() : base(TzLicenseItemType.Client, false)
		{
		}

		public override bool GlobalLicense
		{
			get { return true; }
		}

		public override bool UseInGroupLicenseCheck
		{
			get { return false; }
		}

		
		public override bool IsCheckRequiered(TzLicenseInstance instance, TzCriteria criteria)  
		{ 
			// Any group name other than the empty string, null included, means no check; only an
			// empty name falls through to the base test on the Client type.
			if (instance.GroupName != String.Empty) return false;
			return base.IsCheckRequiered (instance, criteria);
		}


	}


	/// <summary>
	/// Summary description for TzUserAccountTableLicenseAttribute.
	/// </summary>
	public class TzUserAccountTableLicenseAttribute : TzTableLicenseAttribute
	{
		/// <summary>
		/// Global license that is left out of the normal license check but still takes part in the
		/// group check.
		/// </summary>
		public TzUserAccountTableLicenseAttribute() : base(TzLicenseItemType.UserAccount)
		{
		}

		public override bool GlobalLicense
		{
			get { return true; }
		}

		public override bool UseInLicenseCheck
		{
			get { return false; }
		}

		/// <summary>
		/// Adds criteria and returns true only when the UserAccount item of the instance has a
		/// RestrictionCount of zero or more; a negative count adds nothing and returns false.
		/// </summary>
		public override bool IsCheckRequiered(TzLicenseInstance instance, TzCriteria criteria)  
		{ 
			ITzServerLicenseItem item = instance.AllLicenseItems[TzLicenseItemType.UserAccount] as ITzServerLicenseItem;
			if (item.RestrictionCount >= 0)
			{
				// Group licenses count only active accounts that use a group license with this
				// group's name; otherwise only active accounts without a group license are
				// counted.
				if (instance.IsGroupLicense)
				{
					criteria.Add (TzUserAccountFilter.useGroupLicense, TzSQLOperator.EQUAL, true, true);
					criteria.Add (TzUserAccountFilter.isInactive, TzSQLOperator.EQUAL, false, true);
					criteria.Add (TzUserAccountFilter.licenseName, TzSQLOperator.EQUAL, instance.GroupName, true);
				}
				else
				{
					criteria.Add (TzUserAccountFilter.useGroupLicense, TzSQLOperator.EQUAL, false, true);
					criteria.Add (TzUserAccountFilter.isInactive, TzSQLOperator.EQUAL, false, true);
				}
			}
			return (item.RestrictionCount >= 0);
		}



		

	}

	public class TzUserClientTableLicenseAttribute : TzTableLicenseAttribute
	{
		/// <summary>
		/// Left out of the normal license check, with CheckByClientFID switched off.
		/// </summary>
		public TzUserClientTableLicenseAttribute() : base(TzLicenseItemType.UserClient, false)
		{
		}

		public override bool CheckByClientFID
		{
			get { return false; }
		}

	}
	
	/// <summary>
	/// Summary description for TzCurrencyTableLicenseAttribute.
	/// </summary>
	public class TzCurrencyTableLicenseAttribute : TzTableLicenseAttribute
	{
		public TzCurrencyTableLicenseAttribute() : base(TzLicenseItemType.Currency)
		{
		}

		/// <summary>
		/// Same restriction test as for user accounts; when it holds, the criteria keep only
		/// currencies that are used and are not the default one.
		/// </summary>
		public override bool IsCheckRequiered(TzLicenseInstance instance, TzCriteria criteria)  
		{ 
			ITzServerLicenseItem item = instance.AllLicenseItems[TzLicenseItemType.Currency] as ITzServerLicenseItem;
			if (item.RestrictionCount >= 0)
			{
				criteria.Add (TzCurrencyFrnFilter.isDefault, TzSQLOperator.EQUAL, false, true);
				criteria.Add (TzCurrencyFrnFilter.isUsed, TzSQLOperator.EQUAL, true, true);
			}
			return (item.RestrictionCount >= 0);
		}

		/// <summary>
		/// Reversed from the base: unlicensed only when both counts are above zero, e.g. (0, 3) and
		/// (2, 0) are licensed, (2, 1) is not.
		/// </summary>
		public override bool IsLicensed(int licenseCount, int realCount)
		{
			if (licenseCount > 0 && realCount > 0)
				return false;

			return true;
		}
	}

	

	/// <summary>
	/// Summary description for TzPersonRoleTableLicenseAttribute.
	/// </summary>
    public abstract class TzPersonRoleTableLicenseAttribute : TzTableLicenseAttribute
    {
        /// <summary>
        /// Passes false for useInLicenseCheck and keeps the NONE type; the real type comes from
        /// GetLicenseType.
        /// </summary>
        public TzPersonRoleTableLicenseAttribute() : base(false)
        {
        }

        public abstract Enum PersonRoleField { get; }

        /// <summary>
        /// The role starts as PartyPerson and is taken from the last criterion on PersonRoleField;
        /// if it is still PartyPerson, a non-null value of that field in dbm.DataRow is used. The
        /// resolved role is then mapped by OnGetLicenseType.
        /// </summary>
        public override Enum GetLicenseType(IDBManager dbm)
        {
            TzPersonRole personRoleValue = TzPersonRole.PartyPerson;

			foreach (TzCriteriaItem criteria in dbm.Criteria)
			{
				if (criteria.enumValue != null && criteria.enumValue.Equals(PersonRoleField))
				{
					personRoleValue = ((TzPersonRole) criteria.objValue);
				}
			}
            // A criterion that explicitly asks for PartyPerson cannot be told apart from no
            // criterion, so the data row value can still replace it.
            if (personRoleValue == TzPersonRole.PartyPerson && dbm.DataRow != null && dbm.DataRow.Contains(PersonRoleField) && dbm.DataRow[PersonRoleField].Value != null)
            {
                personRoleValue = (TzPersonRole) dbm.DataRow[PersonRoleField].IntValue;
            }

            return OnGetLicenseType(dbm, personRoleValue);
        }

        public abstract Enum OnGetLicenseType(IDBManager dbm, TzPersonRole personRoleValue);
    }

	/// <summary>
    /// Summary description for TzInvoiceTableLicenseAttribute.
    /// </summary>
    public class TzInvoiceTableLicenseAttribute : TzPersonRoleTableLicenseAttribute
    {
        public TzInvoiceTableLicenseAttribute() : base()
        {
        }

        public override Enum PersonRoleField   { get { return TzInvoiceFilter.personRoleFID; } }

        /// <summary>
        /// Debtors map to sales invoices, creditors to purchase invoices, and any other role to
        /// NONE.
        /// </summary>
        public override Enum OnGetLicenseType(IDBManager dbm, TzPersonRole personRoleValue)
        {
			switch (personRoleValue)
			{
			    case TzPersonRole.DebtorPerson:
                    return TzLicenseItemType.SalesInvoice;
			    case TzPersonRole.CreditorPerson:
                    return TzLicenseItemType.PurchaseInvoice;
			    default:
                    return TzLicenseItemType.NONE;
			}
        }

		/// <summary>
		/// Returns true when at least one invoice license is missing, after adding role criteria
		/// for the missing ones; with both licensed nothing is added and the result is false.
		/// </summary>
		public override bool IsCheckRequiered(TzLicenseInstance instance, TzCriteria criteria)  
		{
			// With both missing, the two role tests are added as one group joined by OR.
			if (!instance.IsLicensed(TzLicenseItemType.PurchaseInvoice) && !instance.IsLicensed(TzLicenseItemType.SalesInvoice)) 
			{
				criteria.BeginGroup();
				criteria.Add (TzInvoiceFilter.personRoleFID, TzSQLOperator.EQUAL, (int) TzPersonRole.CreditorPerson, true);
				criteria.GroupOperator(TzSQLGroupOperator.OR);
				criteria.Add (TzInvoiceFilter.personRoleFID, TzSQLOperator.EQUAL, (int) TzPersonRole.DebtorPerson, true);
				criteria.EndGroup();
			}
			else
			{
				// With one missing, only its role test is added, e.g. sales unlicensed adds
				// personRoleFID equal to DebtorPerson.
				if (!instance.IsLicensed(TzLicenseItemType.PurchaseInvoice)) 
				{
					criteria.Add (TzInvoiceFilter.personRoleFID, TzSQLOperator.EQUAL, (int) TzPersonRole.CreditorPerson, true);
				}
	
				if (!instance.IsLicensed(TzLicenseItemType.SalesInvoice)) 
				{
					criteria.Add (TzInvoiceFilter.personRoleFID, TzSQLOperator.EQUAL, (int) TzPersonRole.DebtorPerson, true);
				}
			}
			
			return (!instance.IsLicensed(TzLicenseItemType.PurchaseInvoice) || !instance.IsLicensed(TzLicenseItemType.SalesInvoice));
		}
	}

	/// <summary>
	/// Summary description for TzPaymentTableLicenseAttribute.
	/// </summary>
	public class TzPaymentTableLicenseAttribute : TzPersonRoleTableLicenseAttribute
	{
		public TzPaymentTableLicenseAttribute() : base()
		{
		}

		public override Enum PersonRoleField   { get { return TzPaymentFilter.personRoleFID; } }

		/// <summary>
		/// The transaction type starts as All and is taken from the last criterion on
		/// paymentTransactionTypeFID; type and role together then select the license item.
		/// </summary>
		public override Enum OnGetLicenseType(IDBManager dbm, TzPersonRole personRoleValue)
		{
			TzPaymentTransactionType paymentTransactionTypeValue = TzPaymentTransactionType.All;

			foreach (TzCriteriaItem criteria in dbm.Criteria)
			{
				if (criteria.enumValue.Equals(TzPaymentFilter.paymentTransactionTypeFID))
				{
					paymentTransactionTypeValue = ((TzPaymentTransactionType) criteria.objValue);
				}
			}

			switch (paymentTransactionTypeValue)
			{
				case TzPaymentTransactionType.Manual:
				{
					switch (personRoleValue)
					{
						case TzPersonRole.DebtorPerson:
							return TzLicenseItemType.SalesManualPayment;
						case TzPersonRole.CreditorPerson:
							return TzLicenseItemType.PurchaseManualPayment;
					}

					break;
				}
				// For ESR a creditor maps to PurchaseManualPayment, not to ESR.
				case TzPaymentTransactionType.ESR:
				{
					switch (personRoleValue)
					{
						case TzPersonRole.DebtorPerson:
							return TzLicenseItemType.ESR;
						case TzPersonRole.CreditorPerson:
							return TzLicenseItemType.PurchaseManualPayment;
					}

					break;
				}
				case TzPaymentTransactionType.PaymentRun:
				{
					switch (personRoleValue)
					{
						case TzPersonRole.DebtorPerson:
							return TzLicenseItemType.SalesPaymentRun;
						case TzPersonRole.CreditorPerson:
							return TzLicenseItemType.PurchasePaymentRun;
					}

					break;
				}

			}
			
			// Reached for All, for any other transaction type, and for roles other than debtor or
			// creditor.
			return TzLicenseItemType.NONE;
		}

		/// <summary>
		/// Returns false and leaves the criteria alone when all five payment licenses are present.
		/// </summary>
		public override bool IsCheckRequiered(TzLicenseInstance instance, TzCriteria criteria)  
		{
			bool ret =  !instance.IsLicensed(TzLicenseItemType.SalesManualPayment) || !instance.IsLicensed(TzLicenseItemType.PurchaseManualPayment) || !instance.IsLicensed(TzLicenseItemType.ESR) || !instance.IsLicensed(TzLicenseItemType.SalesPaymentRun) || !instance.IsLicensed(TzLicenseItemType.PurchasePaymentRun);
			if (!ret) return ret;

			// Sets AND before opening the outer group, then OR before each inner group; each inner
			// group pairs a role test and a transaction-type test with AND between them.
			criteria.GroupOperator(TzSQLGroupOperator.AND);
			criteria.BeginGroup();

			// One inner group per missing license, e.g. with only ESR missing the single pair
			// DebtorPerson and ESR is added.
			if (!instance.IsLicensed(TzLicenseItemType.SalesManualPayment)) 
			{ 
				criteria.GroupOperator(TzSQLGroupOperator.OR);
				criteria.BeginGroup();
				criteria.Add(TzPaymentFilter.personRoleFID, TzSQLOperator.EQUAL,  (int) TzPersonRole.DebtorPerson, true);
				criteria.GroupOperator(TzSQLGroupOperator.AND);
				criteria.Add(TzPaymentFilter.paymentTransactionTypeFID, TzSQLOperator.EQUAL,  (int) TzPaymentTransactionType.Manual, true);
				criteria.EndGroup();
			}

			if (!instance.IsLicensed(TzLicenseItemType.PurchaseManualPayment)) 
			{
				criteria.GroupOperator(TzSQLGroupOperator.OR);
				criteria.BeginGroup();
				criteria.Add(TzPaymentFilter.personRoleFID, TzSQLOperator.EQUAL,  (int) TzPersonRole.CreditorPerson, true);
				criteria.GroupOperator(TzSQLGroupOperator.AND);
				criteria.Add(TzPaymentFilter.paymentTransactionTypeFID, TzSQLOperator.EQUAL,  (int) TzPaymentTransactionType.Manual, true);
				criteria.EndGroup();
			}

			if (!instance.IsLicensed(TzLicenseItemType.ESR)) 
			{
				criteria.GroupOperator(TzSQLGroupOperator.OR);
				criteria.BeginGroup();
				criteria.Add(TzPaymentFilter.personRoleFID, TzSQLOperator.EQUAL,  (int) TzPersonRole.DebtorPerson, true);
				criteria.GroupOperator(TzSQLGroupOperator.AND);
				criteria.Add(TzPaymentFilter.paymentTransactionTypeFID, TzSQLOperator.EQUAL,  (int) TzPaymentTransactionType.ESR, true);
				criteria.EndGroup();
			}

			if (!instance.IsLicensed(TzLicenseItemType.SalesPaymentRun)) 
			{ 
				criteria.GroupOperator(TzSQLGroupOperator.OR);
				criteria.BeginGroup();
				criteria.Add(TzPaymentFilter.personRoleFID, TzSQLOperator.EQUAL,  (int) TzPersonRole.DebtorPerson, true);
				criteria.GroupOperator(TzSQLGroupOperator.AND);
				criteria.Add(TzPaymentFilter.paymentTransactionTypeFID, TzSQLOperator.EQUAL,  (int) TzPaymentTransactionType.PaymentRun, true);
				criteria.EndGroup();
			}

			if (!instance.IsLicensed(TzLicenseItemType.PurchasePaymentRun)) 
			{ 
				criteria.GroupOperator(TzSQLGroupOperator.OR);
				criteria.BeginGroup();
				criteria.Add(TzPaymentFilter.personRoleFID, TzSQLOperator.EQUAL,  (int) TzPersonRole.CreditorPerson, true);
				criteria.GroupOperator(TzSQLGroupOperator.AND);
				criteria.Add(TzPaymentFilter.paymentTransactionTypeFID, TzSQLOperator.EQUAL,  (int) TzPaymentTransactionType.PaymentRun, true);
				criteria.EndGroup();
			}

			// Closes the outer group opened above, so every BeginGroup in this method has a
			// matching EndGroup.
			criteria.EndGroup();

			return ret;
		}

	}	
}

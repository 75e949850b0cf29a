/*
 * Attributes used for field validation: several markers with no data, a criterion that adds an
 * equality test to an IDBManager, a flag to turn validation off, a redirect to another field or to
 * the default, and a global-ID flag for table info.
 */
using System;

namespace IxtaVik
{
	public class TzAnonymizedFieldAttribute : Attribute
	{
		public TzAnonymizedFieldAttribute()
		{
		}
	}

	public class TzValidationCriteriaAttribute : Attribute
	{
		public readonly Enum criteriaEnum;
		public readonly object value;
		
		public TzValidationCriteriaAttribute(object criteriaEnum, object value)
		{
			this.criteriaEnum = (Enum) criteriaEnum;
			this.value = value;
		}
		public void AddCriteria(IDBManager dbm)
		{
			// Each call adds one criterion testing criteriaEnum for equality with value.
			dbm.Criteria.Add(criteriaEnum, TzSQLOperator.EQUAL, value, true);
		}
	}

	public class TzValidationFieldAttribute : Attribute
	{
		public TzValidationFieldAttribute()
		{
		}
	}

	public class TzIncludeFieldAttribute : Attribute
	{
		public TzIncludeFieldAttribute()
		{
		}
	}

	public class TzValidationSettingsAttribute : Attribute
	{
		public readonly bool UseInValidation = true;
		
		public TzValidationSettingsAttribute(bool useInValidation)
		{
			// The true initializer is always overwritten by the argument.
			UseInValidation = useInValidation;
        }
    }

	public class TzValidationRedirectFieldAttribute : Attribute
	{
		public readonly Enum ValidateField;
		public readonly bool UseDefault;
		public readonly bool Validatable = true;

		public TzValidationRedirectFieldAttribute(object valiadteField)
		{
			// Uses as instead of a cast, so a non-enum argument leaves ValidateField null instead
			// of throwing.
			ValidateField = valiadteField as Enum;
			UseDefault = false;
		}

		public TzValidationRedirectFieldAttribute(bool useDefault)
		{
			ValidateField = null;
			UseDefault = useDefault;
		}

		public TzValidationRedirectFieldAttribute(bool useDefault, bool validatable)
		{
			ValidateField = null;
			UseDefault = useDefault;
			// Only this constructor can set Validatable to false; the others keep true.
			Validatable = validatable;
		}
	}

	public class TzValidationTableInfoAttribute : Attribute
	{
		public readonly bool UseGlobalID;

		public TzValidationTableInfoAttribute(bool useGlobalID)
		{
			UseGlobalID = useGlobalID;
		}
	}
}

/*
 * Three criteria-field attributes turn filter values stored in a DataRow into conditions added to
 * a TzCriteria on the parent item's TableEnum column. The link attribute compares the column with
 * -1 according to a stored boolean. The text attribute rewrites a wildcard pattern into a LIKE
 * pattern. The date joker attribute resolves joker texts through TzDateTimeJockerManager into date
 * bounds, using the parent DataView's BeginDate and EndDate as the fiscal year. Each
 * SetCriteriaField adds nothing while the field is disabled.
 */
using System;

namespace IxtaVik
{
    /// <summary>
    /// Filters on whether the link column holds -1; the stored boolean, not first or last values,
    /// drives the condition.
    /// </summary>
    public class TzLinkCriteriaAttribute : TzCriteriaFieldAttribute
    {
        public TzLinkCriteriaAttribute(TzFilterDependentType dependType) : base(dependType) { }
        
        /// <summary>
        /// Range bounds do not apply to a link filter: reading yields null whatever was stored, and
        /// writing stores null in the base FirstValue.
        /// </summary>
        public override object FirstValue
        {
            get
            {
                return null;
            }
            set
            {
                base.FirstValue = null;
            }
        }
        /// <summary>
        /// Reads as null whatever was stored, like FirstValue.
        /// </summary>
        public override object LastValue
        {
            get
            {
                return null;
            }
            set
            {
                base.FirstValue = null;
            }
        }
        /// <summary>
        /// Kept as text in the singleValue column of DataRow and converted to and from bool through
        /// StringToValue and ValueToString, so the getter yields a boxed bool that SetCriteriaField
        /// casts.
        /// </summary>
        public override object SingleValue
        {
            get
            {
                    return this.StringToValue(DataRow[(Enum)TzCriteriaFieldFilter.singleValue].StringTrimValue, typeof(bool));
            }
            set
            {                	
                DataRow[(Enum)TzCriteriaFieldFilter.singleValue].Value = this.ValueToString(value, typeof(bool));
            }
        }

        public override bool SetCriteriaField(TzCriteria criteria)
        {
                if (Enabled)
                {
                    // A true value gives column <> -1 and false gives column = -1; the cast on the
                    // next line requires SingleValue to hold a bool, since unboxing null to bool
                    // throws.
                    TzSQLOperator asc = TzSQLOperator.NOT_EQUAL;
                    if (!(bool)SingleValue)
                        asc = TzSQLOperator.EQUAL;

                    criteria.Add(ParentItem.TableEnum, asc, -1, true);
                }

                return Enabled;
        }
    }
    /// <summary>
    /// Text filter that matches one user pattern with LIKE, using the CS operator when the
    /// constructor's isCS flag is set; empty values and non-single value types fall back to the
    /// base behaviour.
    /// </summary>
    public class TzTextCriteriaAttribute : TzCriteriaFieldAttribute
    {
        /// <summary>
        /// Defaults to client dependency and the non-CS LIKE operator.
        /// </summary>
        public TzTextCriteriaAttribute() : this(TzFilterDependentType.Client) { }
        public TzTextCriteriaAttribute(TzFilterDependentType dependType) : base(dependType) { m_isCS = false; }
        public TzTextCriteriaAttribute(TzFilterDependentType dependType, bool isCS) : base(dependType) { m_isCS = isCS; }
		/// <summary>
		/// Selects LIKE_NO_ESCAPE_CS instead of LIKE_NO_ESCAPE in SetCriteriaField.
		/// </summary>
		bool m_isCS = false;
		
        public override bool SetCriteriaField(TzCriteria criteria)
        {
            if (Enabled)
            {
                // Empty filters and range or multiple values are left to the base class; only a
                // non-empty single value is rewritten into a LIKE pattern.
                if (IsEmpty)
                    return base.SetCriteriaField(criteria);

                if (ValueType != TzCriteriaFieldAttribute.CriteriaValueType.single)
                    return base.SetCriteriaField(criteria);

                TzSQLOperator asc = TzSQLOperator.LIKE_NO_ESCAPE;
                if(m_isCS)
                	asc = TzSQLOperator.LIKE_NO_ESCAPE_CS;
                // The pattern passes through ReformatToServerString first, e.g. user text x_y is
                // sent as %x/_y%.
                criteria.Add(ParentItem.TableEnum, asc, this.ReformatToServerString(this.SingleValue.ToString()), true);		
            }

            return Enabled;
        }
        /// <summary>
        /// Reports true unconditionally.
        /// </summary>
        public override bool OnlySingle
        {
            get
            {
                return true;
            }
        }

        private string ReformatToServerString(string inputString)
        {
            string result = string.Empty;
            // Set by a / whose next character is *, ? or /; the following ?, * or / treats itself
            // as literal and clears it.
            bool nextEscape = false;

            if (inputString.IndexOf("*") == -1)
            {
                inputString = String.Format("{1}{0}{1}", inputString, "*");
            }

            // Previous character, used to recognise the second / of a // pair.
            string prevEscape = null;
            for (int i = 0, n = inputString.Length; i < n; i++)
            {
                char curent = inputString[i];
                switch (curent.ToString())
                {
                    case "_":
                        result += "/" + curent.ToString();
                        break;
                        
                    case "%":
                        result += "/" + curent.ToString();
                        break;
                        
                    case "/":
                        // Second / of a pair whose first / set nextEscape: emits //, so // in the
                        // input yields //.
                        if (prevEscape != null && prevEscape == "/" && nextEscape)
                        {
                            result += "/";
                            result += "/";
                            nextEscape = false;
                        }
                        else
                        {
                            // A first / emits nothing when followed by ?, * or /, and only sets
                            // nextEscape; before any other character it emits //, so a/b also
                            // yields a//b. A / at the very end emits nothing.
                            int j = i + 1;
                            if (j < n)
                            {
                                char next = inputString[j];
                                switch (next.ToString())
                                {
                                    case "?":
                                    case "*":
                                    case "/":
                                        nextEscape = true;
                                        break;

                                    default:
                                        result += "/";
                                        result += "/";
                                        break;
                                }
                            }
                        }
                        break;

                    case "?":
                         	// An unescaped ? becomes the single-character wildcard _, an escaped
                         	// one stays a literal ?.
                         	if(!nextEscape)
                            	result += "_";
                           	else
                            	result += curent.ToString();
                            	
                            nextEscape = false;
                        break;

                    case "*":
                         	// An unescaped * becomes the any-length wildcard %, an escaped one
                         	// stays a literal *.
                         	if(!nextEscape)
                            	result += "%";
                          	else
                            	result += curent.ToString();
                            	
                            nextEscape = false;
                        break;

                    default:
                        result += curent.ToString();
                        break;
                }
                
                prevEscape = curent.ToString();
            }
            return result;
        }
    }
    /// <summary>
    /// Date filter whose values are joker texts resolved against the parent DataView's BeginDate
    /// and EndDate and against today.
    /// </summary>
    public class TzDateTimeJockerCriteriaAttribute : TzCriteriaFieldAttribute
    {
        #region Constructors

        public TzDateTimeJockerCriteriaAttribute() : base(TzFilterDependentType.Client) { }

        #endregion

        #region Protected Methods

        /// <summary>
        /// Keeps the joker text as entered instead of converting it to objectType; null is stored
        /// as an empty string.
        /// </summary>
        protected override string ValueToString(object objectValue, Type objectType)
        {
            if (objectValue == null)
                return string.Empty;

            return objectValue.ToString();
        }
        /// <summary>
        /// Inverse of ValueToString: an empty stored string reads as null, and any other text is
        /// returned as the raw joker string, which the null checks in SetCriteriaField rely on.
        /// </summary>
        protected override object StringToValue(string stringValue, Type objectType)
        {
            if (stringValue == string.Empty)
                return null;

            return stringValue;
        }

        #endregion
        public override bool SetCriteriaField(TzCriteria criteria)
        {
            if (!Enabled)
                return false;

            // BeginDate and EndDate of the parent's DataView serve as the fiscal year for < and >
            // jokers.
            TzDateTimeJockerManager manager = new TzDateTimeJockerManager(ParentItem.DataView.BeginDate, ParentItem.DataView.EndDate);

            switch (ValueType)
            {
                case CriteriaValueType.range:

                    if (FirstValue != null)
                    {
                        DateTime resultFirstDate;
                        manager.GetDate(FirstValue.ToString(), out resultFirstDate);

                        // IsEqual makes the lower bound inclusive (>=) instead of strict (>).
                        if (this.IsEqual)
                        {
                            criteria.Add(ParentItem.TableEnum, TzSQLOperator.MORE_EQUAL, resultFirstDate, true);
                        }
                        else
                        {
                            criteria.Add(ParentItem.TableEnum, TzSQLOperator.MORE, resultFirstDate, true);
                        }
                    }
                    if (LastValue != null)
                    {
                        DateTime resultLastDate;
                        manager.GetDate(LastValue.ToString(), out resultLastDate);

                        // With IsEqual the upper bound is the midnight after the last date, so the
                        // whole last day is included: a last value resolving to 31.03.2024 gives <
                        // 01.04.2024 00:00. Without it the resolved date itself is a strict upper
                        // bound.
                        if (this.IsEqual)
                        {
                            criteria.Add(ParentItem.TableEnum, TzSQLOperator.LESS, resultLastDate.Date.AddDays(1), true);
                        }
                        else
                        {
                            criteria.Add(ParentItem.TableEnum, TzSQLOperator.LESS, resultLastDate, true);
                        }
                    }
                    break;

                case CriteriaValueType.single:

                    DateTime singleDate;
                    manager.GetDate(SingleValue.ToString(), out singleDate);

                    // A single date selects its whole day: at or after the resolved date and
                    // before the following midnight.
                    criteria.Add(ParentItem.TableEnum, TzSQLOperator.MORE_EQUAL, singleDate, true);
                    criteria.Add(ParentItem.TableEnum, TzSQLOperator.LESS, singleDate.Date.AddDays(1), true);
                    break;

                case CriteriaValueType.multiple:

                    // All values sit inside one outer parenthesis, and each date forms its own
                    // parenthesised whole-day range.
                    criteria += "(";
                    // Count taken right after the opening parenthesis, so only groups after the
                    // first are preceded by OR; two dates give ( (a) OR (b) ).
                    int firstIndex = criteria.Count;
                    foreach (object enumerator in MultipleValues)
                    {
                        DateTime tempDate;
                        manager.GetDate(enumerator.ToString(), out tempDate);

                        if (criteria.Count > firstIndex)
                            criteria += TzSQLGroupOperator.OR;
                        criteria += "(";
                        criteria.Add(ParentItem.TableEnum, TzSQLOperator.MORE_EQUAL, tempDate, true);
                        criteria.Add(ParentItem.TableEnum, TzSQLOperator.LESS, tempDate.Date.AddDays(1), true);
                        criteria += ")";
                    }
                    criteria += ")";
                    break;
            }

            return true;
        }
    }
}

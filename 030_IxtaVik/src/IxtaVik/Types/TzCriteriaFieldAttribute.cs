/*
 * Stores one field's filter criterion as strings in a TzCriteriaFieldDataRow and converts them to
 * and from the field's type on every access. A criterion is a single value, a lower/upper range, a
 * list of values or an is-empty test. ParentItem has to be set first, because Type, the value
 * accessors and SetCriteriaField all read the parent item. The value setters keep the three value
 * kinds apart by clearing the others, and ValueType reports which one is present. SetCriteriaField
 * turns the stored state into items appended to a TzCriteria.
 */
namespace IxtaVik {
  using System;
  using System.Linq;
  using System.Globalization;
  using System.Text;

  public class TzCriteriaFieldAttribute : Attribute {
    public TzCriteriaFieldAttribute() : this(TzFilterDependentType.Client) {
    }
    public TzCriteriaFieldAttribute(TzFilterDependentType dependType) {
      m_dependentType = dependType;
      m_dataRow = new TzCriteriaFieldDataRow();
    }
    /// <summary>
    /// defSingleValue must not be null, since its ToString is stored in the row; Reset restores
    /// this value.
    /// </summary>
    public TzCriteriaFieldAttribute(TzFilterDependentType dependType, object defSingleValue) {
      m_dependentType = dependType;
      m_dataRow = new TzCriteriaFieldDataRow();
      m_dataRow[TzCriteriaFieldFilter.singleValue].Value = defSingleValue.ToString();
      m_defSingleValue = defSingleValue;
    }

    public TzDataViewItem ParentItem {
      get {
        return m_parentItem;
      }
      set {
        m_parentItem = value;
        if(m_parentItem == null) {
          return;
        }
        m_dataRow[TzCriteriaFieldFilter.itemFID].Value = m_parentItem.ItemFID;
      }
    }
    public Type Type {
      get {
        return m_parentItem.Field.Type;
      }
    }
    public virtual object FirstValue {
      get {
        return StringToValue(m_dataRow[TzCriteriaFieldFilter.firstValue].StringTrimValue, this.Type);
      }
      // Setting either range bound clears the single and multiple values but not the other bound,
      // so a range can hold both ends.
      set {
        m_dataRow[TzCriteriaFieldFilter.firstValue].Value = ValueToString(value, this.Type);
        m_dataRow[TzCriteriaFieldFilter.singleValue].Value = string.Empty;
        m_dataRow[TzCriteriaFieldFrnFilter.multipleValues].Value = string.Empty;
      }
    }
    public virtual object LastValue {
      get {
        return StringToValue(m_dataRow[TzCriteriaFieldFilter.lastValue].StringTrimValue, this.Type);
      }
      set {
        m_dataRow[TzCriteriaFieldFilter.lastValue].Value = ValueToString(value, this.Type);
        m_dataRow[TzCriteriaFieldFilter.singleValue].Value = string.Empty;
        m_dataRow[TzCriteriaFieldFrnFilter.multipleValues].Value = string.Empty;
      }
    }
    public virtual object SingleValue {
      get {        
        return StringToValue(m_dataRow[TzCriteriaFieldFilter.singleValue].StringTrimValue,this.Type);
      }
      set {
        m_dataRow[TzCriteriaFieldFilter.singleValue].Value = ValueToString(value,this.Type);
        m_dataRow[TzCriteriaFieldFilter.lastValue].Value = string.Empty;
        m_dataRow[TzCriteriaFieldFilter.firstValue].Value = string.Empty;
        m_dataRow[TzCriteriaFieldFrnFilter.multipleValues].Value = string.Empty;
      }
    }
    public virtual object[] MultipleValues {
      get {
        // An empty stored string yields null, which ValueType and Enabled treat as no multiple
        // criterion. Otherwise the string is split on the separator marker and the empty marker
        // becomes "". Converting "" gives null, which is replaced by string.Empty, so the array
        // has no null elements.
        const string separator = "/@*%,%*@/";
        const string empty = "/@*%EMPTY%*@/";
        string val = m_dataRow[TzCriteriaFieldFrnFilter.multipleValues].StringTrimValue;
        if (string.IsNullOrEmpty(val)) {
          return null;
        }

        return val.Split(new string[] { separator }, StringSplitOptions.RemoveEmptyEntries)
                  .Select(s => s == empty ? "" : s)
                  .Select(x => StringToValue(x, this.Type) ?? string.Empty)
                  .ToArray();
      }
      set {
        const string separator = "/@*%,%*@/";
        const string empty = "/@*%EMPTY%*@/";
        string arrayString = string.Empty;
        if(value != null) {
          // Each value is converted, and an empty result (from null or an empty string) is written
          // as the empty marker so RemoveEmptyEntries does not drop it on read. A null or empty
          // array stores an empty string; e.g. {5, null, 7} is stored as 5, marker and 7 joined by
          // separators.
          string[] array = value
                              .Select(x => ValueToString(x, this.Type))
                              .Select(s => s == "" ? empty : s)
                              .ToArray();
          if(array.Length != 0) {
            arrayString = string.Join(separator, array);
          }
        }

        m_dataRow[TzCriteriaFieldFrnFilter.multipleValues].Value = arrayString;
        m_dataRow[TzCriteriaFieldFilter.singleValue].Value = string.Empty;
        m_dataRow[TzCriteriaFieldFilter.lastValue].Value = string.Empty;
        m_dataRow[TzCriteriaFieldFilter.firstValue].Value = string.Empty;
      }
    }
    public bool IsEqual {
      get {
        return m_dataRow[TzCriteriaFieldFilter.isEqual].BooleanValue;
      }
      set {
        m_dataRow[TzCriteriaFieldFilter.isEqual].Value = value;
      }
    }
    public bool IsInverted {
      get {
        return m_dataRow[TzCriteriaFieldFilter.isInverted].BooleanValue;
      }
      set {
        m_dataRow[TzCriteriaFieldFilter.isInverted].Value = value;
      }
    }
    public bool IsEmpty {
      get {
        return m_dataRow[TzCriteriaFieldFilter.isEmpty].BooleanValue;
      }
      set {
        m_dataRow[TzCriteriaFieldFilter.isEmpty].Value = value;
      }
    }

    protected enum CriteriaValueType { none, single, range, multiple }

    /// <summary>
    /// Checks in a fixed order (single first, then either range bound, then multiple), so the first
    /// kind found wins.
    /// </summary>
    protected CriteriaValueType ValueType {
      get {
        if(this.SingleValue != null) {
          return CriteriaValueType.single;
        }
        if((this.FirstValue != null) || (this.LastValue != null)) {
          return CriteriaValueType.range;
        }
        if(this.MultipleValues != null) {
          return CriteriaValueType.multiple;
        }
        return CriteriaValueType.none;
      }
    }

    public TzDataRow DataRow {
      get {
        return m_dataRow;
      }
      // Only the first, last and single values are copied; the multiple values, flags and group id
      // keep their current contents.
      set {
        m_dataRow[TzCriteriaFieldFilter.firstValue].Value = value[TzCriteriaFieldFilter.firstValue].Value;
        m_dataRow[TzCriteriaFieldFilter.lastValue].Value = value[TzCriteriaFieldFilter.lastValue].Value;
        m_dataRow[TzCriteriaFieldFilter.singleValue].Value = value[TzCriteriaFieldFilter.singleValue].Value;
      }
    }
    public bool Enabled {
      get {
        return ((this.FirstValue != null) || (this.LastValue != null) || (this.MultipleValues != null) || (this.SingleValue != null) || (this.SingleValue != m_defSingleValue)) || IsEmpty;
      }
    }
    public virtual bool OnlySingle {
      get {
        return false;
      }
    }
    public int GroupID {
      get {
        return m_dataRow[TzCriteriaFieldFrnFilter.groupID].IntValue;
      }
      set {
        m_dataRow[TzCriteriaFieldFrnFilter.groupID].Value = value;
      }
    }
    public TzFilterDependentType DependentType {
      get {
        return m_dependentType;
      }
    }

    /// <summary>
    /// SingleValue is assigned last because its setter clears both bounds and the multiple values;
    /// with a null default, every value ends up empty.
    /// </summary>
    public void Reset() {
      IsEmpty = false;
      FirstValue = null;
      LastValue = null;
      SingleValue = m_defSingleValue;
    }

    protected virtual string ValueToString(object objectValue, Type objectType) {
      if(objectValue == null) {
        return string.Empty;
      }
      return objectValue.ToString();
    }

    /// <summary>
    /// An empty string means no value and returns null. Guid and decimal get their own parsing, and
    /// other types go through Convert.ChangeType, which uses the current culture.
    /// </summary>
    protected virtual object StringToValue(string stringValue, Type objectType) {
      if(stringValue == string.Empty) {
        return null;
      }

      if(objectType.Equals(typeof(Guid))) {
        return new Guid(stringValue);
      }

      if(objectType.Equals(typeof(decimal))) {
        return ToDecimal(stringValue);
      }
      return Convert.ChangeType(stringValue, objectType);
    }

    private decimal ToDecimal(string value){
      // in order to avoid mistakes with different punctuation marks,
      // parsing should ignore all whitespaces and apostrophes, and also substitute '.' and ',' if needed
      value = string.Concat(value.Where(c => !Char.IsWhiteSpace(c) && c!='\''));
      // Minus signs are excluded so that a negative number is not mistaken for one with a
      // separator.
      var differentPunctuationMarks = value.Where(x => x!='-').Where(Char.IsPunctuation)
                                           .Distinct();
      int numberOfDifferentPunctuationMarks = differentPunctuationMarks.Count();

      var numberFormatInfo = CultureInfo.InvariantCulture.NumberFormat;
      switch(numberOfDifferentPunctuationMarks) {
        case 0:
          // do nothing
          break;
        // One kind of mark seen once is the decimal point, and seen more than once it groups
        // thousands: "12,5" becomes 12.5, "1,234,567" becomes 1234567 and "1.234" becomes 1.234.
        case 1:
          // need to distinguish thousands delimiter and separator part
          var punctuation = differentPunctuationMarks.ElementAt(0);
          int amountOfThatPunctuation = value.Where(x => x==punctuation).Count();
          if(amountOfThatPunctuation==1) {
            value = value.Replace(punctuation.ToString(), numberFormatInfo.NumberDecimalSeparator);
          } else {
            value = value.Replace(punctuation.ToString(), numberFormatInfo.NumberGroupSeparator);
          }
          break;
        // With two kinds, as in "1.234,56", '.' comes first, so the marks are swapped to
        // "1,234.56" and parsed as 1234.56; "1,234.56" is parsed unchanged.
        case 2:
          // if there are both delimiter and separator and '.' comes first,
          // '.' is the delimiter (as in German notation), so '.' and ','
          // are swapped before parsing with the invariant culture
          var firstPunctuation = differentPunctuationMarks.ElementAt(0);
          if(firstPunctuation=='.') {
            value = SwapChar(value, from: '.', to: ',');
          }
          break;
        // Three or more kinds, e.g. "1.234,5;6", cannot be read as a number.
        default:
          // something is going wrong:
          throw new InvalidCastException();
      }

      return decimal.Parse(value, numberFormatInfo);
    }

    /// <summary>
    /// Exchanges every occurrence of the two characters in one pass, so '.' and ',' trade places
    /// without needing a temporary character.
    /// </summary>
    private string SwapChar(string value, char from, char to) {
      if(value == null) {
        throw new ArgumentNullException("value");
      }
      StringBuilder builder = new StringBuilder();
      foreach(char c in value) {
        char resultChar = c;
        if(c == from) {
          resultChar = to;
        } else if(c == to) {
          resultChar = from;
        }
        builder.Append(resultChar);
      }
      return builder.ToString();
    }

    /// <summary>
    /// Returns false and adds nothing when no criterion is enabled; otherwise it appends items and
    /// returns true.
    /// </summary>
    public virtual bool SetCriteriaField(TzCriteria criteria) {
      if(!this.Enabled) {
        return false;
      }

      // The is-empty test takes precedence over any stored value and adds a parenthesised OR group
      // matching either an empty string or a database null.
      if(IsEmpty) {
        criteria += "(";
        criteria += new TzCriteriaItem(
                          m_parentItem.TableEnum,
                          TzSQLOperator.EQUAL,
                          "");
        criteria += TzSQLGroupOperator.OR;
        criteria += new TzCriteriaItem(
                    m_parentItem.TableEnum,
                    TzSQLOperator.EQUAL,
                    System.DBNull.Value);
        criteria += ")";
      } else {
        switch(ValueType) {
          // IsEqual chooses inclusive or strict bounds, and each bound is added only if set. For
          // example, first 10 and last 20 with IsEqual give >= 10 and <= 20, while a last of 20
          // alone without IsEqual gives < 20.
          case CriteriaValueType.range:
            if(FirstValue != null) {
              if(IsEqual) {
                criteria.Add(
                    m_parentItem.TableEnum,
                    TzSQLOperator.MORE_EQUAL,
                    FirstValue,
                    true);
              } else {
                criteria.Add(
                    m_parentItem.TableEnum,
                    TzSQLOperator.MORE,
                    FirstValue,
                    true);
              }
            }
            if(LastValue != null) {
              if(IsEqual) {
                criteria.Add(
                    m_parentItem.TableEnum,
                    TzSQLOperator.LESS_EQUAL,
                    LastValue,
                    true);
              } else {
                criteria.Add(
                    m_parentItem.TableEnum,
                    TzSQLOperator.LESS,
                    LastValue,
                    true);
              }
            }
            break;
          case TzCriteriaFieldAttribute.CriteriaValueType.single:
            criteria.Add(
              m_parentItem.TableEnum,
              TzSQLOperator.EQUAL,
              SingleValue,
              true);
            break;
          case TzCriteriaFieldAttribute.CriteriaValueType.multiple:
            criteria.Add(
              m_parentItem.TableEnum,
              TzSQLOperator.IN,
              MultipleValues,
              true);
            break;
        }
      }
      return true;
    }

    private TzDataViewItem m_parentItem;
    private TzFilterDependentType m_dependentType;
    private object m_defSingleValue;
    private TzCriteriaFieldDataRow m_dataRow;
    /// <summary>
    /// True whenever no single value is set, including when no criterion is set at all.
    /// </summary>
    public bool IsRange {
      get {
        return SingleValue == null;
      }
    }
  }
}

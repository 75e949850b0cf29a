/*
 * Holds a set of enum values together with the enum types they may come from, and converts it to
 * and from a text form made of "FILTER:" followed by Type[name,name];Type[...]. Values are added
 * or removed through the | and ^ operators, which change the left operand in place. CreateFilter
 * parses the form that ToString writes, and both rely on TzAttributProvider to list a type's
 * values and give each its name. While typeChecked is set, by Lock or at the end of CreateFilter,
 * only already registered types are accepted, and ReadOnly blocks every change that passes through
 * CheckType.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using System.Collections;
using System.Xml.Schema;
using System.Xml;

namespace IxtaVik
{
    [TzCustomConfigClass]
    public class TzFilter : System.Collections.IEnumerable
    {
        /// <summary>
        /// Selected values, kept free of duplicates by AddValue; they are stored in insertion
        /// order, but ToString writes them in the order GetEnums returns.
        /// </summary>
        List<Enum> m_Enums;
        /// <summary>
        /// Types the filter knows; a type can be present with none of its values selected, which
        /// ToString writes as Type[].
        /// </summary>
        List<Type> m_EnumTypes;
        /// <summary>
        /// When true, CheckType rejects any type not already in m_EnumTypes; Equals also compares
        /// this flag.
        /// </summary>
        private bool typeChecked = false;
        private bool readOnly = false;

        /// <summary>
        /// A new instance on each call, so a caller can change the result without affecting any
        /// other filter.
        /// </summary>
        public static TzFilter EmptyFilter
        {
            get { return new TzFilter(); }
        }
        /// <summary>
        /// Copy that keeps the types and the type lock but has no values selected.
        /// </summary>
        public TzFilter Empty
        {
            get
            {
                TzFilter fltr = new TzFilter(this);
                fltr.Reset();
                return fltr;
            }
        }
        /// <summary>
        /// Copy with every value of every known type added; each value's type is already
        /// registered, so this passes CheckType even when the copy is type-locked.
        /// </summary>
        public TzFilter All
        {
            get
            {
                TzFilter fltr = new TzFilter(this);
                for (int i = 0; i < this.EnumTypes.Count; i++)
                {
                    Type enumType = EnumTypes[i];
                    List<Enum> enums = TzAttributProvider.GetEnums(enumType);
                    for (int j = 0; j < enums.Count; j++)
                    {
                        Enum item = enums[j];
                        fltr.AddValue(item);
                    }
                }
                return fltr;
            }
        }
        public List<Type> EnumTypes
        {
            get { return m_EnumTypes; }
        }
        public List<Enum> Enums
        {
            get { return m_Enums; }
        }
        public int Count
        {
            get { return m_Enums.Count; }
        }
        /// <summary>
        /// Text form used for configuration; assigning it rebuilds the filter through CreateFilter,
        /// replacing all types and values.
        /// </summary>
        [TzConfigItem]
        public string String
        {
            get
            {
                return this.ToString();
            }
            set
            {
                CreateFilter(value);
            }
        }
        public bool ReadOnly
        {
            get
            {
                return readOnly;
            }
            set
            {
                readOnly = value;
            }
        }
        public Enum this[int index]
        {
            get
            {
                return m_Enums[index];
            }
        }

        public TzFilter()
        {
            Init();
        }
        public TzFilter(Type valueType)
        {
            Init();
            AddType(valueType, true);
        }
        /// <summary>
        /// Copies both lists and the type lock; readOnly is not copied, so the copy starts
        /// writable.
        /// </summary>
        public TzFilter(TzFilter filter)
        {
            m_EnumTypes = new List<Type>(filter.m_EnumTypes);
            m_Enums = new List<Enum>(filter.m_Enums);
            typeChecked = filter.typeChecked;
        }
        public static string GetString(TzFilter filter)
        {
            return filter.ToString();
        }
        public static TzFilter Create(string strFilter)
        {
            TzFilter fltr = new TzFilter();
            fltr.CreateFilter(strFilter);
            return fltr;
        }
        private void Init()
        {
            m_EnumTypes = new List<Type>();
            m_Enums = new List<Enum>();
        }
        /// <summary>
        /// Clears the values only; the types stay registered, and ReadOnly is not consulted.
        /// </summary>
        public void Reset()
        {
            m_Enums.Clear();
        }
        /// <summary>
        /// Restricts later additions to the types that are already registered.
        /// </summary>
        public void Lock()
        {
            typeChecked = true;
        }
        public void Unlock()
        {
            typeChecked = false;
        }
        public bool Contains(Enum enumValue)
        {
            return m_Enums.Contains(enumValue);
        }
        public void RemoveValueAt(int index)
        {
            m_Enums.RemoveAt(index);
        }

        /// <summary>
        /// Registers a type after CheckType; with empty false it also selects every value of that
        /// type. The type is added even if it is already present.
        /// </summary>
        private void AddType(Type valueType, bool empty)
        {
            CheckType(valueType);
            m_EnumTypes.Add(valueType);
            if (!empty)
            {
                List<Enum> list = TzAttributProvider.GetEnums(valueType);
                for (int i = 0; i < list.Count; i++)
                {
                    Enum item = list[i];
                    AddValue(item);
                }
            }
        }
        /// <summary>
        /// Throws when read-only; otherwise it throws only while the type lock is on and valueType
        /// is not already in EnumTypes.
        /// </summary>
        private void CheckType(Type valueType)
        {
            if (readOnly)
                throw new Exception("Filter is readonly");
            if (!typeChecked)
                return;
            Boolean trouble = true;
            for (int i = 0; i < EnumTypes.Count; i++)
            {
                Type t = EnumTypes[i];
                if (valueType == t)
                {
                    trouble = false;
                    break;
                }
            }
            if (trouble)
                throw new Exception("Enum type");
        }
        private void AddValue(TzFilter filter)
        {
            for (int i = 0; i < filter.Count; i++)
            {
                Enum item = filter[i];
                this.AddValue(item);
            }
        }
        /// <summary>
        /// Adds the value once and registers its type if it is new; CheckType runs first, so under
        /// the type lock a value of an unknown type throws before anything changes.
        /// </summary>
        private void AddValue(Enum enumValue)
        {
            Type type = enumValue.GetType();
            this.CheckType(type);
            if (!this.Contains(enumValue))
            {
                this.m_Enums.Add(enumValue);
            }
            if (!this.m_EnumTypes.Contains(type))
            {
                this.m_EnumTypes.Add(type);
            }
        }
        private void RemoveValue(TzFilter filter)
        {
            for (int i = 0; i < filter.Count; i++)
            {
                Enum item = filter[i];
                RemoveValue(item);
            }
        }
        /// <summary>
        /// Removing a value that is absent changes nothing, but CheckType still runs and can throw.
        /// </summary>
        private void RemoveValue(Enum enumValue)
        {
            CheckType(enumValue.GetType());
            if (this.Contains(enumValue))
            {
                this.m_Enums.Remove(enumValue);
            }
        }
        /// <summary>
        /// Parses the ToString format. Example: "FILTER:T[a,b];U[]" loses its first seven
        /// characters and splits into "T[a,b]" and "U[]"; for the first part iStart is 1 and iEnd
        /// is 5, giving type text "T" and values "a,b". Each name is matched against GetName of the
        /// type's values, and names without a match are skipped.
        /// </summary>
        public void CreateFilter(string strFilter)
        {
            m_EnumTypes.Clear();
            m_Enums.Clear();
            // The lock is dropped while parsing so that AddType accepts each new type, and it is
            // set again once parsing ends.
            typeChecked = false;
            // The first seven characters are taken as the prefix and are not checked; a shorter
            // string throws here, and a string of exactly seven characters leaves an empty filter.
            string filterType = strFilter.Substring(0, 7);
            if (strFilter.Length == 7)
                return;
            strFilter = strFilter.Substring(7, strFilter.Length - 7);
            string[] types = strFilter.Split(';');
            for (int i = 0; i < types.Length; i++)
            {
                string strEnumType = types[i];
                int iStart = strEnumType.IndexOf("[");
                int iEnd = strEnumType.IndexOf("]");
                // The text before '[' must be a type name that Type.GetType can resolve.
                Type type = Type.GetType(strEnumType.Substring(0, iStart));
                AddType(type, true);
                string strEnumValue = strEnumType.Substring(iStart + 1, iEnd - iStart - 1);

                if (strEnumValue != string.Empty)
                {
                    string[] values = strEnumValue.Split(',');
                    foreach (string value in values)
                    {
                        List<Enum> list = TzAttributProvider.GetEnums(type);
                        for(int j=0;j<list.Count;j++)
                        {
                            Enum item = list[j];
                            if (TzAttributProvider.GetName(item) == value)
                            {
                                AddValue(item);
                                break;
                            }
                        }
                    }
                }
            }
            typeChecked = true;
        }
        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }
            else if (this.GetType() != obj.GetType())
            {
                return false;
            }
            else
            {
                TzFilter two = (TzFilter)obj;
                // Comparing the counts and then containment treats the lists as sets, so order
                // does not matter.
                if (this.m_Enums.Count != two.m_Enums.Count || !this.m_Enums.All(two.m_Enums.Contains))
                {
                    return false;
                }
                if (this.m_EnumTypes.Count != two.m_EnumTypes.Count || !this.m_EnumTypes.All(two.m_EnumTypes.Contains))
                {
                    return false;
                }
                if (!this.typeChecked.Equals(two.typeChecked))
                {
                    return false;
                }
                return true;
            }
        }
        public override int GetHashCode()
        {
            // XOR of every member hash does not depend on order, which matches the order-free
            // comparison in Equals.
            int hash = 1;
            for (int i = 0; i < this.m_Enums.Count; i++)
            {
                Enum item = m_Enums[i];
                hash ^= item.GetHashCode();
            }
            for (int i = 0; i < this.m_EnumTypes.Count; i++)
            {
                Type item = m_EnumTypes[i];
                hash ^= item.GetHashCode();
            }
            return hash;
        }
        public override string ToString()
        {
            // Example: one type T whose values in GetEnums order are a, b and c, with a and c
            // selected, yields "FILTER:T[a,c]". A comma follows each selected name unless the
            // selection count equals the type's last index, and the check below trims a trailing
            // comma.
            string result = "FILTER:";
            int iType = 0;
            for (int i = 0; i < this.EnumTypes.Count; i++)
            {
                Type item = this.EnumTypes[i];
                result = result + item + "[";
                //-TableType[StatusFilter,TransactionTypeFilter];TableType[StatusFilter,TransactionTypeFilter];TableType[StatusFilter,TransactionTypeFilter]
                List<Enum> enums = TzAttributProvider.GetEnums(item);
                int j = 0;
                for (int k = 0; k < enums.Count; k++)
                {
                    Enum enumValue = enums[k];
                    if (this.Contains(enumValue))
                    {
                        string enumString = TzAttributProvider.GetName(enumValue);
                        result += enumString + (j == enums.Count - 1 ? "" : ",");
                        j++;
                    }
                }
                // Removes the comma left after the last selected name; after an empty selection
                // the last character is '[', so nothing is trimmed.
                if (result[result.Length - 1] == ',')
                    result = result.Substring(0, result.Length - 1);
                // Types are separated by ';', with none after the last type.
                result += "]" + (iType == EnumTypes.Count - 1 ? "" : ";");
                iType++;
            }
            return result;

        }
        /// <summary>
        /// Every | and ^ operator changes and returns the left operand instead of a copy, so a | b
        /// alters a.
        /// </summary>
        public static TzFilter operator | (TzFilter filter, Type EnumType)
        {
            filter.AddType(EnumType, true);
            return filter;
        }
        public static TzFilter operator | (TzFilter one, TzFilter two)
        {
            one.AddValue(two);
            return one;
        }
        public static TzFilter operator | (TzFilter one, Enum two)
        {
            one.AddValue(two);
            return one;
        }
        /// <summary>
        /// Unlike a bitwise XOR, this only removes the right side's values and never adds the ones
        /// that are absent.
        /// </summary>
        public static TzFilter operator ^ (TzFilter one, TzFilter two)
        {
            one.RemoveValue(two);
            return one;
        }
        public static TzFilter operator ^ (TzFilter one, Enum two)
        {
            one.RemoveValue(two);
            return one;
        }
        public static bool operator == (TzFilter one, TzFilter two)
        {
            // The object casts keep the null checks from calling this operator again.
            if ((Object)one == null && (Object)two == null)
                return true;
            if ((Object)one == null || (Object)two == null)
                return false;
            return one.Equals(two);
        }
        public static bool operator != (TzFilter one, TzFilter two)
        {
            return !(one == two);
        }
        #region IEnumerable Members

        public IEnumerator GetEnumerator()
        {
            return (IEnumerator)m_Enums.GetEnumerator();
        }

        #endregion
        #region IXmlSerializable Members

        public XmlSchema GetSchema()
        {
            return new XmlSchema();
        }

        /// <summary>
        /// Expects &lt;Filter&gt;&lt;value&gt;text&lt;/value&gt;&lt;/Filter&gt;, the shape WriteXml
        /// produces, and rebuilds the filter from that text.
        /// </summary>
        public void ReadXml(XmlReader reader)
        {
            reader.ReadStartElement("Filter");
            reader.ReadStartElement("value");
            string fil = reader.ReadString();
            reader.ReadEndElement();
            reader.ReadEndElement();
            CreateFilter(fil);
        }

        public void WriteXml(XmlWriter writer)
        {
            writer.WriteStartElement("Filter");
            writer.WriteStartElement("value");
            writer.WriteString(this.ToString());
            writer.WriteEndElement();
            writer.WriteEndElement();
        }
        #endregion
    }
}

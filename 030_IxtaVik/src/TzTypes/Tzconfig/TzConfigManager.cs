/*
 * Maps objects to XML by reflection and back, for settings and for string serialization. An
 * object's type must carry TzConfigClassAttribute. Its public properties and fields then become
 * child elements, and plain values go into a "value" attribute as invariant converter strings.
 * Save and load walk the same recursion: an element named after the item, then one element per
 * member, dispatched as config array, list, hashtable or single value, with nested config classes
 * recursing. Reading uses the same name lookup without attaching new elements. A member with no
 * stored value is written back from the object's current value, so loading also fills gaps in the
 * document. The static Serialize/Deserialize helpers each use a throwaway manager.
 */
using System;
using System.ComponentModel;
using System.Collections;
using System.Xml;
using System.IO;
using System.Data;
using System.Reflection;

namespace IxtaVik
{
	public class TzConfigManager
	{

		#region Fields

		private XmlDocument m_xmlDocument;

		#endregion

		/// <summary>
		/// Starts with an empty root element named configItemName, so every entry point has a
		/// DocumentElement to work under. A null XmlResolver stops the document from fetching
		/// external resources while loading.
		/// </summary>
		public TzConfigManager()
		{
			m_xmlDocument = new XmlDocument ();
			m_xmlDocument.XmlResolver = null;
			m_xmlDocument.PreserveWhitespace = false;
			if (m_xmlDocument.DocumentElement == null)  m_xmlDocument.AppendChild (m_xmlDocument.CreateElement (configItemName));
		}

		#region Instance



		private static TzConfigManager m_instance;
		/// <summary>
		/// Each of the three static accessors creates its own manager on first access and returns
		/// that same object afterwards; they hold separate documents.
		/// </summary>
		public static TzConfigManager Instance
		{
			get
			{
				if(m_instance == null) 
					m_instance = new TzConfigManager();
				return m_instance;
			}
		}


		private static TzConfigManager m_defInstance;
		public static TzConfigManager DefaultInstance
		{
			get
			{
				if(m_defInstance == null) 
					m_defInstance = new TzConfigManager();
				return m_defInstance;
			}
		}

		private static TzConfigManager m_xmlWizarInstance;
		public static TzConfigManager XmlWizardInstance
		{
			get
			{
				if(m_xmlWizarInstance == null) 
					m_xmlWizarInstance = new TzConfigManager();
				return m_xmlWizarInstance;
			}
		}

		#endregion

		#region XmlProperties

		public string XmlString
		{
			get
			{
				return m_xmlDocument.InnerXml;
			}
			set
			{
				m_xmlDocument.LoadXml(value);
			}
		}
		#endregion

		#region Constants

		internal const string valueAttributeName	= "value";
		internal const string nodeTypeAttributeName	= "cfgType";
		internal const string valueTypeAttributeName	= "itemType";
		internal const string configItemName		= "ObbenixConfig";
		internal const string serializeItemName		= "ObbenixSerialization";
		internal const string serializeColumnName		= "ObbenixSerializationColumn";
		internal const string configItemNameProperty = "Name";
		private const string configNumericSymbols	= "0123456789";

		#endregion

		#region Public methods

		public void LoadItem(object item)
		{
			if (m_xmlDocument.DocumentElement == null)  return;
			GetItem (item, m_xmlDocument.DocumentElement);
		}

		/// <summary>
		/// Walks down one element per parent item, each found by that item's name. A missing level
		/// yields a detached element, so the remaining lookups find nothing and members fall back
		/// to their current values.
		/// </summary>
		public void LoadItem(object[] parentItems, string propertyName, object item)
		{
			XmlElement parentElement = m_xmlDocument.DocumentElement;
			foreach (object parentItem in parentItems)
			{
				parentElement = GetConfigItem (parentItem, parentElement);
			}
			// A blank propertyName loads the item's members straight from the last parent element
			// instead of from a named child.
			if (propertyName.Trim() != string.Empty)
				GetItem (item, GetElement (propertyName.Trim(), parentElement, false));
			else
				GetItem (item, parentElement);
		}

		public void LoadItem(object parentItem, string propertyName, object item)
		{
			LoadItem (new object[] { parentItem }, propertyName, item);
		}

		public void SaveItem(object item)
		{
			SaveItem (item, m_xmlDocument.DocumentElement);
		}

		public bool LoadXmlString(string xmlString)
		{
			try
			{
				// An empty string keeps the current document, or supplies the default root, and
				// reports false.
				if (xmlString == string.Empty)
				{
					if (m_xmlDocument.DocumentElement == null) 
						m_xmlDocument.AppendChild (m_xmlDocument.CreateElement (configItemName));
					return false;
				}
				m_xmlDocument.InnerXml = xmlString;
			}
			catch (Exception)
			{
				// On a parse failure the default root is recreated if the document was left
				// without one, and false is returned.
				if (m_xmlDocument.DocumentElement == null) 
					m_xmlDocument.AppendChild (m_xmlDocument.CreateElement (configItemName));
				return false;
			}
			return true;
		}

		public void ResetWithName(string xmlNodeName)
		{
			m_xmlDocument.InnerXml = "<" + xmlNodeName + "/>";
		}

		public bool LoadXmlFile(string path)
		{
			return LoadXmlFile (path, false);
		}

		public bool LoadXmlFile(string path, bool showError)
		{
			try
			{
				// A missing file leaves the document untouched.
				if (!File.Exists (path)) return false;
				m_xmlDocument.Load (path);
			}
			catch (Exception)
			{
				if (m_xmlDocument.DocumentElement == null) 
					m_xmlDocument.AppendChild (m_xmlDocument.CreateElement (configItemName));
				return false;
			}
			return true;
		}

		public void SaveXmlFile(string path)
		{
			m_xmlDocument.Save (path);
		}

		#endregion

		#region Private methods

		/// <summary>
		/// Element and attribute names pass through here on both save and load, so the two sides
		/// agree. Example: "Rate (%)" becomes "Rate_()" after the space and % steps, then
		/// "Rate___".
		/// </summary>
		private string ReplaceName(string name)
		{
			name = name.Replace (" ", "_");
			name = name.Replace ("%", "");
			name = name.Replace ("[", "_");
			name = name.Replace ("]", "_");
			name = name.Replace ("+", "_");
			name = name.Replace ("#", "_");
			name = name.Replace ("(", "_");
			name = name.Replace (")", "_");
			return name;
		}

		/// <summary>
		/// Types without TzConfigClassAttribute yield no members and are skipped. Without isCustom,
		/// every public property and field is taken unless marked TzConfigIgnoreItemAttribute. With
		/// isCustom, only members marked TzConfigItemAttribute are taken. Properties come before
		/// fields, which sets the element order on save.
		/// </summary>
		private TzConfigProperty[] GetConfigPropertyList(object obj)
		{
			TzConfigProperty[] props = new TzConfigProperty[0];
			Type type = obj.GetType();
			object[] attrib = type.GetCustomAttributes(typeof(TzConfigClassAttribute), true);
			if(attrib == null || attrib.Length == 0) return props;
			bool all = !((TzConfigClassAttribute)attrib[0]).isCustom;

			PropertyInfo[] propertyList = type.GetProperties();
			foreach (PropertyInfo pInfo in propertyList)
			{
				if (pInfo.GetCustomAttributes (typeof(TzConfigIgnoreItemAttribute), true).Length != 0) continue;

				attrib = pInfo.GetCustomAttributes (typeof(TzConfigItemAttribute), true);
				if (!all && (attrib == null || attrib.Length == 0)) continue;

				Array.Resize (ref props, props.Length + 1);
				props[props.Length - 1] = new TzConfigProperty (pInfo);
			}

			FieldInfo[] fieldList = type.GetFields();
			foreach (FieldInfo fInfo in fieldList)
			{
				if (fInfo.GetCustomAttributes (typeof(TzConfigIgnoreItemAttribute), true).Length != 0) continue;

				attrib = fInfo.GetCustomAttributes (typeof(TzConfigItemAttribute), true);
				if (!all && (attrib == null || attrib.Length == 0)) continue;

				// Readonly fields cannot be set on load; static fields, including const, belong to
				// no instance.
				if (fInfo.IsInitOnly) continue;
				if ((fInfo.Attributes & FieldAttributes.Static) > 0) continue; //static and const

				Array.Resize (ref props, props.Length + 1);
				props[props.Length - 1] = new TzConfigProperty (fInfo);
			}

			return props;
		}

		/// <summary>
		/// Arrays and anything implementing the non-generic IList, such as List&lt;T&gt;, count as
		/// lists.
		/// </summary>
		private bool CheckForList(TzConfigProperty p)
		{
			if (p.Type.IsArray) return true;
			foreach (Type iType in p.Type.GetInterfaces()) if (iType.Equals (typeof(IList))) return true;
			return false;
		}

		/// <summary>
		/// Returns the first public property with exactly one index parameter, e.g. the Item
		/// indexer of a List&lt;T&gt;, or null if there is none.
		/// </summary>
		private TzConfigProperty GetIndexer(object listObject)
		{
			foreach (PropertyInfo pInfo in listObject.GetType().GetProperties())
			{
				if (pInfo.GetIndexParameters().Length == 1) return new TzConfigProperty (pInfo);
			}
			return null;
		}

		/// <summary>
		/// The name comes from a string property, or else a public field, called "Name" or the
		/// attribute's NameProperty. A missing member or a null value falls back to the full type
		/// name. A leading digit gets "_" because XML names may not start with one, e.g. "3D view"
		/// gives "_3D view", which ReplaceName later turns into "_3D_view".
		/// </summary>
		private string GetItemName(object item)
		{
			string name = TzConfigManager.configItemNameProperty;
			TzConfigClassAttribute attr = TzAttributProvider.GetAttribute (item.GetType(), typeof(TzConfigClassAttribute)) as TzConfigClassAttribute;
			if (attr != null && attr.NameProperty != string.Empty) name = attr.NameProperty;

			string itemName = item.GetType().ToString();
			PropertyInfo pName = item.GetType().GetProperty (name, typeof(string));
			if (pName != null)
			{
				itemName = pName.GetValue (item, null)?.ToString().Trim() ?? itemName;
			}
			else
			{
				FieldInfo fName = item.GetType().GetField (name);
				if (fName != null)
				{
					itemName = fName.GetValue (item)?.ToString().Trim() ?? itemName;
				}
			}

			if (itemName.Length > 0 && configNumericSymbols.IndexOf (itemName[0]) != -1) itemName = "_" + itemName;

			return itemName;
		}

		private void SaveItem(object item, XmlElement currentElement)
		{
		   SaveItem (item, currentElement, true);
		}

		private void SaveItem(object item, XmlElement currentElement, bool createSubElement)
		{
			if (item == null) return;

			XmlElement element = currentElement;
			if (createSubElement) element = SaveConfigItem (item, currentElement);

			// The config array check runs before the list check, so TzConfigArray members always
			// take the config array path.
			foreach (TzConfigProperty prop in this.GetConfigPropertyList(item))
			{
				if (prop.IsConfigArray) SaveConfigListProperty (item, prop, element);
				else if (CheckForList (prop)) SaveListProperty (item, prop, element);
				else if (prop.IsHash) SaveHashProperty (item, prop, element);
				else SaveProperty (item, prop, element);
			}
		}

		private XmlElement SaveConfigItem(object item, XmlElement currentElement)
		{
			if (item == null) return currentElement;
			string itemName = GetItemName (item);
			return GetElement (itemName, currentElement, true);
		}

		/// <summary>
		/// Reuses an existing element of that name. The declared member type, not the runtime
		/// value's type, decides between a nested item and a value attribute.
		/// </summary>
		private XmlElement SaveProperty(object item, TzConfigProperty property, XmlElement currentElement)
		{
			XmlElement element = GetElement (property.Name, currentElement, true);
			object value = property.GetValue (item, null);
			object[] attrib = property.Type.GetCustomAttributes (typeof(TzConfigClassAttribute), true);
			if(attrib != null && attrib.Length != 0) SaveItem (value, element);
			else GetAttribute (valueAttributeName, element).Value = ValueToString (value);
			return element;
		}

		private void SaveConfigListProperty(object item, TzConfigProperty property, XmlElement currentElement)
		{
			// The element is cleared after SaveProperty, dropping its value attribute and old
			// children, before numbered children Name0, Name1 and so on are rebuilt.
			XmlElement element = SaveProperty(item, property, currentElement);
			element.RemoveAll();
			IList value = property.GetValue (item, null) as IList;
			for (int i = 0; i < value.Count; i++)
			{
				object listValue = value[i];
				object[] attrib = listValue.GetType().GetCustomAttributes (typeof(TzConfigClassAttribute), true);

				XmlElement itemNode = GetElement (property.Name + i.ToString(), element, true);

				// Config class entries are written straight into their numbered node without an
				// extra item-named level, matching GetConfigListProperty's read.
				if (attrib != null && attrib.Length != 0) SaveItem (listValue, itemNode, false);
				else GetAttribute (valueAttributeName, itemNode).Value = ValueToString (listValue);
			}
		}

		private void SaveListProperty(object item, TzConfigProperty property, XmlElement currentElement)
		{
			XmlElement element = SaveProperty(item, property, currentElement);
			IList valueList = property.GetValue (item, null) as IList;
			foreach (object listValue in valueList)
			{
				object[] attrib = listValue.GetType().GetCustomAttributes (typeof(TzConfigClassAttribute), true);
				// Config class entries nest under their own item name instead of an index.
				if (attrib != null && attrib.Length != 0) SaveItem (listValue, element); 
				else
				{
					XmlElement itemNode = GetElement (property.Name + valueList.IndexOf (listValue).ToString(), element, true);
					GetAttribute (TzConfigManager.valueAttributeName, itemNode).Value = ValueToString (listValue);
				}
			}

		}

		private void SaveHashProperty(object item, TzConfigProperty property, XmlElement currentElement)
		{
			XmlElement element = SaveProperty (item, property, currentElement);
			Hashtable value = property.GetValue (item, null) as Hashtable;
			foreach (DictionaryEntry entry in value)
			{
				// Node names join the key's type name and key text, e.g. Int32 key 5 gives
				// "System.Int32_5".
				XmlElement itemNode = GetElement(entry.Key.GetType()?.ToString() + "_" + entry.Key.ToString(), element, true);
				object[] attrib = entry.Value.GetType().GetCustomAttributes (typeof(TzConfigClassAttribute), true);
				if(attrib != null && attrib.Length != 0) SaveItem (entry.Value, itemNode);
				else GetAttribute (valueAttributeName, itemNode).Value = ValueToString (entry.Value);
			}
		}

		private void GetItem(object item, XmlElement currentElement)
		{
			GetItem (item, currentElement, true);
		}

		private void GetItem(object item, XmlElement currentElement, bool getSubElement)
		{
			if(item == null) return;
			XmlElement element = currentElement;
			if (getSubElement) element = GetConfigItem (item, currentElement);

			foreach (TzConfigProperty prop in this.GetConfigPropertyList(item))
			{
				try
				{
					if (prop.IsConfigArray) GetConfigListProperty (item, prop, element);
					else if (CheckForList (prop)) GetListProperty (item, prop, element);
					else if (prop.IsHash) GetHashProperty (item, prop, element);
					else GetProperty (item, prop, element);
				}
				catch (Exception ex)
				{
                    // A failing member is logged and the remaining members still load.
                    TzTypesSettings.LogException("TzConfigManager.GetItem", ex);
				}
			}
		}

		/// <summary>
		/// Non-adding lookup: a missing item element comes back detached, so reads find empty
		/// values and nothing is attached to the document.
		/// </summary>
		private XmlElement GetConfigItem(object item, XmlElement currentElement)
		{
			if (item == null) return currentElement;
			string itemName = GetItemName (item);
			return GetElement (itemName, currentElement, false);
		}

		private XmlElement GetProperty(object item, TzConfigProperty property, XmlElement currentElement)
		{
			XmlElement element = GetElement (property.Name, currentElement, false);
			object value = property.GetValue (item, null);
			object[] attrib = property.Type.GetCustomAttributes (typeof(TzConfigClassAttribute), true);
			if (attrib != null && attrib.Length != 0) GetItem (value, element);
			else 
			{
				XmlAttribute valueAttr = GetAttribute (valueAttributeName, element);
				// An empty or missing value keeps the member as it is and writes its current value
				// into the document under currentElement.
				if (valueAttr.Value != string.Empty) 
					property.SetValue (item, StringToValue (valueAttr.Value, property.Type), null);
				else
					SaveProperty (item, property, currentElement);
			}
			return element;
		}

		private void GetListProperty(object item, TzConfigProperty property, XmlElement currentElement)
		{
			XmlElement element = GetElement (property.Name, currentElement, false);
			object value = property.GetValue (item, null);
			TzConfigProperty indexer = this.GetIndexer (value);

			IList valueList = value as IList;
			// The object's current list decides the count and element types; the XML can update
			// existing positions but never add or remove entries.
			for (int i = 0; i < valueList.Count; i++)
			{
				object listValue = valueList[i];

				object[] attrib = listValue.GetType().GetCustomAttributes (typeof(TzConfigClassAttribute), true);
				if (attrib != null && attrib.Length != 0) GetItem (listValue, element); 
				else
				{
					XmlElement itemNode = GetElement (property.Name + i.ToString(), element, false);
					XmlAttribute valueAttr = GetAttribute (valueAttributeName, itemNode);
					if(valueAttr.Value != string.Empty) 
					{
						// Non-array lists are set through the indexer, arrays by direct element
						// assignment; the converter target is the existing element's runtime type.
						if (!property.Type.IsArray && indexer != null) indexer.SetValue (value, StringToValue (valueAttr.Value, listValue.GetType()), new object[] { i });
						if (property.Type.IsArray) valueList[i] = StringToValue (valueAttr.Value, listValue.GetType());
					}
				}
			}
		}

		private void GetConfigListProperty(object item, TzConfigProperty property, XmlElement currentElement)
		{
			XmlElement element = GetElement (property.Name, currentElement, false);
			TzConfigArray value = property.GetValue (item, null) as TzConfigArray;
			// Unlike plain lists, the config array is rebuilt from every child node in document
			// order, and the child names are ignored.
			value.Clear();

			object[] attrib = value.ArrayType.GetCustomAttributes (typeof(TzConfigClassAttribute), true);
			bool isConfigItem = attrib != null && attrib.Length != 0;

			foreach (XmlElement itemNode in element.ChildNodes)
			{
				if (isConfigItem)
				{
					// Config class entries need a parameterless constructor. Each is added before
					// it is filled and read directly from its node.
					object newItem = Activator.CreateInstance (value.ArrayType);
					value.Add (newItem);
					GetItem (newItem, itemNode, false);
				}
				else
				{
					XmlAttribute valueAttr = GetAttribute (valueAttributeName, itemNode);
					if(valueAttr.Value != string.Empty) 
					{
						value.Add (StringToValue (valueAttr.Value, value.ArrayType));
					}
				}
			}
		}

		private void GetHashProperty(object item, TzConfigProperty property, XmlElement currentElement)
		{
			XmlElement element = GetElement (property.Name, currentElement, false);
			Hashtable value = property.GetValue (item, null) as Hashtable;
			// Iterates a copy because assigning value[entry.Key] while enumerating the same
			// Hashtable would break the enumeration. Keys stay fixed, and only existing values are
			// replaced, using each value's current type.
			foreach (DictionaryEntry entry in new Hashtable(value))
			{
				XmlElement hashNode = GetElement(entry.Key.GetType()?.ToString() + "_" + entry.Key.ToString(), element, false);

				object[] attrib = entry.Value.GetType().GetCustomAttributes (typeof(TzConfigClassAttribute), true);
				if (attrib != null && attrib.Length != 0) GetItem (entry.Value, hashNode);
				else 
				{
					XmlAttribute valueAttr = GetAttribute (valueAttributeName, hashNode);
					if(valueAttr.Value != string.Empty) 
					{
						value[entry.Key] = StringToValue (valueAttr.Value, entry.Value.GetType());
					}

				}
			}
		}

		/// <summary>
		/// Matches on trimmed names and takes the first hit. Without autoAdd, a missing element is
		/// created detached, so lookups beneath it return empty results.
		/// </summary>
		private XmlElement GetElement(string name, XmlElement currentElement, bool autoAdd)
		{
			name = ReplaceName (name);

			XmlElement result = null;
			foreach (XmlElement element in currentElement.ChildNodes)
			{
				if (element.Name.Trim() == name)
				{
					result = element;
					break;
				}
			}
			if (result == null) 
			{
				result = m_xmlDocument.CreateElement (name.Trim());
				if (autoAdd) currentElement.AppendChild (result);
			}

			return result;
		}

		private XmlAttribute GetAttribute(string name, XmlElement currentElement)
		{
			name = ReplaceName (name);

			XmlAttribute result = null;
			foreach (XmlAttribute attr in currentElement.Attributes)
			{
				if (attr.Name.Trim() == name)
				{
					result = attr;
					break;
				}
			}
			// A missing attribute is always appended, even during a load, and reads as an empty
			// value.
			if (result == null) 
			{
				result = m_xmlDocument.CreateAttribute (name);
				currentElement.Attributes.Append (result);
			}
			return result;
		}

		protected virtual string ValueToString(object value)
		{
			if (value == null) return string.Empty;
			// The invariant culture keeps stored text independent of locale, e.g. decimal 1.5 is
			// always "1.5"; null is stored as empty and therefore left unchanged on load.
			return TypeDescriptor.GetConverter (value.GetType()).ConvertToInvariantString (value);
		}

		protected virtual object StringToValue(string stringValue, Type valueType)
		{
			return TypeDescriptor.GetConverter (valueType).ConvertFromInvariantString (stringValue);
		}


		#endregion

		/// <summary>
		/// Wraps the XML string in a one-row, one-column table that Deserialize(object, DataTable)
		/// reads back from row 0.
		/// </summary>
		public static DataTable Serialize(object item, string tableName)
		{
		  DataTable t = new DataTable (tableName);
		  t.Columns.Add (serializeColumnName, typeof (string));
		  t.Rows.Add (t.NewRow());
		  t.Rows[0][serializeColumnName] = Serialize (item);
		  return t;
		}
		public static string Serialize(object item)
		{
			return Serialize (serializeItemName, item);
		}
		public static string Serialize(string rootItemName, object item)
		{
			// The root is renamed to rootItemName, and the item goes into a child element named
			// after the item.
			TzConfigManager cfg = new TzConfigManager();
			cfg.ResetWithName (rootItemName);
			cfg.SaveItem (item);
			return cfg.XmlString;
		}

		public static void Deserialize(object item, string serializationString)
		{
            // A null or empty string leaves the default root in place, so the item keeps its
            // current values.
            serializationString = serializationString == null ? string.Empty : serializationString;
			TzConfigManager cfg = new TzConfigManager();
			cfg.LoadXmlString (serializationString);
			cfg.LoadItem (item);
		}

		public static void Deserialize(object item, DataTable serializationTable)
		{
			TzConfigManager cfg = new TzConfigManager();
			cfg.LoadXmlString (serializationTable.Rows[0][serializeColumnName].ToString());
			cfg.LoadItem (item);
		}

		/// <summary>
		/// Wraps exactly one field or property, whichever constructor supplied it, so the
		/// serializer can treat both alike.
		/// </summary>
		private class TzConfigProperty
		{
			private FieldInfo m_field;
			private PropertyInfo m_property;

			public TzConfigProperty(FieldInfo field)
			{
				m_field = field;
			}

			public TzConfigProperty(PropertyInfo property)
			{
				m_property = property;
			}

			public bool IsProperty
			{
				get { return m_property != null; }
			}

			public bool IsHash
			{
				get { return Type.Equals (typeof(Hashtable)) || Type.IsSubclassOf (typeof(Hashtable)); }
			}

			public bool IsConfigArray
			{
				get { return Type.Equals (typeof(TzConfigArray)) || Type.IsSubclassOf (typeof(TzConfigArray)); }
			}

			public string Name
			{
				get { return IsProperty ? m_property.Name : m_field.Name; }
			}

			public Type Type
			{
				get { return IsProperty ? m_property.PropertyType : m_field.FieldType; }
			}

			public object GetValue(object item, object[] index)
			{
				if (IsProperty) return m_property.GetValue (item, index);
				return m_field.GetValue (item);
			}

			public void SetValue(object item, object value, object[] index)
			{
				if (IsProperty)
				{
					// Read-only properties are skipped silently, so loading never fails on them.
					if (m_property.CanWrite) m_property.SetValue (item, value, index);
				}
				else
				{
					m_field.SetValue (item, value);
				}
			}
		}
	}
}

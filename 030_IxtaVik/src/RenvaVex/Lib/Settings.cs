/*
 * Converts settings objects to and from XML by reflection instead of XmlSerializer's own member
 * mapping. Writing walks the property dictionary from ReflectionHelper.GetTypePropertyDic and
 * turns each property into a child element. Nested ISettings and SettingsList<> values get a
 * "type" attribute with the runtime type's full name, collections go through an XmlSerializer, and
 * all other values are written as text. Reading mirrors this: it matches child elements to
 * properties by name, creates nested objects from their "type" attribute and skips elements that
 * match no property. Serialize and Deserialize wrap the root in SettingsWrapper<T>, so the
 * top-level object also carries its type attribute.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml.Serialization;
using System.Xml.Schema;
using System.Xml;
using System.Reflection;
using System.Collections;
using System.IO;
using System.Xml.Linq;
using System.IO.Compression;
using IxtaVik;

namespace RenvaVex
{
	public class ServerFilesProxySettings : LocalFilesProxySettings
	{
	}

	/// <summary>
	/// Subclasses only declare public properties; ReadXml and WriteXml store those properties
	/// through the private walkers below.
	/// </summary>
	public class Settings : ISettings
	{
		#region IXmlSerializable Members

		public XmlSchema GetSchema()
		{
			// Not supported.
			return null;
		}

		/// <summary>
		/// The reader arrives on this object's own element. ReadSettings gets this as owner and
		/// null as property, so it fills this instance in place instead of creating one. It stops
		/// on the closing tag, which ReadEndElement then consumes.
		/// </summary>
		public void ReadXml(XmlReader reader)
		{
			this.OnBeforeSerialize();
			try
			{
				ReadSettings(reader, this, null);
				reader.ReadEndElement();
			}
			catch (Exception ex)
			{
				throw ex;
			}
		}

		/// <summary>
		/// Writes only the child elements and passes null as property, because the caller writes
		/// the enclosing element and its end tag.
		/// </summary>
		public void WriteXml(System.Xml.XmlWriter writer)
		{
			WriteSettings(writer, this, null);
			this.OnAfterDeserialize();
		}

		#endregion
		#region Private Methods

		/// <summary>
		/// True when the property is typed as ISettings or as a type that implements it; a name
		/// with no matching property gives false.
		/// </summary>
		private static bool IsSettingsProperty(Dictionary<string, PropertyInfo> propertyInfos, string nodeName)
		{
			PropertyInfo info;
			if (!propertyInfos.TryGetValue(nodeName, out info))
				return false;
			
			return info.PropertyType.Equals(typeof(ISettings)) || info.PropertyType.GetInterfaces().Contains(typeof(ISettings));
		}

		/// <summary>
		/// True for a generic ICollection&lt;&gt; property or for any type that implements some
		/// ICollection&lt;T&gt;, such as List&lt;FieldValue&gt;, SubListItem[] or byte[]. String
		/// implements no ICollection&lt;T&gt;, so it stays a plain value.
		/// </summary>
		private static bool IsListProperty(Dictionary<string, PropertyInfo> propertyTypes, string nodeName)
		{
			PropertyInfo info;
			if (!propertyTypes.TryGetValue(nodeName, out info))
				return false;

			Type propertyType = info.PropertyType;
			var tColl = typeof(ICollection<>);
			if (propertyType.IsGenericType && tColl.IsAssignableFrom(propertyType.GetGenericTypeDefinition()))
				return true;

			if (propertyType.GetInterfaces().Any(x => x.IsGenericType && x.GetGenericTypeDefinition() == tColl))
				return true;

			return propertyType.Equals(typeof(IList<>)) || propertyType.GetInterfaces().Contains(typeof(IList<>));
		}

		/// <summary>
		/// Matches only properties declared exactly as SettingsList&lt;T&gt;. Both dispatchers test
		/// this first, because a SettingsList&lt;T&gt; is also an ISettings and an
		/// ICollection&lt;T&gt;, and its own XML methods throw.
		/// </summary>
		private static bool IsSettingsListProperty(Dictionary<string, PropertyInfo> propertyInfos, string nodeName)
		{
			PropertyInfo info;
			if (!propertyInfos.TryGetValue(nodeName, out info))
				return false;

			var propType = info.PropertyType;
			if (!propType.IsGenericType) return false;

			return propType.GetGenericTypeDefinition().Equals(typeof(SettingsList<>));
		}

		/// <summary>
		/// Reads one element into an object, returns it and leaves the reader on that element's end
		/// tag for the caller to consume. There are three modes. With an owner and no property, it
		/// fills the owner itself. With a property, it creates a new object and assigns it to
		/// owner.property. With neither, as for list items, it creates a standalone object from the
		/// element's type attribute.
		/// </summary>
		private object ReadSettings(XmlReader reader, object propertyOwner, System.Reflection.PropertyInfo property)
		{
			bool readEndNode = true;
			// An empty element for an ISettings property still yields a default-constructed
			// instance, but with no children and no end tag to consume. Any other empty element
			// returns null without assigning anything. property must be non-null here, which is
			// why ReadSettingsList skips empty items before calling with a null property.
			if (reader.IsEmptyElement)
			{
				if (property.PropertyType.Equals(typeof(ISettings)) || property.PropertyType.GetInterfaces().Contains(typeof(ISettings)))
					readEndNode = false;
				else
				{
					reader.Read();
					return null;
				}
			}
			object obj = propertyOwner;
			if (property != null || propertyOwner == null)
			{
				obj = Activator.CreateInstance(property == null ? ReflectionHelper.GetTypeFrom(reader.GetAttribute("type"))
					: ReflectionHelper.GetTypeFrom(reader.GetAttribute("type"), property.PropertyType)) as ISettings;
				if (property != null)
				{
					// If assigning to the owner fails, the error is only logged; the new object is
					// still read so the reader stays in step with the XML.
					try
					{
						property.SetValue(propertyOwner, obj, null);
					}
					catch (Exception ex)
					{
						TzTypesSettings.LogException("Settings.ReadSettings", ex);
					}
				}

			}

			Dictionary<string, PropertyInfo> actionPropertyInfos;
			ReflectionHelper.GetTypePropertyDic(obj.GetType(), out actionPropertyInfos);
			// Moves past the start tag. For an empty element this moves past the whole element,
			// and the child loop is skipped.
			reader.Read();

			if (readEndNode)
			{
				// Children are matched by name, so their order in the XML does not matter.
				// Elements whose property no longer exists go to ReadUnknowValue, and properties
				// with no element keep their constructor defaults.
				while (reader.NodeType != XmlNodeType.EndElement)
				{
					readEndNode = true;
					string nodeName = reader.Name;
					// An empty child is skipped and its property keeps its default, unless it is
					// an ISettings property, which gets a fresh instance; that case has no end
					// tag, so readEndNode is cleared.
					if (reader.IsEmptyElement)
					{
						if (IsSettingsProperty(actionPropertyInfos, nodeName))
							readEndNode = false;
						else
						{
							reader.Read();
							continue;
						}
					}

					// The tests run in the same order as in WriteSettings: SettingsList<> before
					// ISettings before collections. A SettingsList<T> passes all three tests, and
					// an ISettings type may also be a collection.
					if (actionPropertyInfos.ContainsKey(nodeName))
					{
						if (IsSettingsListProperty(actionPropertyInfos, nodeName))
							ReadSettingsList(reader, obj, actionPropertyInfos[nodeName]);
						else if (IsSettingsProperty(actionPropertyInfos, nodeName))
							ReadSettings(reader, obj, actionPropertyInfos[nodeName]);
						else if (IsListProperty(actionPropertyInfos, nodeName))
							ReadList(reader, obj, nodeName, actionPropertyInfos);
						else
							ReadValue(reader, obj, nodeName, actionPropertyInfos);
					}
					else
						ReadUnknowValue(reader, false);

					// Each read method leaves the reader on the child's end tag, which is consumed
					// here.
					if (readEndNode)
						reader.ReadEndElement();
				}
			}
			return obj;
		}

		/// <summary>
		/// Skips an element and all of its descendants. The top-level call passes readEnd false
		/// because the ReadSettings loop consumes that end tag; nested calls consume their own.
		/// Example: for &lt;Old&gt;&lt;A&gt;1&lt;/A&gt;&lt;B/&gt;&lt;/Old&gt; the reader goes to
		/// &lt;A&gt;, the recursive call reads past the text and consumes &lt;/A&gt;, &lt;B/&gt; is
		/// stepped over, and the loop stops on &lt;/Old&gt;.
		/// </summary>
		private void ReadUnknowValue(XmlReader reader, bool readEnd)
		{
			// To skip the unknown node.
			if (reader.IsEmptyElement)
			{
				reader.Read();
				return;
			}

			reader.Read();
			while (reader.NodeType != XmlNodeType.EndElement)
			{
				if (reader.IsEmptyElement)
					reader.Read();
				else
				{
					if (reader.NodeType == XmlNodeType.Element)
						ReadUnknowValue(reader, true);
					else
						reader.Read();
				}
			}
			if (readEnd)
				reader.ReadEndElement();
		}

		private void ReadValue(XmlReader reader, object obj, string propertyName, Dictionary<string, PropertyInfo> actionPropertyInfos)
		{
			// e.g <PropertyName Type=XXXX>Value</PropertyName>
			reader.ReadStartElement(propertyName);
			// After ReadStartElement the reader is on the text node, which is converted to the
			// property type. For <X></X> the reader is already on the end tag with an empty Value,
			// so the final Read is skipped.
			var value = ReflectionHelper.StringToValue(reader.Value, actionPropertyInfos[propertyName].PropertyType);
			// Any property named Password, in any letter case and at any nesting level, is stored
			// as Base64 of its Encoding.Default bytes, so "abc" is written as "YWJj". WriteValue
			// encodes and this line decodes, so the two must keep the same rule.
			if (StringComparer.OrdinalIgnoreCase.Compare(propertyName, "Password") == 0)
				value = Encoding.Default.GetString(Convert.FromBase64String(value.ToString()));
			try
			{
				actionPropertyInfos[propertyName].SetValue(obj, value, null);
			}
			catch (Exception ex)
			{
				TzTypesSettings.LogException("Settings.ReadValue", ex);
			}
			if (!string.IsNullOrEmpty(reader.Value))
				reader.Read();
		}

		/// <summary>
		/// The wrapper element holds one element written by XmlSerializer for the declared property
		/// type. Deserialize consumes that inner element and leaves the reader on the wrapper's end
		/// tag.
		/// </summary>
		private void ReadList(XmlReader reader, object obj, string propertyName, Dictionary<string, PropertyInfo> actionPropertyInfos)
		{
			reader.ReadStartElement(propertyName);
			var ser = new XmlSerializer(actionPropertyInfos[propertyName].PropertyType);
			try
			{
				actionPropertyInfos[propertyName].SetValue(obj, ser.Deserialize(reader), null);
			}
			catch (Exception ex)
			{
				TzTypesSettings.LogException("Settings.ReadList", ex);
			}
		}

		/// <summary>
		/// An empty list element leaves the property untouched. Otherwise the list is created from
		/// its type attribute, and each non-empty Item is read as a standalone object from its own
		/// type attribute and then appended; empty items are dropped.
		/// </summary>
		private void ReadSettingsList(XmlReader reader, object propertyOwner, PropertyInfo property)
		{
			if (reader.IsEmptyElement)
			{
				reader.Read();
				return;
			}
			var list = Activator.CreateInstance(ReflectionHelper.GetTypeFrom(reader.GetAttribute("type"), property.PropertyType)) as ISettings;
			try
			{
				property.SetValue(propertyOwner, list, null);
			}
			catch (Exception ex)
			{
				TzTypesSettings.LogException("Settings.ReadSettingsList", ex);
			}
			reader.Read();
			// Add is found by reflection because the list is known here only as ISettings. If
			// Invoke fails, for example on an item of the wrong type, the failure is logged and
			// the item is dropped.
			var addMethod = list.GetType().GetMethod("Add");
			while (reader.NodeType != XmlNodeType.EndElement)
			{
				if (reader.IsEmptyElement)
				{
					reader.Read();
					continue;
				}
				var settings = ReadSettings(reader, null, null);
				try
				{
					addMethod.Invoke(list, new object[] { settings });
				}
				catch (Exception ex)
				{
					TzTypesSettings.LogException("Settings.ReadSettingsList", ex);
				}
				// ReadSettings stops on the item's end tag, which is consumed here before the next
				// item.
				reader.ReadEndElement();
			}
		}

		/// <summary>
		/// Writes obj's properties as child elements. When a property is given, it also wraps them
		/// in an element named after the property, with the runtime full type name in a type
		/// attribute so ReadSettings can rebuild a subclass. With no property (root or list item),
		/// the caller owns the enclosing element.
		/// </summary>
		private static void WriteSettings(XmlWriter writer, object obj, PropertyInfo property)
		{
			// A null object writes nothing, so on reading that property keeps whatever its
			// constructor set.
			if (obj == null)
				return;
			if (property != null)
			{
				var type = obj.GetType().FullName;
				writer.WriteStartElement(property.Name);
				writer.WriteAttributeString("type", type);
			}
			Dictionary<string, PropertyInfo> actionPropertyInfos;
			ReflectionHelper.GetTypePropertyDic(obj.GetType(), out actionPropertyInfos);
			foreach (var key in actionPropertyInfos.Keys)
			{
				if (IsSettingsListProperty(actionPropertyInfos, key))
					WriteSettingsList(writer, actionPropertyInfos[key].GetValue(obj, null), actionPropertyInfos[key]);
				else if (IsSettingsProperty(actionPropertyInfos, key))
					WriteSettings(writer, actionPropertyInfos[key].GetValue(obj, null), actionPropertyInfos[key]);
				else if (IsListProperty(actionPropertyInfos, key))
					WriteList(writer, obj, key, actionPropertyInfos);
				else
					WriteValue(writer, obj, key, actionPropertyInfos);
			}
			if (property != null)
				writer.WriteEndElement();
		}

		/// <summary>
		/// The property element wraps the XmlSerializer output for the declared type; a
		/// List&lt;FieldValue&gt;, for example, becomes an ArrayOfFieldValue element inside
		/// FieldValues, which is the layout ReadList expects.
		/// </summary>
		private static void WriteList(XmlWriter writer, object obj, string propertyName, Dictionary<string, PropertyInfo> actionPropertyInfos)
		{
			writer.WriteStartElement(propertyName);
			var ser = new XmlSerializer(actionPropertyInfos[propertyName].PropertyType);
			ser.Serialize(writer, actionPropertyInfos[propertyName].GetValue(obj, null));
			writer.WriteEndElement();
		}

		private static void WriteValue(XmlWriter writer, object obj, string propertyName, Dictionary<string, PropertyInfo> actionPropertyInfos)
		{
			// ReadValue turns this text back into the property type with StringToValue.
			var value = ReflectionHelper.ValueToString(actionPropertyInfos[propertyName].GetValue(obj, null));
			if (StringComparer.OrdinalIgnoreCase.Compare(propertyName, "Password") == 0)
				value = Convert.ToBase64String(Encoding.Default.GetBytes(value));
			writer.WriteElementString(propertyName, value);
		}

		/// <summary>
		/// Writes a property-named element with a type attribute, holding one Item element per
		/// entry, each with its own type attribute. WriteSettings is called with no property so the
		/// Item element encloses the item's properties. A null list writes nothing.
		/// </summary>
		private static void WriteSettingsList(XmlWriter writer, object obj, PropertyInfo property)
		{
			if (obj == null)
				return;
			var type = obj.GetType().FullName;
			writer.WriteStartElement(property.Name);
			writer.WriteAttributeString("type", type);
			foreach (var item in obj as IList)
			{
				var itemType = item.GetType().FullName;
				writer.WriteStartElement("Item");
				writer.WriteAttributeString("type", itemType);
				WriteSettings(writer, item, null);
				writer.WriteEndElement();
			}
			writer.WriteEndElement();
		}

		#endregion
		#region Protected Methods

		protected virtual void OnBeforeSerialize()
		{
		}

		protected virtual void OnAfterDeserialize()
		{
		}

		#endregion
		#region Public Methods

		public static string Serialize<T>(T settings) where T : ISettings
		{
			// Wrapping the root makes it the nested Settings property, so it is written with its
			// runtime type attribute and Deserialize<ISettings> can recreate the concrete class.
			var wrapper = new SettingsWrapper<T>();
			wrapper.Settings = settings;
			var ser = new XmlSerializer(typeof(SettingsWrapper<T>));
			var stringWriter = new StringWriter();
			var writer = XmlWriter.Create(stringWriter);
			ser.Serialize(writer, wrapper);
			string xml = stringWriter.ToString();
			return FormatXml(xml);
		}

		/// <summary>
		/// Re-indents the text by parsing it into an XDocument, whose ToString leaves out the XML
		/// declaration. Text that does not parse is returned unchanged.
		/// </summary>
		private static string FormatXml(string xml)
		{
			try
			{
				// Parse the XML string into an XDocument.
				XDocument doc = XDocument.Parse(xml);

				// Return the formatted string.
				return doc.ToString();
			}
			catch (Exception)
			{
				return xml;
			}
		}

		public static ISettings Deserialize(string savedSettings)
		{
			return Deserialize<ISettings>(savedSettings);
		}

		/// <summary>
		/// Blank input gives null, and any deserialization error is logged and also gives null, so
		/// callers see null in both cases.
		/// </summary>
		public static T Deserialize<T>(string savedSettings) where T : class, ISettings
		{
			if (String.IsNullOrWhiteSpace(savedSettings))
				return null;

            // Map the managed DLL name TelbeNix to the assembly name used in saved settings.
            savedSettings = savedSettings.Replace(", TelbeNix,", ", OBBENIX CLIB,");
            var ser = new XmlSerializer(typeof(SettingsWrapper<T>));
			using (TextReader reader = new StringReader(savedSettings))
			{
				try
				{
					return (ser.Deserialize(reader) as SettingsWrapper<T>).Settings;
				}
				catch (Exception ex)
				{
					TzTypesSettings.LogException("Settings.Deserialize", ex);
					return null;
				}
			}
		}

		#endregion
	}

	/// <summary>
	/// Marks a List&lt;T&gt; as ISettings so the walkers treat it as a typed list of settings. The
	/// walkers never call its own XML methods, because they match SettingsList properties first and
	/// hand them to the list reader and writer.
	/// </summary>
	public class SettingsList<T> : List<T>, ISettings where T : ISettings
	{
		#region IXmlSerializable Members

		public XmlSchema GetSchema()
		{
			throw new NotImplementedException();
		}

		public void ReadXml(XmlReader reader)
		{
			throw new NotImplementedException();
		}

		public void WriteXml(XmlWriter writer)
		{
			throw new NotImplementedException();
		}

		#endregion
	}

	/// <summary>
	/// Holds the root object as a property, so the walkers write and read it like any nested
	/// ISettings value.
	/// </summary>
	public class SettingsWrapper<T> : Settings where T : ISettings
	{
		public T Settings { get; set; }
	}
}

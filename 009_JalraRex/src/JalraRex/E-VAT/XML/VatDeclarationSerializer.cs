/*
 * Turns a VATDeclaration object graph into a UTF-8 XML string by reflection. Serialize creates the
 * root and GetElement recurses through the properties given by IPropertiesProvider: value types
 * and strings become element text via ToXmlString, other objects become nested elements, and each
 * array item becomes its own repeated element. Namespaces come from VatXmlAttribute on the
 * classes; each one met during the walk is declared as an xmlns prefix on the root afterwards.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Xml;

namespace IxtaVik.E_VAT.XML
{
    public class VatDeclarationSerializer : IVatDeclarationSerializer
    {
        private IPropertiesProvider _propertiesProvider;
        public VatDeclarationSerializer(IPropertiesProvider propertiesProvider)
        {
            _propertiesProvider = propertiesProvider;
        }

        public string Serialize(Classes.VATDeclaration vatDeclaration)
        {
            var xmlDocument = new XmlDocument();
            xmlDocument.PreserveWhitespace = true;
            // The set relies on Attribute's own Equals and GetHashCode, not on the
            // IEqualityComparer the attribute implements.
            var usedAttributes = new HashSet<VatXmlAttribute>();
            // The declaration class must carry a VatXmlAttribute, since GetElement reads its
            // Prefix and Namespace without a null check.
            var element = GetElement(GetVatXmlAttribute(vatDeclaration), "VATDeclaration", vatDeclaration, null, xmlDocument, usedAttributes);
            xmlDocument.AppendChild(element);

            // Declarations are added only after the whole tree is built, when every namespace in
            // use is known.
            foreach (var vatXmlAttribute in usedAttributes)
            {
                element.SetAttribute("xmlns:" + vatXmlAttribute.Prefix, vatXmlAttribute.Namespace);
            }


            using (var sw = new StringWriterWithEncoding(System.Text.Encoding.UTF8))
            {
                var settings = new XmlWriterSettings();
                settings.Encoding = Encoding.UTF8;

                using (var xmlTextWriter = XmlWriter.Create(sw, settings))
                {
                    xmlDocument.WriteTo(xmlTextWriter);
                    // Flush pushes buffered output into the string writer before its text is read.
                    xmlTextWriter.Flush();
                    return sw.GetStringBuilder().ToString();
                }
            }
        }

        private VatXmlAttribute GetVatXmlAttribute(object obj)
        {
            return obj.GetType().GetCustomAttributes(typeof(VatXmlAttribute), true).FirstOrDefault() as VatXmlAttribute;
        }

        private XmlElement GetElement(VatXmlAttribute vatXmlAttribute, string name, object obj, PropertyInfo pi, XmlDocument xmlDocument, HashSet<VatXmlAttribute> usedAttributes)
        {
            if (vatXmlAttribute != null && !usedAttributes.Contains(vatXmlAttribute))
            {
                usedAttributes.Add(vatXmlAttribute);
            }

            // The element takes the namespace of the object that owns the property; a nested
            // object's own attribute then applies to its children, falling back to the parent's
            // when it has none.
            var element = xmlDocument.CreateElement(vatXmlAttribute.Prefix, name, vatXmlAttribute.Namespace);

            if (IsValue(obj))
            {
                element.InnerText = ToXmlString(obj, pi);
            }
            else
            {
                var objVatXmlAttribute = GetVatXmlAttribute(obj);

                var subproperties = _propertiesProvider.GetTypeProperties(obj.GetType());
                // RemoveIgnored builds a new dictionary, so the provider's cached one is never
                // altered.
                subproperties = RemoveIgnored(subproperties, obj);
                foreach (var subproperty in subproperties)
                {
                    // A null array or a null value emits no element at all.
                    if (subproperty.Value.PropertyType.IsArray)
                    {
                        var arr = subproperty.Value.GetValue(obj);
                        if (arr != null)
                        {
                            foreach (var value in arr as Array)
                            {
                                element.AppendChild(GetElement(objVatXmlAttribute != null ? objVatXmlAttribute : vatXmlAttribute, subproperty.Key, value, subproperty.Value, xmlDocument, usedAttributes));
                            }
                        }
                    }
                    else
                    {
                        var value = subproperty.Value.GetValue(obj);
                        if (value != null)
                        {
                            element.AppendChild(GetElement(objVatXmlAttribute != null ? objVatXmlAttribute : vatXmlAttribute, subproperty.Key, value, subproperty.Value, xmlDocument, usedAttributes));
                        }
                    }
                }
            }

            return element;
        }

        /// <summary>
        /// Drops the ShouldIgnore helper properties and each property X whose ShouldIgnoreX returns
        /// true for this object. The lookup works because the provider's dictionary is
        /// case-insensitive and keys the helper as shouldIgnoreX.
        /// </summary>
        private Dictionary<string, PropertyInfo> RemoveIgnored(Dictionary<string, PropertyInfo> allproperties, object obj)
        {
            Dictionary<string, PropertyInfo> res = new Dictionary<string, PropertyInfo>();
            foreach (var property in allproperties)
            {
                if (!property.Value.Name.StartsWith(PropertiesProvider.INGNORE_PROPERTY_PREFIX))
                {
                    PropertyInfo secondProp;
                    if (allproperties.TryGetValue(PropertiesProvider.INGNORE_PROPERTY_PREFIX + property.Value.Name ,out secondProp))
                    {
                        var val = secondProp.GetValue(obj);
                        if(val is bool && (bool)val)
                        {
                            continue;
                        }
                    }
                    res.Add(property.Key, property.Value);

                }
            }
            return res;
        }

        private bool IsValue(object obj)
        {
            var type = obj.GetType();
            // Enums, DateTime, decimal and other structs count as values and are written as text,
            // not expanded.
            return type.IsValueType || type.Equals(typeof(string));
        }


        private string ToXmlString(object value, PropertyInfo p)
        {
            if (value is DateTime)
            {
                var format = p.GetCustomAttributes(typeof(VatXmlFormatAttribute), true).FirstOrDefault() as VatXmlFormatAttribute;
                if (format != null)
                {
                    // A VatXmlFormatAttribute on the property supplies a custom format; otherwise
                    // the date is written as an XML dateTime in UTC.
                    return ((DateTime)value).ToString(format.Format);
                }
                return System.Xml.XmlConvert.ToString((DateTime)value, XmlDateTimeSerializationMode.Utc);
            }
            else if (value is decimal)
            {
                var decimalValue = (decimal)value;
                // Always two decimals with a dot separator and no grouping, whatever the current
                // culture: 1234.5 gives 1234.50.
                return decimalValue.ToString("0.00", new System.Globalization.NumberFormatInfo() { NumberDecimalSeparator = "." });
            }

            return value.ToString();
        }
    }
}

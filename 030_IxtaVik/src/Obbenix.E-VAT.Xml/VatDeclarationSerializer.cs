using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Xml;
using IxtaVik.E_VAT.Classes;

namespace IxtaVik.E_VAT.XML
{
    public class VatDeclarationSerializer : IVatDeclarationSerializer
    {
        private IPropertiesProvider _propertiesProvider;

        public VatDeclarationSerializer(IPropertiesProvider propertiesProvider)
        {
            _propertiesProvider = propertiesProvider;
        }

        public string Serialize(VATDeclaration vatDeclaration)
        {
            XmlDocument xmlDocument = new XmlDocument();
            xmlDocument.PreserveWhitespace = true;
            var usedAttributes = new HashSet<VatXmlAttribute>();
            var rootElement = GetElement(GetVatXmlAttribute(vatDeclaration), "VATDeclaration", vatDeclaration, null, xmlDocument, usedAttributes);
            xmlDocument.AppendChild(rootElement);
            foreach (var usedAttribute in usedAttributes)
                rootElement.SetAttribute("xmlns:" + usedAttribute.Prefix, usedAttribute.Namespace);

            using (var stringWriter = new StringWriterWithEncoding(Encoding.UTF8))
            {
                XmlWriterSettings settings = new XmlWriterSettings();
                settings.Encoding = Encoding.UTF8;

                using (var xmlWriter = XmlWriter.Create(stringWriter, settings))
                {
                    xmlDocument.WriteTo(xmlWriter);
                    xmlWriter.Flush();

                    return stringWriter.GetStringBuilder().ToString();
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
            XmlElement xmlElement = xmlDocument.CreateElement(vatXmlAttribute.Prefix, name, vatXmlAttribute.Namespace);
            if (IsValue(obj))
                xmlElement.InnerText = ToXmlString(obj, pi);
            else
            {
                VatXmlAttribute attribute = GetVatXmlAttribute(obj);
                foreach (var pair in _propertiesProvider.GetTypeProperties(obj.GetType()))
                {
                    if (pair.Value.PropertyType.IsArray)
                    {
                        var items = pair.Value.GetValue(obj) as Array;
                        if (items != null)
                            foreach (var o in items)
                            {
                                xmlElement.AppendChild(GetElement(attribute ?? vatXmlAttribute, pair.Key, o, pair.Value, xmlDocument, usedAttributes));
                            }
                    }
                    else
                    {
                        var childObject = pair.Value.GetValue(obj);
                        if (childObject != null)
                            xmlElement.AppendChild(GetElement(attribute ?? vatXmlAttribute, pair.Key, childObject, pair.Value, xmlDocument, usedAttributes));
                    }
                }
            }

            return xmlElement;
        }

        private bool IsValue(object obj)
        {
            var type = obj.GetType();
            return type.IsValueType || type.Equals(typeof(string));
        }

        private string ToXmlString(object value, PropertyInfo p)
        {
            if (value is DateTime)
            {
                VatXmlFormatAttribute f = p.GetCustomAttributes(typeof(VatXmlFormatAttribute), true).FirstOrDefault() as VatXmlFormatAttribute;
                if (f != null)
                    return ((DateTime)value).ToString(f.Format);
                return System.Xml.XmlConvert.ToString((DateTime)value, XmlDateTimeSerializationMode.Utc);
            }
            else if (value is decimal)
            {
                decimal v = (decimal)value;
                return v.ToString("0.00", new System.Globalization.NumberFormatInfo { NumberDecimalSeparator = "." });
            }
            return value.ToString();
        }

    }

    public sealed class StringWriterWithEncoding : System.IO.StringWriter
    {
        private readonly Encoding encoding;

        public StringWriterWithEncoding() { }

        public StringWriterWithEncoding(Encoding encoding)
        {
            this.encoding = encoding;
        }

        public override Encoding Encoding
        {
            get { return encoding; }
        }
    }
}

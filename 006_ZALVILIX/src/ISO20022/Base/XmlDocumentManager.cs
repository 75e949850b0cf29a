/*
 * Wraps an ISO 20022 message object and turns it into XML and back. CreateDocumentManager reads
 * the default namespace from raw XML, maps its last segment to a manager type and a generated
 * Document type, deserializes the content into that Document, and passes it to the manager's
 * constructor. Subclasses read the wrapped object through the dynamic Document property and
 * prepare it with the check and truncate helpers before Serialize. Serialize removes blank
 * attributes and empty elements and writes a UTF-8 declaration. A static cache of property names
 * per runtime type lets the helpers test for optional members.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Serialization;

namespace ZALVILIX
{
    public class XmlDocumentManager : DocumentManager
    {
        /// <summary>
        /// Passing false to the base constructor means no byte order mark; WebName is upper-cased
        /// so the XML declaration reads encoding="UTF-8".
        /// </summary>
        public class UpperCaseUTF8Encoding : UTF8Encoding
        {
            private static UpperCaseUTF8Encoding upperCaseUtf8Encoding;

            public UpperCaseUTF8Encoding(): base(false)
            {
            }

            public override string WebName
            {
                get
                {
                    return base.WebName.ToUpper();
                }
            }

            public static UpperCaseUTF8Encoding UpperCaseUTF8
            {
                get
                {
                    // The instance is created on first use and then reused.
                    if (upperCaseUtf8Encoding == null)
                    {
                        upperCaseUtf8Encoding  = new UpperCaseUTF8Encoding();
                    }

                    return upperCaseUtf8Encoding;
                }
            }
        }

        private class Utf8StringWriter : StringWriter
        {
            /// <summary>
            /// StringWriter reports UTF-16 by default, and XDocument.Save copies this encoding into
            /// the declaration; returning the UTF-8 encoding puts UTF-8 there, while the returned
            /// string is still an ordinary .NET string.
            /// </summary>
            public override Encoding Encoding
            {
                get
                {
                    return new UpperCaseUTF8Encoding();
                }
            }
        }

        private object _document;

        /// <summary>
        /// Maps a runtime type to its public property names, filled by IsPropertyExists and kept
        /// for the life of the process.
        /// </summary>
        private static Dictionary<Type, HashSet<string>> _typeProperties = new Dictionary<Type, HashSet<string>>();

        public XmlDocumentManager(object document)
        {
            _document = document;
        }

        /// <summary>
        /// It is dynamic so that subclasses can use schema-specific members without casting; the
        /// members are bound at run time.
        /// </summary>
        protected dynamic Document
        {
            get
            {
                return _document;
            }
        }

        protected string GetMessageID()
        {
            return DateTime.Now.ToString("OBBENIX-ddMMyyyy-HH-ss-mm");
        }

        /// <summary>
        /// Null or empty ids pass. Any other id must be at most 35 characters from the allowed set,
        /// otherwise an ArgumentException names the field.
        /// </summary>
        protected void CheckCorrectIdText(string fieldName, string id)
        {
            if (string.IsNullOrEmpty(id))
            {
                return;
            }

            if (id.Length > 35)
            {
                throw new ArgumentException(fieldName + " is longer than 35 characters.");
            }

            if (!Regex.IsMatch(id, @"^[A-Za-z0-9\+\?\/\-\(\)\.,' :]*$"))
            {
                // Lists each bad character once, in order of first appearance: for "a_b#_" the
                // message ends with '_' '#'.
                char[] invalidCharacters = id.Where(c => !Regex.IsMatch(c.ToString(), @"[A-Za-z0-9\+\?\/\-\(\)\.,' :]")).Distinct().ToArray();
                string invalidCharactersString = string.Join(" ", invalidCharacters.Select(c => string.Format("'{0}'", c)));
                throw new ArgumentException(fieldName + " contains invalid character(s): " + invalidCharactersString);
            }
        }


        protected virtual string TruncateUstr(string input)
        {
            return Truncate(input, 140);
        }

        /// <summary>
        /// Keeps the result within maxLength when an ellipsis is added: 150 characters with
        /// maxLength 140 become the first 137 characters plus "...", which is 140.
        /// </summary>
        string Truncate(string input, int maxLength)
        {
            if (input.Length > maxLength)
            {
                return input.Substring(0, maxLength - 3) + "...";
            }
            return input;
        }    

        /// <summary>
        /// Cuts without adding an ellipsis and returns null unchanged, so empty optional fields
        /// stay null.
        /// </summary>
        string TruncateExact(string input, int maxLength)
        {
            if (input == null)
            {
                return input;
            }

            if (input.Length > maxLength)
            {
                return input.Substring(0, maxLength);
            }
            return input;
        }


        /// <summary>
        /// Nm is always truncated, but the postal address is handled only if the party's type has a
        /// PstlAdr property.
        /// </summary>
        protected void TrancatePartyStrings(dynamic party)
        {
            party.Nm = TruncateExact(party.Nm, 140);

            if (IsPropertyExists(party, "PstlAdr"))
            {
                TrancateAddress(party.PstlAdr);
            }
        }

        protected void TrancateAddress(dynamic address)
        {
            // Street, building number, postcode and town are optional on some address types, so
            // each is checked before access. Ctry and AdrLine are read directly, so every address
            // passed in must expose them.
            if (IsPropertyExists(address, "StrtNm"))
            {
                address.StrtNm = TruncateExact(address.StrtNm, 70);
            }

            if (IsPropertyExists(address, "BldgNb"))
            {
                address.BldgNb = TruncateExact(address.BldgNb, 16);
            }

            if (IsPropertyExists(address, "PstCd"))
            {
                address.PstCd = TruncateExact(address.PstCd, 16);
            }

            if (IsPropertyExists(address, "TwnNm"))
            {
                address.TwnNm = TruncateExact(address.TwnNm, 35);
            }

            address.Ctry = TruncateExact(address.Ctry, 2);
            if (address.AdrLine != null)
            {
                for (int i = 0; i < address.AdrLine.Count; i++)
                {
                    address.AdrLine[i] = TruncateExact(address.AdrLine[i], 70);
                }
            }

        }

        bool IsPropertyExists(dynamic obj, string propertyName)
        {
            // Uses the runtime type, not the dynamic static type, so each generated class gets its
            // own cache entry.
            Type type = obj.GetType();
            HashSet<string> properties;

            if(!_typeProperties.TryGetValue(type, out properties))
            {
                properties = new HashSet<string>(type.GetProperties().Select(x => x.Name));
                _typeProperties[type] = properties;
            }

            return properties.Contains(propertyName);
        }

        public override string Serialize()
        {
            return Serialize(Document);
        }

        public override object Deserialize(string xml)
        {
            return Deserialize(xml, Document.GetType());
        }

        /// <summary>
        /// Creates an element for a generic list: for a List&lt;Foo&gt; it returns a new Foo. The
        /// element type needs a parameterless constructor.
        /// </summary>
        protected object CreateListProperyObject(object obj)
        {
            Type type = obj.GetType();
            return Activator.CreateInstance(type.GetGenericArguments()[0]);
        }

        protected object CreateProperyObject(object obj)
        {
            Type type = obj.GetType();
            return Activator.CreateInstance(type);
        }

        /// <summary>
        /// Parses value.ToString() as a member name of obj's enum type; Enum.Parse throws for a
        /// name that is not defined.
        /// </summary>
        protected object GetEnumValue(object obj, object value)
        {
            Type type = obj.GetType();
            return Enum.Parse(type, value.ToString());
        }

        /// <summary>
        /// Only exceptions lead to the report fallback. If CreateXmlDocumentManager returns null
        /// without throwing, null is returned, and null is also the result when both attempts
        /// throw.
        /// </summary>
        public static DocumentManager CreateDocumentManager(string content)
        {
            try
            {
                return CreateXmlDocumentManager(content);
            }
            catch
            {
                try
                {
                    return new ReportDocumentManager(content);
                }
                catch
                {
                    return null;
                }
            }
        }

        public static XmlDocumentManager CreateXmlDocumentManager(string xmlContent)
        {
            ManagerTypes managerTypes = GetManagerType(xmlContent);

            // The check is against DocumentManager, so a matching type that is not an
            // XmlDocumentManager still ends as null through the as cast below.
            if (managerTypes.managerType == null || !managerTypes.managerType.IsSubclassOf(typeof(DocumentManager)))
            {
                return null;
            }

            object document;

            if(managerTypes.schemaType != null)
            {
                document = Deserialize(xmlContent, managerTypes.schemaType);
            }
            else
            {
                XmlDocument xmlDocument = new XmlDocument();
                // With no resolver, LoadXml does not fetch external DTDs or entities while the raw
                // XmlDocument is loaded.
                xmlDocument.XmlResolver = null;
                xmlDocument.LoadXml(xmlContent);
                document = xmlDocument;
            }

            // The manager type must have a constructor that takes the document as its only
            // argument.
            return Activator.CreateInstance(managerTypes.managerType, new []{ document }) as XmlDocumentManager;
        }

        /// <summary>
        /// Only the first xmlns="..." in the text is used. For
        /// urn:iso:std:iso:20022:tech:xsd:pain.001.001.03 the segment after the last colon is
        /// pain.001.001.03, which gives ZALVILIX.pain_001_001_03Manager and
        /// ZALVILIX.pain_001_001_03.Document. Type.GetType returns null for names it cannot find,
        /// and an empty ManagerTypes is returned when there is no xmlns.
        /// </summary>
        public static ManagerTypes GetManagerType(string xml)
        {
            Regex expression = new Regex("xmlns=\"(?<schemaPath>[\\w:/.-]*)\"");
            Match match = expression.Match(xml);
            if (match.Success && match.Groups["schemaPath"].Success)
            {
                string schemaPath = match.Groups["schemaPath"].Value;
                if (schemaPath.EndsWith(".xsd"))
                {
                    schemaPath = schemaPath.Remove(schemaPath.Length - 4, 4);
                }

                // The match is anchored at the end and takes word characters and dots, so it stops
                // at the last colon or slash.
                Regex regexLastName = new Regex(@"[\w.]*$");
                match = regexLastName.Match(schemaPath);
                if (match.Success)
                {
                    string typeName = match.Value;
                    Type managerType, schemaType;
                    managerType = Type.GetType("ZALVILIX." + typeName.Replace(".", "_") + "Manager");
                    schemaType = Type.GetType("ZALVILIX." + typeName.Replace(".", "_") + ".Document");
                    ManagerTypes managerTypes = new ManagerTypes
                    {
                        managerType = managerType,
                        schemaType = schemaType
                    };
                    return managerTypes;
                }
            }
            return new ManagerTypes();
        }

        public static string Serialize(object document)            
        {
            XmlSerializer serializer = new XmlSerializer(document.GetType());


            XDocument xdoc = new XDocument();
            
            using (var writer = xdoc.CreateWriter())
            {
                serializer.Serialize(writer, document);
                writer.Close();
                // Attributes with blank values are removed first, so that the next step can treat
                // their elements as having no attributes.
                xdoc.Descendants().Attributes().Where(a => string.IsNullOrWhiteSpace(a.Value)).Remove();
                // Removes elements whose only attributes are namespace declarations and whose text
                // is blank. An element without attributes also passes the All check, so empty,
                // attribute-free elements are removed from the output too.
                xdoc.Descendants().Where(e => e.Attributes().All(a => a.IsNamespaceDeclaration) && string.IsNullOrWhiteSpace(e.Value)).Remove();
                using (Utf8StringWriter textWriter = new Utf8StringWriter())
                {
                    xdoc.Save(textWriter);
                    return textWriter.ToString();
                }
            }
        }

        /// <summary>
        /// The XmlReader reads from the StringReader, and the finally block disposes the
        /// StringReader whether deserialization succeeds or throws.
        /// </summary>
        public static object Deserialize(string xml, Type type)
        {
            StringReader reader = null;
            try
            {
                XmlSerializer serializer = new XmlSerializer(type);
                reader = new StringReader(xml);
                return serializer.Deserialize(XmlReader.Create(reader));
            }
            finally
            {
                if (reader != null)
                {
                    reader.Dispose();
                }
            }
        }
    }
}

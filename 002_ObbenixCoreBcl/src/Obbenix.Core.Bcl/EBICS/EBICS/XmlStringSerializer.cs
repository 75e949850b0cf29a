using System.IO;
using System.Xml.Serialization;

namespace LanviRa.EBICS
{
    public static class XMLStringSerializer
    {
        public static string XmlSerializeToString(this object objectInstance)
        {
            var serializer = new XmlSerializer(objectInstance.GetType());
            var sb = new System.Text.StringBuilder();

            using (TextWriter writer = new StringWriter(sb))
            {
                serializer.Serialize(writer, objectInstance);
            }

            return sb.ToString();
        }

        /// <summary>
        /// Deserializes an xml string in a object
        /// </summary>
        /// <typeparam name="T">Type of object to generate</typeparam>
        /// <param name="objectData">Xml as string</param>
        public static T XmlDeserializeFromString<T>(string objectData)
        {
            return (T)XmlDeserializeFromString(objectData, typeof(T));
        }

        /// <summary>
        /// Deserializes an xml string in a object
        /// </summary>
        /// <param name="objectData">Xml as string</param>
        /// <param name="type">Type of object to generate</param>
        public static object XmlDeserializeFromString(string objectData, System.Type type)
        {
            var serializer = new XmlSerializer(type);
            object result;

            using (TextReader reader = new StringReader(objectData))
            {
                result = serializer.Deserialize(reader);
            }

            return result;
        }
    }
}

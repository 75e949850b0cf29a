using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using System.Xml;

namespace LanviRa
{
    /// <summary>
    /// Teilt eine heruntergeladene Datei, die mehrere XML-Dokumente hintereinander enthält (z.B. mehrere camt.053 einer
    /// Abholung), in die einzelnen Dokumente
    /// </summary>
    public static class XmlSplitterHelper
    {
        static readonly Regex Declaration = new Regex(@"^\s*<\?xml[^>]*\?>");

        public static string[] SplitXml(string content)
        {
            var documents = new List<string>();
            if (string.IsNullOrWhiteSpace(content))
                return documents.ToArray();

            var settings = new XmlReaderSettings
            {
                ConformanceLevel = ConformanceLevel.Fragment,
                IgnoreComments = true,
                IgnoreWhitespace = true,
                IgnoreProcessingInstructions = true
            };

            // jede XML-Deklaration beginnt ein Dokument; jedes Wurzelelement danach ist eines
            foreach (string part in Regex.Split(content, @"(?=<\?xml\s)"))
            {
                if (string.IsNullOrWhiteSpace(part))
                    continue;

                using (XmlReader reader = XmlReader.Create(new StringReader(Declaration.Replace(part, string.Empty)), settings))
                {
                    reader.MoveToContent();
                    while (!reader.EOF)
                    {
                        if (reader.NodeType == XmlNodeType.Element)
                            documents.Add(reader.ReadOuterXml());
                        else
                            reader.Read();
                    }
                }
            }

            return documents.ToArray();
        }
    }
}

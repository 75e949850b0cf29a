using System;
using System.Xml;
using System.Xml.Linq;


namespace ZALVILIX
{
    public class ReportDocumentManager : DocumentManager
    {
        private bool _isXML = false;

        public ReportDocumentManager(string content) : base()
        {
            this.Deserialize(content);
        }

        public override object Deserialize(string content)
        {
            // The flag is updated before the base parse runs, so it describes the most recent
            // content even if the base call throws.
            _isXML = IsXMLString(content);
            
            return base.Deserialize(content);
        }


        public bool IsXML{get{return _isXML;}}

        private bool IsXMLString(string input)
        {
            if (!string.IsNullOrWhiteSpace(input))
            {
                string trimmedInput = input.Trim();
                // This is a cheap first test: "  <a/> " trims to "<a/>", so it passes to the full
                // parse, while "abc" returns false without parsing.
                if (trimmedInput[0] == '<' && trimmedInput[trimmedInput.Length - 1] == '>')
                {
                    try
                    {
                        // The parsed element is thrown away; only whether parsing succeeds
                        // matters, and only an XmlException is turned into false.
                        XElement.Parse(input);
                        return true;
                    }
                    catch (XmlException)
                    {
                        return false;
                    }
                }
            }
            return false;
        }
    }
}

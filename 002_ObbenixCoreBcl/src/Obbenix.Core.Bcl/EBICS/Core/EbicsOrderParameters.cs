using System;
using System.Xml;

namespace LanviRa.EBICS
{
    /// <summary>
    /// Auftragsparameter StandardOrderParams (H004), wahlweise mit Zeitraum
    /// </summary>
    public class EbicsStandartParameters : IEbicsXmlItem
    {
        public EbicsStandartParameters()
        {
        }

        public EbicsStandartParameters(DateTime dateFrom, DateTime dateUntil)
        {
            DateFrom = dateFrom;
            DateUntil = dateUntil;
        }

        public DateTime? DateFrom { get; private set; }
        public DateTime? DateUntil { get; private set; }

        protected virtual string ElementName { get { return "StandardOrderParams"; } }

        public virtual XmlElement GenerateXml(XmlDocument xmlDocument, EbicsVersion version)
        {
            XmlElement element = CreateElement(xmlDocument, version, ElementName);
            AppendDateRange(element, version);
            return element;
        }

        protected void AppendDateRange(XmlElement parent, EbicsVersion version)
        {
            if (DateFrom == null || DateUntil == null)
                return;

            XmlElement range = CreateElement(parent.OwnerDocument, version, "DateRange");
            AppendText(range, version, "Start", DateFrom.Value.ToString("yyyy-MM-dd"));
            AppendText(range, version, "End", DateUntil.Value.ToString("yyyy-MM-dd"));
            parent.AppendChild(range);
        }

        protected static XmlElement CreateElement(XmlDocument doc, EbicsVersion version, string name)
        {
            return doc.CreateElement(name, Helper.GetAttribute<EbicsVersionAttribute>(version).Namespace);
        }

        protected static XmlElement AppendText(XmlElement parent, EbicsVersion version, string name, string text)
        {
            XmlElement element = CreateElement(parent.OwnerDocument, version, name);
            element.InnerText = text;
            parent.AppendChild(element);
            return element;
        }
    }

    /// <summary>
    /// Auftragsparameter GenericOrderParams (H004) ohne Parameter
    /// </summary>
    public class EbicsGenericParameters : EbicsStandartParameters
    {
        protected override string ElementName { get { return "GenericOrderParams"; } }
    }

    /// <summary>
    /// FDLOrderParams (H004): Zeitraum und Dateiformat
    /// </summary>
    public class FDLOrderParams : EbicsStandartParameters
    {
        public FDLOrderParams(DateTime dateFrom, DateTime dateUntil, string fileFormat, string countryCode)
            : base(dateFrom, dateUntil)
        {
            FileFormat = fileFormat;
            CountryCode = countryCode;
        }

        public string FileFormat { get; private set; }
        public string CountryCode { get; private set; }

        protected override string ElementName { get { return "FDLOrderParams"; } }

        public override XmlElement GenerateXml(XmlDocument xmlDocument, EbicsVersion version)
        {
            XmlElement element = base.GenerateXml(xmlDocument, version);
            XmlElement format = AppendText(element, version, "FileFormat", FileFormat);
            if (!string.IsNullOrEmpty(CountryCode))
                format.SetAttribute("CountryCode", CountryCode);
            return element;
        }
    }

    /// <summary>
    /// FULOrderParams (H004): Dateiformat
    /// </summary>
    public class FULOrderParams : EbicsStandartParameters
    {
        public FULOrderParams(string fileFormat, string countryCode)
        {
            FileFormat = fileFormat;
            CountryCode = countryCode;
        }

        public string FileFormat { get; private set; }
        public string CountryCode { get; private set; }

        protected override string ElementName { get { return "FULOrderParams"; } }

        public override XmlElement GenerateXml(XmlDocument xmlDocument, EbicsVersion version)
        {
            XmlElement element = CreateElement(xmlDocument, version, ElementName);
            XmlElement format = AppendText(element, version, "FileFormat", FileFormat);
            if (!string.IsNullOrEmpty(CountryCode))
                format.SetAttribute("CountryCode", CountryCode);
            return element;
        }
    }

    /// <summary>
    /// BTDOrderParams (H005): Dienst (BTF) und wahlweise Zeitraum
    /// </summary>
    public class BTDOrderParameters : EbicsStandartParameters
    {
        public BTDOrderParameters(ServiceParams serviceParams)
        {
            ServiceParams = serviceParams;
        }

        public BTDOrderParameters(ServiceParams serviceParams, DateTime dateFrom, DateTime dateUntil)
            : base(dateFrom, dateUntil)
        {
            ServiceParams = serviceParams;
        }

        public ServiceParams ServiceParams { get; private set; }

        protected override string ElementName { get { return "BTDOrderParams"; } }

        public override XmlElement GenerateXml(XmlDocument xmlDocument, EbicsVersion version)
        {
            XmlElement element = CreateElement(xmlDocument, version, ElementName);
            element.AppendChild(ServiceParams.GenerateXml(xmlDocument, version));
            AppendDateRange(element, version);
            return element;
        }
    }

    /// <summary>
    /// BTUOrderParams (H005): Dienst (BTF)
    /// </summary>
    public class BTUOrderParameters : EbicsStandartParameters
    {
        public BTUOrderParameters(ServiceParams serviceParams)
        {
            ServiceParams = serviceParams;
        }

        public ServiceParams ServiceParams { get; private set; }

        protected override string ElementName { get { return "BTUOrderParams"; } }

        public override XmlElement GenerateXml(XmlDocument xmlDocument, EbicsVersion version)
        {
            XmlElement element = CreateElement(xmlDocument, version, ElementName);
            element.AppendChild(ServiceParams.GenerateXml(xmlDocument, version));
            return element;
        }
    }

    /// <summary>
    /// Dienst einer BTF-Auftragsart (H005): Dienstname, Geltungsbereich, Option, Container, Meldung mit Version
    /// </summary>
    public class ServiceParams : IEbicsXmlItem
    {
        public ServiceParams()
        {
        }

        public ServiceParams(string serviceName, string scope, string serviceOption, string msgName, string msgVersion, string container)
        {
            ServiceName = serviceName;
            Scope = scope;
            ServiceOption = serviceOption;
            MsgName = msgName;
            MsgVersion = msgVersion;
            Container = container;
        }

        public string ServiceName { get; set; }
        public string Scope { get; set; }
        public string ServiceOption { get; set; }
        public string MsgName { get; set; }
        public string MsgVersion { get; set; }
        public string Container { get; set; }

        public XmlElement GenerateXml(XmlDocument xmlDocument, EbicsVersion version)
        {
            string nameSpace = Helper.GetAttribute<EbicsVersionAttribute>(version).Namespace;
            XmlElement service = xmlDocument.CreateElement("Service", nameSpace);
            Append(service, nameSpace, "ServiceName", ServiceName);
            Append(service, nameSpace, "Scope", Scope);
            Append(service, nameSpace, "ServiceOption", ServiceOption);
            if (!string.IsNullOrEmpty(Container))
            {
                XmlElement container = xmlDocument.CreateElement("Container", nameSpace);
                container.SetAttribute("containerType", Container);
                service.AppendChild(container);
            }
            XmlElement msgName = Append(service, nameSpace, "MsgName", MsgName);
            if (msgName != null && !string.IsNullOrEmpty(MsgVersion))
                msgName.SetAttribute("version", MsgVersion);
            return service;
        }

        private static XmlElement Append(XmlElement parent, string nameSpace, string name, string text)
        {
            if (string.IsNullOrEmpty(text))
                return null;
            XmlElement element = parent.OwnerDocument.CreateElement(name, nameSpace);
            element.InnerText = text;
            parent.AppendChild(element);
            return element;
        }
    }
}

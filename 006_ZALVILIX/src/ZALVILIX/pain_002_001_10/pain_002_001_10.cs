using System;
using System.Collections.Generic;
using System.Xml.Serialization;

// Schemaklassen pain_002_001_10: nur die Elemente, welche die Manager lesen oder schreiben,
// benannt wie die ISO-20022-Elemente (Typnamen und ItemChoiceType-Nummern wie xsd.exe).
namespace ZALVILIX.pain_002_001_10
{
    [XmlType(Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.002.001.10")]
    [XmlRoot("Document", Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.002.001.10", IsNullable = false)]
    public class Document
    {
        public Document()
        {
            CstmrPmtStsRpt = new CustomerPaymentStatusReportV10();
        }
        public CustomerPaymentStatusReportV10 CstmrPmtStsRpt { get; set; }
    }

    [XmlType(Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.002.001.10")]
    public class CustomerPaymentStatusReportV10
    {
        public CustomerPaymentStatusReportV10()
        {
            GrpHdr = new GroupHeader86();
            OrgnlGrpInfAndSts = new OriginalGroupHeader17();
            OrgnlPmtInfAndSts = new List<OriginalPaymentInstruction32>();
        }
        public GroupHeader86 GrpHdr { get; set; }
        public OriginalGroupHeader17 OrgnlGrpInfAndSts { get; set; }
        [XmlElement("OrgnlPmtInfAndSts")] public List<OriginalPaymentInstruction32> OrgnlPmtInfAndSts { get; set; }
    }

    [XmlType(Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.002.001.10")]
    public class GroupHeader86
    {
        public string MsgId { get; set; }
        public DateTime CreDtTm { get; set; }
    }

    [XmlType(Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.002.001.10")]
    public class OriginalGroupHeader17
    {
        public OriginalGroupHeader17()
        {
            StsRsnInf = new List<StatusReasonInformation12>();
        }
        public string OrgnlMsgId { get; set; }
        public string OrgnlMsgNmId { get; set; }
        public string GrpSts { get; set; }
        [XmlElement("StsRsnInf")] public List<StatusReasonInformation12> StsRsnInf { get; set; }
    }

    [XmlType(Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.002.001.10")]
    public class OriginalPaymentInstruction32
    {
        public OriginalPaymentInstruction32()
        {
            StsRsnInf = new List<StatusReasonInformation12>();
            TxInfAndSts = new List<PaymentTransaction105>();
        }
        public string OrgnlPmtInfId { get; set; }
        public string PmtInfSts { get; set; }
        [XmlElement("StsRsnInf")] public List<StatusReasonInformation12> StsRsnInf { get; set; }
        [XmlElement("TxInfAndSts")] public List<PaymentTransaction105> TxInfAndSts { get; set; }
    }

    [XmlType(Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.002.001.10")]
    public class PaymentTransaction105
    {
        public PaymentTransaction105()
        {
            StsRsnInf = new List<StatusReasonInformation12>();
        }
        public string OrgnlEndToEndId { get; set; }
        public string TxSts { get; set; }
        [XmlElement("StsRsnInf")] public List<StatusReasonInformation12> StsRsnInf { get; set; }
    }

    [XmlType(Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.002.001.10")]
    public class StatusReasonInformation12
    {
        public StatusReasonInformation12()
        {
            AddtlInf = new List<string>();
        }
        public StatusReason6Choice Rsn { get; set; }
        [XmlElement("AddtlInf")] public List<string> AddtlInf { get; set; }
    }

    [XmlType(Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.002.001.10")]
    public class StatusReason6Choice
    {
        [XmlElement("Cd", typeof(string))]
        [XmlElement("Prtry", typeof(string))]
        [XmlChoiceIdentifier("ItemElementName")]
        public string Item { get; set; }
        [XmlIgnore] public ItemChoiceType ItemElementName { get; set; }
    }

    [XmlType(IncludeInSchema = false, Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.002.001.10")]
    public enum ItemChoiceType { Cd, Prtry }
}

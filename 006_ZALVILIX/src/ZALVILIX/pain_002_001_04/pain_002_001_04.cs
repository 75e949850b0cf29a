using System;
using System.Collections.Generic;
using System.Xml.Serialization;

// Schemaklassen pain_002_001_04: nur die Elemente, welche die Manager lesen oder schreiben,
// benannt wie die ISO-20022-Elemente (Typnamen und ItemChoiceType-Nummern wie xsd.exe).
namespace ZALVILIX.pain_002_001_04
{
    [XmlType(Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.002.001.04")]
    [XmlRoot("Document", Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.002.001.04", IsNullable = false)]
    public class Document
    {
        public Document()
        {
            CstmrPmtStsRpt = new CustomerPaymentStatusReportV04();
        }
        public CustomerPaymentStatusReportV04 CstmrPmtStsRpt { get; set; }
    }

    [XmlType(Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.002.001.04")]
    public class CustomerPaymentStatusReportV04
    {
        public CustomerPaymentStatusReportV04()
        {
            GrpHdr = new GroupHeader52();
            OrgnlGrpInfAndSts = new OriginalGroupHeader1();
            OrgnlPmtInfAndSts = new List<OriginalPaymentInstruction1>();
        }
        public GroupHeader52 GrpHdr { get; set; }
        public OriginalGroupHeader1 OrgnlGrpInfAndSts { get; set; }
        [XmlElement("OrgnlPmtInfAndSts")] public List<OriginalPaymentInstruction1> OrgnlPmtInfAndSts { get; set; }
    }

    [XmlType(Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.002.001.04")]
    public class GroupHeader52
    {
        public string MsgId { get; set; }
        public DateTime CreDtTm { get; set; }
    }

    [XmlType(Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.002.001.04")]
    public class OriginalGroupHeader1
    {
        public OriginalGroupHeader1()
        {
            StsRsnInf = new List<StatusReasonInformation9>();
        }
        public string OrgnlMsgId { get; set; }
        public string OrgnlMsgNmId { get; set; }
        public TransactionGroupStatus3Code GrpSts { get; set; }
        [XmlIgnore] public bool GrpStsSpecified { get; set; }
        [XmlElement("StsRsnInf")] public List<StatusReasonInformation9> StsRsnInf { get; set; }
    }

    [XmlType(Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.002.001.04")]
    public class OriginalPaymentInstruction1
    {
        public OriginalPaymentInstruction1()
        {
            StsRsnInf = new List<StatusReasonInformation9>();
            TxInfAndSts = new List<PaymentTransaction39>();
        }
        public string OrgnlPmtInfId { get; set; }
        public TransactionGroupStatus3Code PmtInfSts { get; set; }
        [XmlIgnore] public bool PmtInfStsSpecified { get; set; }
        [XmlElement("StsRsnInf")] public List<StatusReasonInformation9> StsRsnInf { get; set; }
        [XmlElement("TxInfAndSts")] public List<PaymentTransaction39> TxInfAndSts { get; set; }
    }

    [XmlType(Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.002.001.04")]
    public class PaymentTransaction39
    {
        public PaymentTransaction39()
        {
            StsRsnInf = new List<StatusReasonInformation9>();
        }
        public string OrgnlEndToEndId { get; set; }
        public TransactionIndividualStatus3Code TxSts { get; set; }
        [XmlIgnore] public bool TxStsSpecified { get; set; }
        [XmlElement("StsRsnInf")] public List<StatusReasonInformation9> StsRsnInf { get; set; }
    }

    [XmlType(Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.002.001.04")]
    public class StatusReasonInformation9
    {
        public StatusReasonInformation9()
        {
            AddtlInf = new List<string>();
        }
        public StatusReason6Choice Rsn { get; set; }
        [XmlElement("AddtlInf")] public List<string> AddtlInf { get; set; }
    }

    [XmlType(Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.002.001.04")]
    public class StatusReason6Choice
    {
        [XmlElement("Cd", typeof(string))]
        [XmlElement("Prtry", typeof(string))]
        [XmlChoiceIdentifier("ItemElementName")]
        public string Item { get; set; }
        [XmlIgnore] public ItemChoiceType ItemElementName { get; set; }
    }

    [XmlType(IncludeInSchema = false, Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.002.001.04")]
    public enum ItemChoiceType { Cd, Prtry }

    [XmlType(Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.002.001.04")]
    public enum TransactionGroupStatus3Code { ACTC, RCVD, PART, RJCT, PDNG, ACCP, ACSP, ACSC, ACWC }

    [XmlType(Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.002.001.04")]
    public enum TransactionIndividualStatus3Code { ACTC, RJCT, PDNG, ACCP, ACSP, ACSC, ACWC }
}

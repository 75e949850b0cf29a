using System;
using System.Collections.Generic;
using System.Xml.Serialization;

// Schemaklassen pain_002_001_03_ch_02: nur die Elemente, welche die Manager lesen oder schreiben,
// benannt wie die ISO-20022-Elemente (Typnamen und ItemChoiceType-Nummern wie xsd.exe).
namespace ZALVILIX.pain_002_001_03_ch_02
{
    [XmlType(Namespace = "http://www.six-interbank-clearing.com/de/pain.002.001.03.ch.02.xsd")]
    [XmlRoot("Document", Namespace = "http://www.six-interbank-clearing.com/de/pain.002.001.03.ch.02.xsd", IsNullable = false)]
    public class Document
    {
        public Document()
        {
            CstmrPmtStsRpt = new CustomerPaymentStatusReportV03();
        }
        public CustomerPaymentStatusReportV03 CstmrPmtStsRpt { get; set; }
    }

    [XmlType(Namespace = "http://www.six-interbank-clearing.com/de/pain.002.001.03.ch.02.xsd")]
    public class CustomerPaymentStatusReportV03
    {
        public CustomerPaymentStatusReportV03()
        {
            GrpHdr = new GroupHeader36();
            OrgnlGrpInfAndSts = new OriginalGroupInformation20();
            OrgnlPmtInfAndSts = new List<OriginalPaymentInformation1>();
        }
        public GroupHeader36 GrpHdr { get; set; }
        public OriginalGroupInformation20 OrgnlGrpInfAndSts { get; set; }
        [XmlElement("OrgnlPmtInfAndSts")] public List<OriginalPaymentInformation1> OrgnlPmtInfAndSts { get; set; }
    }

    [XmlType(Namespace = "http://www.six-interbank-clearing.com/de/pain.002.001.03.ch.02.xsd")]
    public class GroupHeader36
    {
        public string MsgId { get; set; }
        public DateTime CreDtTm { get; set; }
    }

    [XmlType(Namespace = "http://www.six-interbank-clearing.com/de/pain.002.001.03.ch.02.xsd")]
    public class OriginalGroupInformation20
    {
        public OriginalGroupInformation20()
        {
            StsRsnInf = new List<StatusReasonInformation8>();
        }
        public string OrgnlMsgId { get; set; }
        public string OrgnlMsgNmId { get; set; }
        public TransactionGroupStatus3Code GrpSts { get; set; }
        [XmlIgnore] public bool GrpStsSpecified { get; set; }
        [XmlElement("StsRsnInf")] public List<StatusReasonInformation8> StsRsnInf { get; set; }
    }

    [XmlType(Namespace = "http://www.six-interbank-clearing.com/de/pain.002.001.03.ch.02.xsd")]
    public class OriginalPaymentInformation1
    {
        public OriginalPaymentInformation1()
        {
            StsRsnInf = new List<StatusReasonInformation8>();
            TxInfAndSts = new List<PaymentTransaction25>();
        }
        public string OrgnlPmtInfId { get; set; }
        public TransactionGroupStatus3Code PmtInfSts { get; set; }
        [XmlIgnore] public bool PmtInfStsSpecified { get; set; }
        [XmlElement("StsRsnInf")] public List<StatusReasonInformation8> StsRsnInf { get; set; }
        [XmlElement("TxInfAndSts")] public List<PaymentTransaction25> TxInfAndSts { get; set; }
    }

    [XmlType(Namespace = "http://www.six-interbank-clearing.com/de/pain.002.001.03.ch.02.xsd")]
    public class PaymentTransaction25
    {
        public PaymentTransaction25()
        {
            StsRsnInf = new List<StatusReasonInformation8>();
        }
        public string OrgnlEndToEndId { get; set; }
        public TransactionIndividualStatus3Code TxSts { get; set; }
        [XmlIgnore] public bool TxStsSpecified { get; set; }
        [XmlElement("StsRsnInf")] public List<StatusReasonInformation8> StsRsnInf { get; set; }
    }

    [XmlType(Namespace = "http://www.six-interbank-clearing.com/de/pain.002.001.03.ch.02.xsd")]
    public class StatusReasonInformation8
    {
        public StatusReasonInformation8()
        {
            AddtlInf = new List<string>();
        }
        public StatusReason6Choice Rsn { get; set; }
        [XmlElement("AddtlInf")] public List<string> AddtlInf { get; set; }
    }

    [XmlType(Namespace = "http://www.six-interbank-clearing.com/de/pain.002.001.03.ch.02.xsd")]
    public class StatusReason6Choice
    {
        [XmlElement("Cd", typeof(string))]
        [XmlElement("Prtry", typeof(string))]
        [XmlChoiceIdentifier("ItemElementName")]
        public string Item { get; set; }
        [XmlIgnore] public ItemChoiceType ItemElementName { get; set; }
    }

    [XmlType(IncludeInSchema = false, Namespace = "http://www.six-interbank-clearing.com/de/pain.002.001.03.ch.02.xsd")]
    public enum ItemChoiceType { Cd, Prtry }

    [XmlType(Namespace = "http://www.six-interbank-clearing.com/de/pain.002.001.03.ch.02.xsd")]
    public enum TransactionGroupStatus3Code { ACTC, RCVD, PART, RJCT, PDNG, ACCP, ACSP, ACSC, ACWC }

    [XmlType(Namespace = "http://www.six-interbank-clearing.com/de/pain.002.001.03.ch.02.xsd")]
    public enum TransactionIndividualStatus3Code { ACTC, RJCT, PDNG, ACCP, ACSP, ACSC, ACWC }
}

using System;
using System.Collections.Generic;
using System.Xml.Serialization;

// Schemaklassen pain_001_001_09: nur die Elemente, welche die Manager lesen oder schreiben,
// benannt wie die ISO-20022-Elemente (Typnamen und ItemChoiceType-Nummern wie xsd.exe).
namespace ZALVILIX.pain_001_001_09
{
    [XmlType(Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.001.001.09")]
    [XmlRoot("Document", Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.001.001.09", IsNullable = false)]
    public class Document
    {
        public Document()
        {
            CstmrCdtTrfInitn = new CustomerCreditTransferInitiationV09();
        }
        public CustomerCreditTransferInitiationV09 CstmrCdtTrfInitn { get; set; }
    }

    [XmlType(Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.001.001.09")]
    public class CustomerCreditTransferInitiationV09
    {
        public CustomerCreditTransferInitiationV09()
        {
            GrpHdr = new GroupHeader85();
            PmtInf = new List<PaymentInstruction30>();
        }
        public GroupHeader85 GrpHdr { get; set; }
        [XmlElement("PmtInf")] public List<PaymentInstruction30> PmtInf { get; set; }
    }

    [XmlType(Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.001.001.09")]
    public class GroupHeader85
    {
        public GroupHeader85()
        {
            InitgPty = new PartyIdentification135();
        }
        public string MsgId { get; set; }
        public DateTime CreDtTm { get; set; }
        public string NbOfTxs { get; set; }
        public decimal CtrlSum { get; set; }
        [XmlIgnore] public bool CtrlSumSpecified { get; set; }
        public PartyIdentification135 InitgPty { get; set; }
    }

    [XmlType(Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.001.001.09")]
    public class PartyIdentification135
    {
        public PartyIdentification135()
        {
            PstlAdr = new PostalAddress24();
            CtctDtls = new Contact4();
        }
        public string Nm { get; set; }
        public PostalAddress24 PstlAdr { get; set; }
        public Contact4 CtctDtls { get; set; }
    }

    [XmlType(Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.001.001.09")]
    public class Contact4
    {
        public Contact4()
        {
            Othr = new List<OtherContact1>();
        }
        [XmlElement("Othr")] public List<OtherContact1> Othr { get; set; }
    }

    [XmlType(Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.001.001.09")]
    public class OtherContact1
    {
        public string ChanlTp { get; set; }
        public string Id { get; set; }
    }

    [XmlType(Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.001.001.09")]
    public class PostalAddress24
    {
        public PostalAddress24()
        {
            AdrLine = new List<string>();
        }
        public string StrtNm { get; set; }
        public string BldgNb { get; set; }
        public string PstCd { get; set; }
        public string TwnNm { get; set; }
        public string Ctry { get; set; }
        [XmlElement("AdrLine")] public List<string> AdrLine { get; set; }
    }

    [XmlType(Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.001.001.09")]
    public class PaymentTypeInformation26
    {
        public PaymentTypeInformation26()
        {
            SvcLvl = new List<ServiceLevel8Choice>();
            LclInstrm = new LocalInstrument2Choice();
        }
        public Priority2Code InstrPrty { get; set; }
        [XmlIgnore] public bool InstrPrtySpecified { get; set; }
        [XmlElement("SvcLvl")] public List<ServiceLevel8Choice> SvcLvl { get; set; }
        public LocalInstrument2Choice LclInstrm { get; set; }
    }

    [XmlType(Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.001.001.09")]
    public class ServiceLevel8Choice
    {
        [XmlElement("Cd", typeof(string))]
        [XmlElement("Prtry", typeof(string))]
        [XmlChoiceIdentifier("ItemElementName")]
        public string Item { get; set; }
        [XmlIgnore] public ItemChoiceType4 ItemElementName { get; set; }
    }

    [XmlType(Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.001.001.09")]
    public class LocalInstrument2Choice
    {
        [XmlElement("Cd", typeof(string))]
        [XmlElement("Prtry", typeof(string))]
        [XmlChoiceIdentifier("ItemElementName")]
        public string Item { get; set; }
        [XmlIgnore] public ItemChoiceType5 ItemElementName { get; set; }
    }

    [XmlType(Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.001.001.09")]
    public class BranchAndFinancialInstitutionIdentification6
    {
        public BranchAndFinancialInstitutionIdentification6()
        {
            FinInstnId = new FinancialInstitutionIdentification18();
        }
        public FinancialInstitutionIdentification18 FinInstnId { get; set; }
    }

    [XmlType(Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.001.001.09")]
    public class FinancialInstitutionIdentification18
    {
        public FinancialInstitutionIdentification18()
        {
            ClrSysMmbId = new ClearingSystemMemberIdentification2();
            PstlAdr = new PostalAddress24();
            Othr = new GenericFinancialIdentification1();
        }
        public string BICFI { get; set; }
        public ClearingSystemMemberIdentification2 ClrSysMmbId { get; set; }
        public string Nm { get; set; }
        public PostalAddress24 PstlAdr { get; set; }
        public GenericFinancialIdentification1 Othr { get; set; }
    }

    [XmlType(Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.001.001.09")]
    public class ClearingSystemMemberIdentification2
    {
        public ClearingSystemMemberIdentification2()
        {
            ClrSysId = new ClearingSystemIdentification2Choice();
        }
        public ClearingSystemIdentification2Choice ClrSysId { get; set; }
        public string MmbId { get; set; }
    }

    [XmlType(Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.001.001.09")]
    public class ClearingSystemIdentification2Choice
    {
        [XmlElement("Cd", typeof(string))]
        [XmlElement("Prtry", typeof(string))]
        [XmlChoiceIdentifier("ItemElementName")]
        public string Item { get; set; }
        [XmlIgnore] public ItemChoiceType ItemElementName { get; set; }
    }

    [XmlType(Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.001.001.09")]
    public class CreditTransferTransaction34
    {
        public CreditTransferTransaction34()
        {
            PmtId = new PaymentIdentification6();
            PmtTpInf = new PaymentTypeInformation26();
            Amt = new AmountType4Choice();
            CdtrAgt = new BranchAndFinancialInstitutionIdentification6();
            Cdtr = new PartyIdentification135();
            CdtrAcct = new CashAccount38();
            UltmtCdtr = new PartyIdentification135();
            RmtInf = new RemittanceInformation16();
        }
        public PaymentIdentification6 PmtId { get; set; }
        public PaymentTypeInformation26 PmtTpInf { get; set; }
        public AmountType4Choice Amt { get; set; }
        public ChargeBearerType1Code ChrgBr { get; set; }
        [XmlIgnore] public bool ChrgBrSpecified { get; set; }
        public BranchAndFinancialInstitutionIdentification6 CdtrAgt { get; set; }
        public PartyIdentification135 Cdtr { get; set; }
        public CashAccount38 CdtrAcct { get; set; }
        public PartyIdentification135 UltmtCdtr { get; set; }
        public RemittanceInformation16 RmtInf { get; set; }
    }

    [XmlType(Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.001.001.09")]
    public class PaymentIdentification6
    {
        public string InstrId { get; set; }
        public string EndToEndId { get; set; }
        public string UETR { get; set; }
    }

    [XmlType(Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.001.001.09")]
    public class AmountType4Choice
    {
        [XmlElement("InstdAmt", typeof(ActiveOrHistoricCurrencyAndAmount))] public ActiveOrHistoricCurrencyAndAmount Item { get; set; }
    }

    [XmlType(Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.001.001.09")]
    public class ActiveOrHistoricCurrencyAndAmount
    {
        [XmlAttribute] public string Ccy { get; set; }
        [XmlText] public decimal Value { get; set; }
    }

    [XmlType(Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.001.001.09")]
    public class RemittanceInformation16
    {
        public RemittanceInformation16()
        {
            Ustrd = new List<string>();
            Strd = new List<StructuredRemittanceInformation16>();
        }
        [XmlElement("Ustrd")] public List<string> Ustrd { get; set; }
        [XmlElement("Strd")] public List<StructuredRemittanceInformation16> Strd { get; set; }
    }

    [XmlType(Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.001.001.09")]
    public class StructuredRemittanceInformation16
    {
        public StructuredRemittanceInformation16()
        {
            RfrdDocInf = new List<ReferredDocumentInformation7>();
            CdtrRefInf = new CreditorReferenceInformation2();
        }
        [XmlElement("RfrdDocInf")] public List<ReferredDocumentInformation7> RfrdDocInf { get; set; }
        public CreditorReferenceInformation2 CdtrRefInf { get; set; }
    }

    [XmlType(Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.001.001.09")]
    public class ReferredDocumentInformation7
    {
        public ReferredDocumentInformation7()
        {
            Tp = new ReferredDocumentType4();
        }
        public ReferredDocumentType4 Tp { get; set; }
        public string Nb { get; set; }
        [XmlElement(DataType="date")] public DateTime RltdDt { get; set; }
        [XmlIgnore] public bool RltdDtSpecified { get; set; }
    }

    [XmlType(Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.001.001.09")]
    public class ReferredDocumentType4
    {
        public ReferredDocumentType4()
        {
            CdOrPrtry = new ReferredDocumentType3Choice();
        }
        public ReferredDocumentType3Choice CdOrPrtry { get; set; }
    }

    [XmlType(Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.001.001.09")]
    public class ReferredDocumentType3Choice
    {
        [XmlElement("Cd", typeof(DocumentType6Code))]
        [XmlElement("Prtry", typeof(string))]
        public object Item { get; set; }
    }

    [XmlType(Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.001.001.09")]
    public class CreditorReferenceInformation2
    {
        public CreditorReferenceInformation2()
        {
            Tp = new CreditorReferenceType2();
        }
        public CreditorReferenceType2 Tp { get; set; }
        public string Ref { get; set; }
    }

    [XmlType(Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.001.001.09")]
    public class CreditorReferenceType2
    {
        public CreditorReferenceType2()
        {
            CdOrPrtry = new CreditorReferenceType1Choice();
        }
        public CreditorReferenceType1Choice CdOrPrtry { get; set; }
    }

    [XmlType(Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.001.001.09")]
    public class CreditorReferenceType1Choice
    {
        [XmlElement("Cd", typeof(DocumentType3Code))]
        [XmlElement("Prtry", typeof(string))]
        public object Item { get; set; }
    }

    [XmlType(Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.001.001.09")]
    public enum PaymentMethod3Code { CHK, TRF, TRA }

    [XmlType(Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.001.001.09")]
    public enum Priority2Code { HIGH, NORM }

    [XmlType(Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.001.001.09")]
    public enum ChargeBearerType1Code { DEBT, CRED, SHAR, SLEV }

    [XmlType(Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.001.001.09")]
    public enum DocumentType3Code { RADM, RPIN, FXDR, DISP, PUOR, SCOR }

    [XmlType(Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.001.001.09")]
    public enum DocumentType6Code { MSIN, CNFA, DNFA, CINV, CREN, DEBN, HIRI, SBIN, CMCN, SOAC, DISP, BOLD, VCHR, AROI, TSUT, PUOR }

    [XmlType(IncludeInSchema = false, Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.001.001.09")]
    public enum ItemChoiceType { Cd, Prtry }

    [XmlType(IncludeInSchema = false, Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.001.001.09")]
    public enum ItemChoiceType3 { Cd, Prtry }

    [XmlType(IncludeInSchema = false, Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.001.001.09")]
    public enum ItemChoiceType4 { Cd, Prtry }

    [XmlType(IncludeInSchema = false, Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.001.001.09")]
    public enum ItemChoiceType5 { Cd, Prtry }

    [XmlType(IncludeInSchema = false, Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.001.001.09")]
    public enum ItemChoiceType7 { Dt, DtTm }

    [XmlType(IncludeInSchema = false, Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.001.001.09")]
    public enum ItemChoiceType8 { Cd, Prtry }

    [XmlType(IncludeInSchema = false, Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.001.001.09")]
    public enum ItemChoiceType9 { Cd, Prtry }

    [XmlType(IncludeInSchema = false, Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.001.001.09")]
    public enum ItemChoiceType10 { Cd, Prtry }
}

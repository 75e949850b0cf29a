using System;
using System.Collections.Generic;
using System.Xml.Serialization;

// Schemaklassen pain_001_001_04: nur die Elemente, welche die Manager lesen oder schreiben,
// benannt wie die ISO-20022-Elemente (Typnamen und ItemChoiceType-Nummern wie xsd.exe).
namespace ZALVILIX.pain_001_001_04
{
    [XmlType(Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.001.001.04")]
    public class SupplementaryData1
    {
    }

    [XmlType(Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.001.001.04")]
    public class GroupHeader48
    {
        public GroupHeader48()
        {
            InitgPty = new PartyIdentification43();
        }
        public string MsgId { get; set; }
        public DateTime CreDtTm { get; set; }
        public string NbOfTxs { get; set; }
        public decimal CtrlSum { get; set; }
        [XmlIgnore] public bool CtrlSumSpecified { get; set; }
        public PartyIdentification43 InitgPty { get; set; }
    }

    [XmlType(Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.001.001.04")]
    public class PartyIdentification43
    {
        public PartyIdentification43()
        {
            PstlAdr = new PostalAddress6();
            CtctDtls = new ContactDetails2();
        }
        public string Nm { get; set; }
        public PostalAddress6 PstlAdr { get; set; }
        public ContactDetails2 CtctDtls { get; set; }
    }

    [XmlType(Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.001.001.04")]
    public class ContactDetails2
    {
        public string Nm { get; set; }
        public string Othr { get; set; }
    }

    [XmlType(Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.001.001.04")]
    public class PostalAddress6
    {
        public PostalAddress6()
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

    [XmlType(Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.001.001.04")]
    public class PaymentInstruction6
    {
        public PaymentInstruction6()
        {
            PmtTpInf = new PaymentTypeInformation19();
            Dbtr = new PartyIdentification43();
            DbtrAcct = new CashAccount24();
            DbtrAgt = new BranchAndFinancialInstitutionIdentification5();
            CdtTrfTxInf = new List<CreditTransferTransaction6>();
        }
        public string PmtInfId { get; set; }
        public PaymentMethod3Code PmtMtd { get; set; }
        public bool BtchBookg { get; set; }
        [XmlIgnore] public bool BtchBookgSpecified { get; set; }
        public PaymentTypeInformation19 PmtTpInf { get; set; }
        [XmlElement(DataType="date")] public DateTime ReqdExctnDt { get; set; }
        public PartyIdentification43 Dbtr { get; set; }
        public CashAccount24 DbtrAcct { get; set; }
        public BranchAndFinancialInstitutionIdentification5 DbtrAgt { get; set; }
        public ChargeBearerType1Code ChrgBr { get; set; }
        [XmlIgnore] public bool ChrgBrSpecified { get; set; }
        [XmlElement("CdtTrfTxInf")] public List<CreditTransferTransaction6> CdtTrfTxInf { get; set; }
    }

    [XmlType(Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.001.001.04")]
    public class PaymentTypeInformation19
    {
        public PaymentTypeInformation19()
        {
            SvcLvl = new ServiceLevel8Choice();
            LclInstrm = new LocalInstrument2Choice();
        }
        public Priority2Code InstrPrty { get; set; }
        [XmlIgnore] public bool InstrPrtySpecified { get; set; }
        public ServiceLevel8Choice SvcLvl { get; set; }
        public LocalInstrument2Choice LclInstrm { get; set; }
    }

    [XmlType(Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.001.001.04")]
    public class ServiceLevel8Choice
    {
        [XmlElement("Cd", typeof(string))]
        [XmlElement("Prtry", typeof(string))]
        [XmlChoiceIdentifier("ItemElementName")]
        public string Item { get; set; }
        [XmlIgnore] public ItemChoiceType1 ItemElementName { get; set; }
    }

    [XmlType(Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.001.001.04")]
    public class LocalInstrument2Choice
    {
        [XmlElement("Cd", typeof(string))]
        [XmlElement("Prtry", typeof(string))]
        [XmlChoiceIdentifier("ItemElementName")]
        public string Item { get; set; }
        [XmlIgnore] public ItemChoiceType2 ItemElementName { get; set; }
    }

    [XmlType(Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.001.001.04")]
    public class CashAccount24
    {
        public CashAccount24()
        {
            Id = new AccountIdentification4Choice();
            Tp = new CashAccountType2Choice();
        }
        public AccountIdentification4Choice Id { get; set; }
        public CashAccountType2Choice Tp { get; set; }
    }

    [XmlType(Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.001.001.04")]
    public class AccountIdentification4Choice
    {
        [XmlElement("IBAN", typeof(string))]
        [XmlElement("Othr", typeof(GenericAccountIdentification1))]
        public object Item { get; set; }
    }

    [XmlType(Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.001.001.04")]
    public class GenericAccountIdentification1
    {
        public string Id { get; set; }
    }

    [XmlType(Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.001.001.04")]
    public class CashAccountType2Choice
    {
        [XmlElement("Cd", typeof(string))]
        [XmlElement("Prtry", typeof(string))]
        [XmlChoiceIdentifier("ItemElementName")]
        public string Item { get; set; }
        [XmlIgnore] public ItemChoiceType3 ItemElementName { get; set; }
    }

    [XmlType(Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.001.001.04")]
    public class BranchAndFinancialInstitutionIdentification5
    {
        public BranchAndFinancialInstitutionIdentification5()
        {
            FinInstnId = new FinancialInstitutionIdentification8();
        }
        public FinancialInstitutionIdentification8 FinInstnId { get; set; }
    }

    [XmlType(Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.001.001.04")]
    public class FinancialInstitutionIdentification8
    {
        public FinancialInstitutionIdentification8()
        {
            ClrSysMmbId = new ClearingSystemMemberIdentification2();
            PstlAdr = new PostalAddress6();
            Othr = new GenericFinancialIdentification1();
        }
        public string BICFI { get; set; }
        public ClearingSystemMemberIdentification2 ClrSysMmbId { get; set; }
        public string Nm { get; set; }
        public PostalAddress6 PstlAdr { get; set; }
        public GenericFinancialIdentification1 Othr { get; set; }
    }

    [XmlType(Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.001.001.04")]
    public class GenericFinancialIdentification1
    {
        public string Id { get; set; }
    }

    [XmlType(Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.001.001.04")]
    public class ClearingSystemMemberIdentification2
    {
        public ClearingSystemMemberIdentification2()
        {
            ClrSysId = new ClearingSystemIdentification2Choice();
        }
        public ClearingSystemIdentification2Choice ClrSysId { get; set; }
        public string MmbId { get; set; }
    }

    [XmlType(Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.001.001.04")]
    public class ClearingSystemIdentification2Choice
    {
        [XmlElement("Cd", typeof(string))]
        [XmlElement("Prtry", typeof(string))]
        [XmlChoiceIdentifier("ItemElementName")]
        public string Item { get; set; }
        [XmlIgnore] public ItemChoiceType ItemElementName { get; set; }
    }

    [XmlType(Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.001.001.04")]
    public class CreditTransferTransaction6
    {
        public CreditTransferTransaction6()
        {
            PmtId = new PaymentIdentification1();
            PmtTpInf = new PaymentTypeInformation19();
            Amt = new AmountType3Choice();
            CdtrAgt = new BranchAndFinancialInstitutionIdentification5();
            Cdtr = new PartyIdentification43();
            CdtrAcct = new CashAccount24();
            UltmtCdtr = new PartyIdentification43();
            RmtInf = new RemittanceInformation7();
        }
        public PaymentIdentification1 PmtId { get; set; }
        public PaymentTypeInformation19 PmtTpInf { get; set; }
        public AmountType3Choice Amt { get; set; }
        public ChargeBearerType1Code ChrgBr { get; set; }
        [XmlIgnore] public bool ChrgBrSpecified { get; set; }
        public BranchAndFinancialInstitutionIdentification5 CdtrAgt { get; set; }
        public PartyIdentification43 Cdtr { get; set; }
        public CashAccount24 CdtrAcct { get; set; }
        public PartyIdentification43 UltmtCdtr { get; set; }
        public RemittanceInformation7 RmtInf { get; set; }
    }

    [XmlType(Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.001.001.04")]
    public class PaymentIdentification1
    {
        public string InstrId { get; set; }
        public string EndToEndId { get; set; }
    }

    [XmlType(Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.001.001.04")]
    public class AmountType3Choice
    {
        [XmlElement("InstdAmt", typeof(ActiveOrHistoricCurrencyAndAmount))] public ActiveOrHistoricCurrencyAndAmount Item { get; set; }
    }

    [XmlType(Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.001.001.04")]
    public class ActiveOrHistoricCurrencyAndAmount
    {
        [XmlAttribute] public string Ccy { get; set; }
        [XmlText] public decimal Value { get; set; }
    }

    [XmlType(Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.001.001.04")]
    public class RemittanceInformation7
    {
        public RemittanceInformation7()
        {
            Ustrd = new List<string>();
            Strd = new List<StructuredRemittanceInformation9>();
        }
        [XmlElement("Ustrd")] public List<string> Ustrd { get; set; }
        [XmlElement("Strd")] public List<StructuredRemittanceInformation9> Strd { get; set; }
    }

    [XmlType(Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.001.001.04")]
    public class StructuredRemittanceInformation9
    {
        public StructuredRemittanceInformation9()
        {
            RfrdDocInf = new List<ReferredDocumentInformation3>();
            CdtrRefInf = new CreditorReferenceInformation2();
        }
        [XmlElement("RfrdDocInf")] public List<ReferredDocumentInformation3> RfrdDocInf { get; set; }
        public CreditorReferenceInformation2 CdtrRefInf { get; set; }
    }

    [XmlType(Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.001.001.04")]
    public class ReferredDocumentInformation3
    {
        public ReferredDocumentInformation3()
        {
            Tp = new ReferredDocumentType2();
        }
        public ReferredDocumentType2 Tp { get; set; }
        public string Nb { get; set; }
        [XmlElement(DataType="date")] public DateTime RltdDt { get; set; }
        [XmlIgnore] public bool RltdDtSpecified { get; set; }
    }

    [XmlType(Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.001.001.04")]
    public class ReferredDocumentType2
    {
        public ReferredDocumentType2()
        {
            CdOrPrtry = new ReferredDocumentType1Choice();
        }
        public ReferredDocumentType1Choice CdOrPrtry { get; set; }
    }

    [XmlType(Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.001.001.04")]
    public class ReferredDocumentType1Choice
    {
        [XmlElement("Cd", typeof(DocumentType5Code))]
        [XmlElement("Prtry", typeof(string))]
        public object Item { get; set; }
    }

    [XmlType(Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.001.001.04")]
    public class CreditorReferenceInformation2
    {
        public CreditorReferenceInformation2()
        {
            Tp = new CreditorReferenceType2();
        }
        public CreditorReferenceType2 Tp { get; set; }
        public string Ref { get; set; }
    }

    [XmlType(Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.001.001.04")]
    public class CreditorReferenceType2
    {
        public CreditorReferenceType2()
        {
            CdOrPrtry = new CreditorReferenceType1Choice();
        }
        public CreditorReferenceType1Choice CdOrPrtry { get; set; }
    }

    [XmlType(Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.001.001.04")]
    public class CreditorReferenceType1Choice
    {
        [XmlElement("Cd", typeof(DocumentType3Code))]
        [XmlElement("Prtry", typeof(string))]
        public object Item { get; set; }
    }

    [XmlType(Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.001.001.04")]
    public enum PaymentMethod3Code { CHK, TRF, TRA }

    [XmlType(Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.001.001.04")]
    public enum Priority2Code { HIGH, NORM }

    [XmlType(Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.001.001.04")]
    public enum ChargeBearerType1Code { DEBT, CRED, SHAR, SLEV }

    [XmlType(Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.001.001.04")]
    public enum DocumentType3Code { RADM, RPIN, FXDR, DISP, PUOR, SCOR }

    [XmlType(Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.001.001.04")]
    public enum DocumentType5Code { MSIN, CNFA, DNFA, CINV, CREN, DEBN, HIRI, SBIN, CMCN, SOAC, DISP, BOLD, VCHR, AROI, TSUT }

    [XmlType(IncludeInSchema = false, Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.001.001.04")]
    public enum ItemChoiceType { Cd, Prtry }

    [XmlType(IncludeInSchema = false, Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.001.001.04")]
    public enum ItemChoiceType1 { Cd, Prtry }

    [XmlType(IncludeInSchema = false, Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.001.001.04")]
    public enum ItemChoiceType2 { Cd, Prtry }

    [XmlType(IncludeInSchema = false, Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.001.001.04")]
    public enum ItemChoiceType3 { Cd, Prtry }
}

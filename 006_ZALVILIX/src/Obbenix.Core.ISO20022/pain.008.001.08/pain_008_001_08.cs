using System;
using System.Collections.Generic;
using System.Xml.Serialization;

// Schemaklassen pain_008_001_08: nur die Elemente, welche die Manager lesen oder schreiben,
// benannt wie die ISO-20022-Elemente (Typnamen und ItemChoiceType-Nummern wie xsd.exe).
namespace ZALVILIX.pain_008_001_08
{
    [XmlType(Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.008.001.08")]
    [XmlRoot("Document", Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.008.001.08", IsNullable = false)]
    public class Document
    {
        public Document()
        {
            CstmrDrctDbtInitn = new CustomerDirectDebitInitiationV08();
        }
        public CustomerDirectDebitInitiationV08 CstmrDrctDbtInitn { get; set; }
    }

    [XmlType(Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.008.001.08")]
    public class CustomerDirectDebitInitiationV08
    {
        public CustomerDirectDebitInitiationV08()
        {
            GrpHdr = new GroupHeader83();
            PmtInf = new List<PaymentInstruction29>();
        }
        public GroupHeader83 GrpHdr { get; set; }
        [XmlElement("PmtInf")] public List<PaymentInstruction29> PmtInf { get; set; }
    }

    [XmlType(Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.008.001.08")]
    public class GroupHeader83
    {
        public GroupHeader83()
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

    [XmlType(Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.008.001.08")]
    public class PartyIdentification135
    {
        public PartyIdentification135()
        {
            PstlAdr = new PostalAddress24();
            Id = new Party38Choice();
            CtctDtls = new ContactDetails2();
        }
        public string Nm { get; set; }
        public PostalAddress24 PstlAdr { get; set; }
        public Party38Choice Id { get; set; }
        public ContactDetails2 CtctDtls { get; set; }
    }

    [XmlType(Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.008.001.08")]
    public class ContactDetails2
    {
        public string Nm { get; set; }
        public string Othr { get; set; }
    }

    [XmlType(Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.008.001.08")]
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

    [XmlType(Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.008.001.08")]
    public class Party38Choice
    {
        [XmlElement("OrgId", typeof(OrganisationIdentification29))]
        [XmlElement("PrvtId", typeof(PersonIdentification13))]
        public object Item { get; set; }
    }

    [XmlType(Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.008.001.08")]
    public class OrganisationIdentification29
    {
        public GenericOrganisationIdentification1 Othr { get; set; }
    }

    [XmlType(Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.008.001.08")]
    public class GenericOrganisationIdentification1
    {
        public string Id { get; set; }
    }

    [XmlType(Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.008.001.08")]
    public class PersonIdentification13
    {
        public PersonIdentification13()
        {
            Othr = new GenericPersonIdentification1();
        }
        public GenericPersonIdentification1 Othr { get; set; }
    }

    [XmlType(Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.008.001.08")]
    public class GenericPersonIdentification1
    {
        public GenericPersonIdentification1()
        {
            SchmeNm = new PersonIdentificationSchemeName1Choice();
        }
        public string Id { get; set; }
        public PersonIdentificationSchemeName1Choice SchmeNm { get; set; }
    }

    [XmlType(Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.008.001.08")]
    public class PersonIdentificationSchemeName1Choice
    {
        [XmlElement("Cd", typeof(string))]
        [XmlElement("Prtry", typeof(string))]
        [XmlChoiceIdentifier("ItemElementName")]
        public string Item { get; set; }
        [XmlIgnore] public ItemChoiceType1 ItemElementName { get; set; }
    }

    [XmlType(Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.008.001.08")]
    public class PaymentInstruction29
    {
        public PaymentInstruction29()
        {
            PmtTpInf = new PaymentTypeInformation29();
            Cdtr = new PartyIdentification135();
            CdtrAcct = new CashAccount38();
            CdtrAgt = new BranchAndFinancialInstitutionIdentification6();
            CdtrSchmeId = new PartyIdentification135();
            DrctDbtTxInf = new List<DirectDebitTransactionInformation23>();
        }
        public string PmtInfId { get; set; }
        public PaymentMethod2Code PmtMtd { get; set; }
        public bool BtchBookg { get; set; }
        [XmlIgnore] public bool BtchBookgSpecified { get; set; }
        public string NbOfTxs { get; set; }
        public decimal CtrlSum { get; set; }
        public PaymentTypeInformation29 PmtTpInf { get; set; }
        [XmlElement(DataType="date")] public DateTime ReqdColltnDt { get; set; }
        public PartyIdentification135 Cdtr { get; set; }
        public CashAccount38 CdtrAcct { get; set; }
        public BranchAndFinancialInstitutionIdentification6 CdtrAgt { get; set; }
        public ChargeBearerType1Code ChrgBr { get; set; }
        [XmlIgnore] public bool ChrgBrSpecified { get; set; }
        public PartyIdentification135 CdtrSchmeId { get; set; }
        [XmlElement("DrctDbtTxInf")] public List<DirectDebitTransactionInformation23> DrctDbtTxInf { get; set; }
    }

    [XmlType(Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.008.001.08")]
    public class PaymentTypeInformation29
    {
        public PaymentTypeInformation29()
        {
            SvcLvl = new ServiceLevel8Choice();
            LclInstrm = new LocalInstrument2Choice();
        }
        public ServiceLevel8Choice SvcLvl { get; set; }
        public LocalInstrument2Choice LclInstrm { get; set; }
        public SequenceType3Code SeqTp { get; set; }
    }

    [XmlType(Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.008.001.08")]
    public class ServiceLevel8Choice
    {
        [XmlElement("Cd", typeof(string))]
        [XmlElement("Prtry", typeof(string))]
        [XmlChoiceIdentifier("ItemElementName")]
        public string Item { get; set; }
        [XmlIgnore] public ItemChoiceType2 ItemElementName { get; set; }
    }

    [XmlType(Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.008.001.08")]
    public class LocalInstrument2Choice
    {
        [XmlElement("Cd", typeof(string))]
        [XmlElement("Prtry", typeof(string))]
        [XmlChoiceIdentifier("ItemElementName")]
        public string Item { get; set; }
        [XmlIgnore] public ItemChoiceType3 ItemElementName { get; set; }
    }

    [XmlType(Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.008.001.08")]
    public class CashAccount38
    {
        public CashAccount38()
        {
            Id = new AccountIdentification4Choice();
        }
        public AccountIdentification4Choice Id { get; set; }
    }

    [XmlType(Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.008.001.08")]
    public class AccountIdentification4Choice
    {
        [XmlElement("IBAN", typeof(string))]
        [XmlElement("Othr", typeof(GenericAccountIdentification1))]
        public object Item { get; set; }
    }

    [XmlType(Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.008.001.08")]
    public class GenericAccountIdentification1
    {
        public string Id { get; set; }
    }

    [XmlType(Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.008.001.08")]
    public class BranchAndFinancialInstitutionIdentification6
    {
        public BranchAndFinancialInstitutionIdentification6()
        {
            FinInstnId = new FinancialInstitutionIdentification18();
        }
        public FinancialInstitutionIdentification18 FinInstnId { get; set; }
    }

    [XmlType(Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.008.001.08")]
    public class FinancialInstitutionIdentification18
    {
        public FinancialInstitutionIdentification18()
        {
            ClrSysMmbId = new ClearingSystemMemberIdentification2();
            Othr = new GenericFinancialIdentification1();
        }
        public string BICFI { get; set; }
        public ClearingSystemMemberIdentification2 ClrSysMmbId { get; set; }
        public GenericFinancialIdentification1 Othr { get; set; }
    }

    [XmlType(Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.008.001.08")]
    public class ClearingSystemMemberIdentification2
    {
        public string MmbId { get; set; }
    }

    [XmlType(Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.008.001.08")]
    public class GenericFinancialIdentification1
    {
        public string Id { get; set; }
    }

    [XmlType(Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.008.001.08")]
    public class DirectDebitTransactionInformation23
    {
        public DirectDebitTransactionInformation23()
        {
            PmtId = new PaymentIdentification1();
            InstdAmt = new ActiveOrHistoricCurrencyAndAmount();
            DrctDbtTx = new DirectDebitTransaction10();
            DbtrAgt = new BranchAndFinancialInstitutionIdentification6();
            Dbtr = new PartyIdentification135();
            DbtrAcct = new CashAccount38();
            RmtInf = new RemittanceInformation16();
        }
        public PaymentIdentification1 PmtId { get; set; }
        public ActiveOrHistoricCurrencyAndAmount InstdAmt { get; set; }
        public DirectDebitTransaction10 DrctDbtTx { get; set; }
        public BranchAndFinancialInstitutionIdentification6 DbtrAgt { get; set; }
        public PartyIdentification135 Dbtr { get; set; }
        public CashAccount38 DbtrAcct { get; set; }
        public RemittanceInformation16 RmtInf { get; set; }
    }

    [XmlType(Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.008.001.08")]
    public class PaymentIdentification1
    {
        public string InstrId { get; set; }
        public string EndToEndId { get; set; }
    }

    [XmlType(Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.008.001.08")]
    public class ActiveOrHistoricCurrencyAndAmount
    {
        [XmlAttribute] public string Ccy { get; set; }
        [XmlText] public decimal Value { get; set; }
    }

    [XmlType(Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.008.001.08")]
    public class DirectDebitTransaction10
    {
        public DirectDebitTransaction10()
        {
            MndtRltdInf = new MandateRelatedInformation14();
        }
        public MandateRelatedInformation14 MndtRltdInf { get; set; }
    }

    [XmlType(Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.008.001.08")]
    public class MandateRelatedInformation14
    {
        public string MndtId { get; set; }
        [XmlElement(DataType="date")] public DateTime DtOfSgntr { get; set; }
        public bool AmdmntInd { get; set; }
        [XmlIgnore] public bool AmdmntIndSpecified { get; set; }
    }

    [XmlType(Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.008.001.08")]
    public class RemittanceInformation16
    {
        public RemittanceInformation16()
        {
            Ustrd = new List<string>();
            Strd = new StructuredRemittanceInformation16();
        }
        [XmlElement("Ustrd")] public List<string> Ustrd { get; set; }
        public StructuredRemittanceInformation16 Strd { get; set; }
    }

    [XmlType(Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.008.001.08")]
    public class StructuredRemittanceInformation16
    {
        public StructuredRemittanceInformation16()
        {
            CdtrRefInf = new CreditorReferenceInformation2();
        }
        public CreditorReferenceInformation2 CdtrRefInf { get; set; }
    }

    [XmlType(Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.008.001.08")]
    public class CreditorReferenceInformation2
    {
        public CreditorReferenceInformation2()
        {
            Tp = new CreditorReferenceType2();
        }
        public CreditorReferenceType2 Tp { get; set; }
        public string Ref { get; set; }
    }

    [XmlType(Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.008.001.08")]
    public class CreditorReferenceType2
    {
        public CreditorReferenceType2()
        {
            CdOrPrtry = new CreditorReferenceType1Choice();
        }
        public CreditorReferenceType1Choice CdOrPrtry { get; set; }
    }

    [XmlType(Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.008.001.08")]
    public class CreditorReferenceType1Choice
    {
        [XmlElement("Cd", typeof(DocumentType3Code))]
        [XmlElement("Prtry", typeof(string))]
        public object Item { get; set; }
    }

    [XmlType(Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.008.001.08")]
    public enum PaymentMethod2Code { DD }

    [XmlType(Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.008.001.08")]
    public enum DocumentType3Code { RADM, RPIN, FXDR, DISP, PUOR, SCOR }

    [XmlType(IncludeInSchema = false, Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.008.001.08")]
    public enum ItemChoiceType1 { Cd, Prtry }

    [XmlType(IncludeInSchema = false, Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.008.001.08")]
    public enum ItemChoiceType2 { Cd, Prtry }

    [XmlType(IncludeInSchema = false, Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.008.001.08")]
    public enum ItemChoiceType3 { Cd, Prtry }

    [XmlType(Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.008.001.08")]
    public enum ChargeBearerType1Code { DEBT, CRED, SHAR, SLEV }

    [XmlType(Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.008.001.08")]
    public enum SequenceType3Code { FRST, RCUR, FNAL, OOFF, RPRE }
}

using System;
using System.Collections.Generic;
using System.Xml.Serialization;

// Schemaklassen pain_008_001_02_ch_02: nur die Elemente, welche die Manager lesen oder schreiben,
// benannt wie die ISO-20022-Elemente (Typnamen und ItemChoiceType-Nummern wie xsd.exe).
namespace ZALVILIX.pain_008_001_02_ch_02
{
    [XmlType(Namespace = "http://www.six-interbank-clearing.com/de/pain.008.001.02.ch.02.xsd")]
    [XmlRoot("Document", Namespace = "http://www.six-interbank-clearing.com/de/pain.008.001.02.ch.02.xsd", IsNullable = false)]
    public class Document
    {
        public Document()
        {
            CstmrDrctDbtInitn = new CustomerDirectDebitInitiationV02();
        }
        public CustomerDirectDebitInitiationV02 CstmrDrctDbtInitn { get; set; }
    }

    [XmlType(Namespace = "http://www.six-interbank-clearing.com/de/pain.008.001.02.ch.02.xsd")]
    public class CustomerDirectDebitInitiationV02
    {
        public CustomerDirectDebitInitiationV02()
        {
            GrpHdr = new GroupHeader39();
            PmtInf = new List<PaymentInstructionInformation4>();
        }
        public GroupHeader39 GrpHdr { get; set; }
        [XmlElement("PmtInf")] public List<PaymentInstructionInformation4> PmtInf { get; set; }
    }

    [XmlType(Namespace = "http://www.six-interbank-clearing.com/de/pain.008.001.02.ch.02.xsd")]
    public class GroupHeader39
    {
        public GroupHeader39()
        {
            InitgPty = new PartyIdentification32();
        }
        public string MsgId { get; set; }
        public DateTime CreDtTm { get; set; }
        public string NbOfTxs { get; set; }
        public decimal CtrlSum { get; set; }
        [XmlIgnore] public bool CtrlSumSpecified { get; set; }
        public PartyIdentification32 InitgPty { get; set; }
    }

    [XmlType(Namespace = "http://www.six-interbank-clearing.com/de/pain.008.001.02.ch.02.xsd")]
    public class PartyIdentification32
    {
        public PartyIdentification32()
        {
            PstlAdr = new PostalAddress6();
            Id = new Party6Choice();
            CtctDtls = new ContactDetails2();
        }
        public string Nm { get; set; }
        public PostalAddress6 PstlAdr { get; set; }
        public Party6Choice Id { get; set; }
        public ContactDetails2 CtctDtls { get; set; }
    }

    [XmlType(Namespace = "http://www.six-interbank-clearing.com/de/pain.008.001.02.ch.02.xsd")]
    public class ContactDetails2
    {
        public string Nm { get; set; }
        public string Othr { get; set; }
    }

    [XmlType(Namespace = "http://www.six-interbank-clearing.com/de/pain.008.001.02.ch.02.xsd")]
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

    [XmlType(Namespace = "http://www.six-interbank-clearing.com/de/pain.008.001.02.ch.02.xsd")]
    public class Party6Choice
    {
        [XmlElement("OrgId", typeof(OrganisationIdentification4))]
        [XmlElement("PrvtId", typeof(PersonIdentification5))]
        public object Item { get; set; }
    }

    [XmlType(Namespace = "http://www.six-interbank-clearing.com/de/pain.008.001.02.ch.02.xsd")]
    public class OrganisationIdentification4
    {
        public GenericOrganisationIdentification1 Othr { get; set; }
    }

    [XmlType(Namespace = "http://www.six-interbank-clearing.com/de/pain.008.001.02.ch.02.xsd")]
    public class GenericOrganisationIdentification1
    {
        public string Id { get; set; }
    }

    [XmlType(Namespace = "http://www.six-interbank-clearing.com/de/pain.008.001.02.ch.02.xsd")]
    public class PersonIdentification5
    {
        public PersonIdentification5()
        {
            Othr = new GenericPersonIdentification1();
        }
        public GenericPersonIdentification1 Othr { get; set; }
    }

    [XmlType(Namespace = "http://www.six-interbank-clearing.com/de/pain.008.001.02.ch.02.xsd")]
    public class GenericPersonIdentification1
    {
        public GenericPersonIdentification1()
        {
            SchmeNm = new PersonIdentificationSchemeName1Choice();
        }
        public string Id { get; set; }
        public PersonIdentificationSchemeName1Choice SchmeNm { get; set; }
    }

    [XmlType(Namespace = "http://www.six-interbank-clearing.com/de/pain.008.001.02.ch.02.xsd")]
    public class PersonIdentificationSchemeName1Choice
    {
        [XmlElement("Cd", typeof(string))]
        [XmlElement("Prtry", typeof(string))]
        [XmlChoiceIdentifier("ItemElementName")]
        public string Item { get; set; }
        [XmlIgnore] public ItemChoiceType1 ItemElementName { get; set; }
    }

    [XmlType(Namespace = "http://www.six-interbank-clearing.com/de/pain.008.001.02.ch.02.xsd")]
    public class PaymentInstructionInformation4
    {
        public PaymentInstructionInformation4()
        {
            PmtTpInf = new PaymentTypeInformation20();
            Cdtr = new PartyIdentification32();
            CdtrAcct = new CashAccount16();
            CdtrAgt = new BranchAndFinancialInstitutionIdentification4();
            CdtrSchmeId = new PartyIdentification32();
            DrctDbtTxInf = new List<DirectDebitTransactionInformation9>();
        }
        public string PmtInfId { get; set; }
        public PaymentMethod2Code PmtMtd { get; set; }
        public PaymentTypeInformation20 PmtTpInf { get; set; }
        [XmlElement(DataType="date")] public DateTime ReqdColltnDt { get; set; }
        public PartyIdentification32 Cdtr { get; set; }
        public CashAccount16 CdtrAcct { get; set; }
        public BranchAndFinancialInstitutionIdentification4 CdtrAgt { get; set; }
        public PartyIdentification32 CdtrSchmeId { get; set; }
        [XmlElement("DrctDbtTxInf")] public List<DirectDebitTransactionInformation9> DrctDbtTxInf { get; set; }
    }

    [XmlType(Namespace = "http://www.six-interbank-clearing.com/de/pain.008.001.02.ch.02.xsd")]
    public class PaymentTypeInformation20
    {
        public PaymentTypeInformation20()
        {
            SvcLvl = new ServiceLevel8Choice();
            LclInstrm = new LocalInstrument2Choice();
        }
        public ServiceLevel8Choice SvcLvl { get; set; }
        public LocalInstrument2Choice LclInstrm { get; set; }
    }

    [XmlType(Namespace = "http://www.six-interbank-clearing.com/de/pain.008.001.02.ch.02.xsd")]
    public class ServiceLevel8Choice
    {
        [XmlElement("Cd", typeof(string))]
        [XmlElement("Prtry", typeof(string))]
        [XmlChoiceIdentifier("ItemElementName")]
        public string Item { get; set; }
        [XmlIgnore] public ItemChoiceType2 ItemElementName { get; set; }
    }

    [XmlType(Namespace = "http://www.six-interbank-clearing.com/de/pain.008.001.02.ch.02.xsd")]
    public class LocalInstrument2Choice
    {
        [XmlElement("Cd", typeof(string))]
        [XmlElement("Prtry", typeof(string))]
        [XmlChoiceIdentifier("ItemElementName")]
        public string Item { get; set; }
        [XmlIgnore] public ItemChoiceType3 ItemElementName { get; set; }
    }

    [XmlType(Namespace = "http://www.six-interbank-clearing.com/de/pain.008.001.02.ch.02.xsd")]
    public class CashAccount16
    {
        public CashAccount16()
        {
            Id = new AccountIdentification4Choice();
        }
        public AccountIdentification4Choice Id { get; set; }
    }

    [XmlType(Namespace = "http://www.six-interbank-clearing.com/de/pain.008.001.02.ch.02.xsd")]
    public class AccountIdentification4Choice
    {
        [XmlElement("IBAN", typeof(string))]
        [XmlElement("Othr", typeof(GenericAccountIdentification1))]
        public object Item { get; set; }
    }

    [XmlType(Namespace = "http://www.six-interbank-clearing.com/de/pain.008.001.02.ch.02.xsd")]
    public class GenericAccountIdentification1
    {
        public string Id { get; set; }
    }

    [XmlType(Namespace = "http://www.six-interbank-clearing.com/de/pain.008.001.02.ch.02.xsd")]
    public class BranchAndFinancialInstitutionIdentification4
    {
        public BranchAndFinancialInstitutionIdentification4()
        {
            FinInstnId = new FinancialInstitutionIdentification7();
        }
        public FinancialInstitutionIdentification7 FinInstnId { get; set; }
    }

    [XmlType(Namespace = "http://www.six-interbank-clearing.com/de/pain.008.001.02.ch.02.xsd")]
    public class FinancialInstitutionIdentification7
    {
        public FinancialInstitutionIdentification7()
        {
            ClrSysMmbId = new ClearingSystemMemberIdentification2();
            Othr = new GenericFinancialIdentification1();
        }
        public string BIC { get; set; }
        public ClearingSystemMemberIdentification2 ClrSysMmbId { get; set; }
        public GenericFinancialIdentification1 Othr { get; set; }
    }

    [XmlType(Namespace = "http://www.six-interbank-clearing.com/de/pain.008.001.02.ch.02.xsd")]
    public class ClearingSystemMemberIdentification2
    {
        public string MmbId { get; set; }
    }

    [XmlType(Namespace = "http://www.six-interbank-clearing.com/de/pain.008.001.02.ch.02.xsd")]
    public class GenericFinancialIdentification1
    {
        public string Id { get; set; }
    }

    [XmlType(Namespace = "http://www.six-interbank-clearing.com/de/pain.008.001.02.ch.02.xsd")]
    public class DirectDebitTransactionInformation9
    {
        public DirectDebitTransactionInformation9()
        {
            PmtId = new PaymentIdentification1();
            InstdAmt = new ActiveOrHistoricCurrencyAndAmount();
            DrctDbtTx = new DirectDebitTransaction6();
            DbtrAgt = new BranchAndFinancialInstitutionIdentification4();
            Dbtr = new PartyIdentification32();
            DbtrAcct = new CashAccount16();
            RmtInf = new RemittanceInformation5();
        }
        public PaymentIdentification1 PmtId { get; set; }
        public ActiveOrHistoricCurrencyAndAmount InstdAmt { get; set; }
        public DirectDebitTransaction6 DrctDbtTx { get; set; }
        public BranchAndFinancialInstitutionIdentification4 DbtrAgt { get; set; }
        public PartyIdentification32 Dbtr { get; set; }
        public CashAccount16 DbtrAcct { get; set; }
        public RemittanceInformation5 RmtInf { get; set; }
    }

    [XmlType(Namespace = "http://www.six-interbank-clearing.com/de/pain.008.001.02.ch.02.xsd")]
    public class PaymentIdentification1
    {
        public string InstrId { get; set; }
        public string EndToEndId { get; set; }
    }

    [XmlType(Namespace = "http://www.six-interbank-clearing.com/de/pain.008.001.02.ch.02.xsd")]
    public class ActiveOrHistoricCurrencyAndAmount
    {
        [XmlAttribute] public string Ccy { get; set; }
        [XmlText] public decimal Value { get; set; }
    }

    [XmlType(Namespace = "http://www.six-interbank-clearing.com/de/pain.008.001.02.ch.02.xsd")]
    public class DirectDebitTransaction6
    {
        public DirectDebitTransaction6()
        {
            MndtRltdInf = new MandateRelatedInformation6();
        }
        public MandateRelatedInformation6 MndtRltdInf { get; set; }
    }

    [XmlType(Namespace = "http://www.six-interbank-clearing.com/de/pain.008.001.02.ch.02.xsd")]
    public class MandateRelatedInformation6
    {
        public string MndtId { get; set; }
        [XmlElement(DataType="date")] public DateTime DtOfSgntr { get; set; }
    }

    [XmlType(Namespace = "http://www.six-interbank-clearing.com/de/pain.008.001.02.ch.02.xsd")]
    public class RemittanceInformation5
    {
        public RemittanceInformation5()
        {
            Strd = new StructuredRemittanceInformation7();
        }
        public string Ustrd { get; set; }
        public StructuredRemittanceInformation7 Strd { get; set; }
    }

    [XmlType(Namespace = "http://www.six-interbank-clearing.com/de/pain.008.001.02.ch.02.xsd")]
    public class StructuredRemittanceInformation7
    {
        public StructuredRemittanceInformation7()
        {
            CdtrRefInf = new CreditorReferenceInformation2();
        }
        public CreditorReferenceInformation2 CdtrRefInf { get; set; }
    }

    [XmlType(Namespace = "http://www.six-interbank-clearing.com/de/pain.008.001.02.ch.02.xsd")]
    public class CreditorReferenceInformation2
    {
        public CreditorReferenceInformation2()
        {
            Tp = new CreditorReferenceType2();
        }
        public CreditorReferenceType2 Tp { get; set; }
        public string Ref { get; set; }
    }

    [XmlType(Namespace = "http://www.six-interbank-clearing.com/de/pain.008.001.02.ch.02.xsd")]
    public class CreditorReferenceType2
    {
        public CreditorReferenceType2()
        {
            CdOrPrtry = new CreditorReferenceType1Choice();
        }
        public CreditorReferenceType1Choice CdOrPrtry { get; set; }
    }

    [XmlType(Namespace = "http://www.six-interbank-clearing.com/de/pain.008.001.02.ch.02.xsd")]
    public class CreditorReferenceType1Choice
    {
        [XmlElement("Cd", typeof(DocumentType3Code))]
        [XmlElement("Prtry", typeof(string))]
        public object Item { get; set; }
    }

    [XmlType(Namespace = "http://www.six-interbank-clearing.com/de/pain.008.001.02.ch.02.xsd")]
    public enum PaymentMethod2Code { DD }

    [XmlType(Namespace = "http://www.six-interbank-clearing.com/de/pain.008.001.02.ch.02.xsd")]
    public enum DocumentType3Code { RADM, RPIN, FXDR, DISP, PUOR, SCOR }

    [XmlType(IncludeInSchema = false, Namespace = "http://www.six-interbank-clearing.com/de/pain.008.001.02.ch.02.xsd")]
    public enum ItemChoiceType1 { Cd, Prtry }

    [XmlType(IncludeInSchema = false, Namespace = "http://www.six-interbank-clearing.com/de/pain.008.001.02.ch.02.xsd")]
    public enum ItemChoiceType2 { Cd, Prtry }

    [XmlType(IncludeInSchema = false, Namespace = "http://www.six-interbank-clearing.com/de/pain.008.001.02.ch.02.xsd")]
    public enum ItemChoiceType3 { Cd, Prtry }
}

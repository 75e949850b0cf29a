using System;
using System.Collections.Generic;
using System.Xml.Serialization;

// Schemaklassen pain_001_001_03_ch_02: nur die Elemente, welche die Manager lesen oder schreiben,
// benannt wie die ISO-20022-Elemente (Typnamen und ItemChoiceType-Nummern wie xsd.exe).
namespace ZALVILIX.pain_001_001_03_ch_02
{
    [XmlType(Namespace = "http://www.six-interbank-clearing.com/de/pain.001.001.03.ch.02.xsd")]
    [XmlRoot("Document", Namespace = "http://www.six-interbank-clearing.com/de/pain.001.001.03.ch.02.xsd", IsNullable = false)]
    public class Document
    {
        public Document()
        {
            CstmrCdtTrfInitn = new CustomerCreditTransferInitiationV03CH();
        }
        public CustomerCreditTransferInitiationV03CH CstmrCdtTrfInitn { get; set; }
    }

    [XmlType(Namespace = "http://www.six-interbank-clearing.com/de/pain.001.001.03.ch.02.xsd")]
    public class CustomerCreditTransferInitiationV03CH
    {
        public CustomerCreditTransferInitiationV03CH()
        {
            GrpHdr = new GroupHeader32CH();
            PmtInf = new List<PaymentInstructionInformation3CH>();
        }
        public GroupHeader32CH GrpHdr { get; set; }
        [XmlElement("PmtInf")] public List<PaymentInstructionInformation3CH> PmtInf { get; set; }
    }

    [XmlType(Namespace = "http://www.six-interbank-clearing.com/de/pain.001.001.03.ch.02.xsd")]
    public class GroupHeader32CH
    {
        public GroupHeader32CH()
        {
            InitgPty = new PartyIdentification32CH();
        }
        public string MsgId { get; set; }
        public DateTime CreDtTm { get; set; }
        public string NbOfTxs { get; set; }
        public decimal CtrlSum { get; set; }
        [XmlIgnore] public bool CtrlSumSpecified { get; set; }
        public PartyIdentification32CH InitgPty { get; set; }
    }

    [XmlType(Namespace = "http://www.six-interbank-clearing.com/de/pain.001.001.03.ch.02.xsd")]
    public class PartyIdentification32CH
    {
        public PartyIdentification32CH()
        {
            PstlAdr = new PostalAddress6CH();
            CtctDtls = new ContactDetails2CH();
        }
        public string Nm { get; set; }
        public PostalAddress6CH PstlAdr { get; set; }
        public ContactDetails2CH CtctDtls { get; set; }
    }

    [XmlType(Namespace = "http://www.six-interbank-clearing.com/de/pain.001.001.03.ch.02.xsd")]
    public class ContactDetails2CH
    {
        public string Nm { get; set; }
        public string Othr { get; set; }
    }

    [XmlType(Namespace = "http://www.six-interbank-clearing.com/de/pain.001.001.03.ch.02.xsd")]
    public class PostalAddress6CH
    {
        public PostalAddress6CH()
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

    [XmlType(Namespace = "http://www.six-interbank-clearing.com/de/pain.001.001.03.ch.02.xsd")]
    public class PaymentInstructionInformation3CH
    {
        public PaymentInstructionInformation3CH()
        {
            PmtTpInf = new PaymentTypeInformation19CH();
            Dbtr = new PartyIdentification32CH();
            DbtrAcct = new CashAccount16CH_IdTpCcy();
            DbtrAgt = new BranchAndFinancialInstitutionIdentification4CH();
            CdtTrfTxInf = new List<CreditTransferTransactionInformation10CH>();
        }
        public string PmtInfId { get; set; }
        public PaymentMethod3Code PmtMtd { get; set; }
        public bool BtchBookg { get; set; }
        [XmlIgnore] public bool BtchBookgSpecified { get; set; }
        public PaymentTypeInformation19CH PmtTpInf { get; set; }
        [XmlElement(DataType="date")] public DateTime ReqdExctnDt { get; set; }
        public PartyIdentification32CH Dbtr { get; set; }
        public CashAccount16CH_IdTpCcy DbtrAcct { get; set; }
        public BranchAndFinancialInstitutionIdentification4CH DbtrAgt { get; set; }
        public ChargeBearerType1Code ChrgBr { get; set; }
        [XmlIgnore] public bool ChrgBrSpecified { get; set; }
        [XmlElement("CdtTrfTxInf")] public List<CreditTransferTransactionInformation10CH> CdtTrfTxInf { get; set; }
    }

    [XmlType(Namespace = "http://www.six-interbank-clearing.com/de/pain.001.001.03.ch.02.xsd")]
    public class PaymentTypeInformation19CH
    {
        public PaymentTypeInformation19CH()
        {
            SvcLvl = new ServiceLevel8Choice();
            LclInstrm = new LocalInstrument2Choice();
        }
        public Priority2Code InstrPrty { get; set; }
        [XmlIgnore] public bool InstrPrtySpecified { get; set; }
        public ServiceLevel8Choice SvcLvl { get; set; }
        public LocalInstrument2Choice LclInstrm { get; set; }
    }

    [XmlType(Namespace = "http://www.six-interbank-clearing.com/de/pain.001.001.03.ch.02.xsd")]
    public class ServiceLevel8Choice
    {
        [XmlElement("Cd", typeof(string))]
        [XmlElement("Prtry", typeof(string))]
        [XmlChoiceIdentifier("ItemElementName")]
        public string Item { get; set; }
        [XmlIgnore] public ItemChoiceType1 ItemElementName { get; set; }
    }

    [XmlType(Namespace = "http://www.six-interbank-clearing.com/de/pain.001.001.03.ch.02.xsd")]
    public class LocalInstrument2Choice
    {
        [XmlElement("Cd", typeof(string))]
        [XmlElement("Prtry", typeof(string))]
        [XmlChoiceIdentifier("ItemElementName")]
        public string Item { get; set; }
        [XmlIgnore] public ItemChoiceType2 ItemElementName { get; set; }
    }

    [XmlType(Namespace = "http://www.six-interbank-clearing.com/de/pain.001.001.03.ch.02.xsd")]
    public class CashAccount16CH_IdTpCcy
    {
        public CashAccount16CH_IdTpCcy()
        {
            Id = new AccountIdentification4Choice();
            Tp = new CashAccountType2();
        }
        public AccountIdentification4Choice Id { get; set; }
        public CashAccountType2 Tp { get; set; }
    }

    [XmlType(Namespace = "http://www.six-interbank-clearing.com/de/pain.001.001.03.ch.02.xsd")]
    public class AccountIdentification4Choice
    {
        [XmlElement("IBAN", typeof(string))]
        [XmlElement("Othr", typeof(GenericAccountIdentification1CH))]
        public object Item { get; set; }
    }

    [XmlType(Namespace = "http://www.six-interbank-clearing.com/de/pain.001.001.03.ch.02.xsd")]
    public class GenericAccountIdentification1CH
    {
        public string Id { get; set; }
    }

    [XmlType(Namespace = "http://www.six-interbank-clearing.com/de/pain.001.001.03.ch.02.xsd")]
    public class CashAccountType2
    {
        [XmlElement("Cd", typeof(string))]
        [XmlElement("Prtry", typeof(string))]
        [XmlChoiceIdentifier("ItemElementName")]
        public string Item { get; set; }
        [XmlIgnore] public ItemChoiceType3 ItemElementName { get; set; }
    }

    [XmlType(Namespace = "http://www.six-interbank-clearing.com/de/pain.001.001.03.ch.02.xsd")]
    public class BranchAndFinancialInstitutionIdentification4CH
    {
        public BranchAndFinancialInstitutionIdentification4CH()
        {
            FinInstnId = new FinancialInstitutionIdentification7CH();
        }
        public FinancialInstitutionIdentification7CH FinInstnId { get; set; }
    }

    [XmlType(Namespace = "http://www.six-interbank-clearing.com/de/pain.001.001.03.ch.02.xsd")]
    public class FinancialInstitutionIdentification7CH
    {
        public FinancialInstitutionIdentification7CH()
        {
            ClrSysMmbId = new ClearingSystemMemberIdentification2();
            PstlAdr = new PostalAddress6CH();
            Othr = new GenericFinancialIdentification1();
        }
        public string BIC { get; set; }
        public ClearingSystemMemberIdentification2 ClrSysMmbId { get; set; }
        public string Nm { get; set; }
        public PostalAddress6CH PstlAdr { get; set; }
        public GenericFinancialIdentification1 Othr { get; set; }
    }

    [XmlType(Namespace = "http://www.six-interbank-clearing.com/de/pain.001.001.03.ch.02.xsd")]
    public class GenericFinancialIdentification1
    {
        public string Id { get; set; }
    }

    [XmlType(Namespace = "http://www.six-interbank-clearing.com/de/pain.001.001.03.ch.02.xsd")]
    public class ClearingSystemMemberIdentification2
    {
        public ClearingSystemMemberIdentification2()
        {
            ClrSysId = new ClearingSystemIdentification2Choice();
        }
        public ClearingSystemIdentification2Choice ClrSysId { get; set; }
        public string MmbId { get; set; }
    }

    [XmlType(Namespace = "http://www.six-interbank-clearing.com/de/pain.001.001.03.ch.02.xsd")]
    public class ClearingSystemIdentification2Choice
    {
        [XmlElement("Cd", typeof(string))]
        [XmlElement("Prtry", typeof(string))]
        [XmlChoiceIdentifier("ItemElementName")]
        public string Item { get; set; }
        [XmlIgnore] public ItemChoiceType ItemElementName { get; set; }
    }

    [XmlType(Namespace = "http://www.six-interbank-clearing.com/de/pain.001.001.03.ch.02.xsd")]
    public class CreditTransferTransactionInformation10CH
    {
        public CreditTransferTransactionInformation10CH()
        {
            PmtId = new PaymentIdentification1();
            PmtTpInf = new PaymentTypeInformation19CH();
            Amt = new AmountType3Choice();
            CdtrAgt = new BranchAndFinancialInstitutionIdentification4CH();
            Cdtr = new PartyIdentification32CH();
            CdtrAcct = new CashAccount16CH_IdTpCcy();
            UltmtCdtr = new PartyIdentification32CH();
            RmtInf = new RemittanceInformation5CH();
        }
        public PaymentIdentification1 PmtId { get; set; }
        public PaymentTypeInformation19CH PmtTpInf { get; set; }
        public AmountType3Choice Amt { get; set; }
        public ChargeBearerType1Code ChrgBr { get; set; }
        [XmlIgnore] public bool ChrgBrSpecified { get; set; }
        public BranchAndFinancialInstitutionIdentification4CH CdtrAgt { get; set; }
        public PartyIdentification32CH Cdtr { get; set; }
        public CashAccount16CH_IdTpCcy CdtrAcct { get; set; }
        public PartyIdentification32CH UltmtCdtr { get; set; }
        public RemittanceInformation5CH RmtInf { get; set; }
    }

    [XmlType(Namespace = "http://www.six-interbank-clearing.com/de/pain.001.001.03.ch.02.xsd")]
    public class PaymentIdentification1
    {
        public string InstrId { get; set; }
        public string EndToEndId { get; set; }
    }

    [XmlType(Namespace = "http://www.six-interbank-clearing.com/de/pain.001.001.03.ch.02.xsd")]
    public class AmountType3Choice
    {
        [XmlElement("InstdAmt", typeof(ActiveOrHistoricCurrencyAndAmount))] public ActiveOrHistoricCurrencyAndAmount Item { get; set; }
    }

    [XmlType(Namespace = "http://www.six-interbank-clearing.com/de/pain.001.001.03.ch.02.xsd")]
    public class ActiveOrHistoricCurrencyAndAmount
    {
        [XmlAttribute] public string Ccy { get; set; }
        [XmlText] public decimal Value { get; set; }
    }

    [XmlType(Namespace = "http://www.six-interbank-clearing.com/de/pain.001.001.03.ch.02.xsd")]
    public class RemittanceInformation5CH
    {
        public RemittanceInformation5CH()
        {
            Strd = new StructuredRemittanceInformation7();
        }
        public string Ustrd { get; set; }
        public StructuredRemittanceInformation7 Strd { get; set; }
    }

    [XmlType(Namespace = "http://www.six-interbank-clearing.com/de/pain.001.001.03.ch.02.xsd")]
    public class StructuredRemittanceInformation7
    {
        public StructuredRemittanceInformation7()
        {
            RfrdDocInf = new List<ReferredDocumentInformation3>();
            CdtrRefInf = new CreditorReferenceInformation2();
        }
        [XmlElement("RfrdDocInf")] public List<ReferredDocumentInformation3> RfrdDocInf { get; set; }
        public CreditorReferenceInformation2 CdtrRefInf { get; set; }
    }

    [XmlType(Namespace = "http://www.six-interbank-clearing.com/de/pain.001.001.03.ch.02.xsd")]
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

    [XmlType(Namespace = "http://www.six-interbank-clearing.com/de/pain.001.001.03.ch.02.xsd")]
    public class ReferredDocumentType2
    {
        public ReferredDocumentType2()
        {
            CdOrPrtry = new ReferredDocumentType1Choice();
        }
        public ReferredDocumentType1Choice CdOrPrtry { get; set; }
    }

    [XmlType(Namespace = "http://www.six-interbank-clearing.com/de/pain.001.001.03.ch.02.xsd")]
    public class ReferredDocumentType1Choice
    {
        [XmlElement("Cd", typeof(DocumentType5Code))]
        [XmlElement("Prtry", typeof(string))]
        public object Item { get; set; }
    }

    [XmlType(Namespace = "http://www.six-interbank-clearing.com/de/pain.001.001.03.ch.02.xsd")]
    public class CreditorReferenceInformation2
    {
        public CreditorReferenceInformation2()
        {
            Tp = new CreditorReferenceType2();
        }
        public CreditorReferenceType2 Tp { get; set; }
        public string Ref { get; set; }
    }

    [XmlType(Namespace = "http://www.six-interbank-clearing.com/de/pain.001.001.03.ch.02.xsd")]
    public class CreditorReferenceType2
    {
        public CreditorReferenceType2()
        {
            CdOrPrtry = new CreditorReferenceType1Choice();
        }
        public CreditorReferenceType1Choice CdOrPrtry { get; set; }
    }

    [XmlType(Namespace = "http://www.six-interbank-clearing.com/de/pain.001.001.03.ch.02.xsd")]
    public class CreditorReferenceType1Choice
    {
        [XmlElement("Cd", typeof(DocumentType3Code))]
        [XmlElement("Prtry", typeof(string))]
        public object Item { get; set; }
    }

    [XmlType(Namespace = "http://www.six-interbank-clearing.com/de/pain.001.001.03.ch.02.xsd")]
    public enum PaymentMethod3Code { CHK, TRF, TRA }

    [XmlType(Namespace = "http://www.six-interbank-clearing.com/de/pain.001.001.03.ch.02.xsd")]
    public enum Priority2Code { HIGH, NORM }

    [XmlType(Namespace = "http://www.six-interbank-clearing.com/de/pain.001.001.03.ch.02.xsd")]
    public enum ChargeBearerType1Code { DEBT, CRED, SHAR, SLEV }

    [XmlType(Namespace = "http://www.six-interbank-clearing.com/de/pain.001.001.03.ch.02.xsd")]
    public enum DocumentType3Code { RADM, RPIN, FXDR, DISP, PUOR, SCOR }

    [XmlType(Namespace = "http://www.six-interbank-clearing.com/de/pain.001.001.03.ch.02.xsd")]
    public enum DocumentType5Code { MSIN, CNFA, DNFA, CINV, CREN, DEBN, HIRI, SBIN, CMCN, SOAC, DISP, BOLD, VCHR, AROI, TSUT }

    [XmlType(IncludeInSchema = false, Namespace = "http://www.six-interbank-clearing.com/de/pain.001.001.03.ch.02.xsd")]
    public enum ItemChoiceType { Cd, Prtry }

    [XmlType(IncludeInSchema = false, Namespace = "http://www.six-interbank-clearing.com/de/pain.001.001.03.ch.02.xsd")]
    public enum ItemChoiceType1 { Cd, Prtry }

    [XmlType(IncludeInSchema = false, Namespace = "http://www.six-interbank-clearing.com/de/pain.001.001.03.ch.02.xsd")]
    public enum ItemChoiceType2 { Cd, Prtry }

    [XmlType(IncludeInSchema = false, Namespace = "http://www.six-interbank-clearing.com/de/pain.001.001.03.ch.02.xsd")]
    public enum ItemChoiceType3 { Cd, Prtry }
}

using System;
using System.Collections.Generic;

namespace ZALVILIX
{
    // Schnittstellen der Dokument-Entitaeten, wie sie die Manager und die Entitaeten daneben verwenden

    public interface IPostalAddress
    {
        string StrtNm { get; set; }
        string BldgNb { get; set; }
        string PstCd { get; set; }
        string TwnNm { get; set; }
        string Ctry { get; set; }
        List<string> AdrLine { get; set; }
    }

    public interface IParty
    {
        string Nm { get; set; }
        IPostalAddress PstlAdr { get; set; }
    }

    public interface IAccount
    {
        string IBAN { get; set; }
        string Id { get; set; }
    }

    public interface IBank
    {
        string BICFI { get; set; }
        IPostalAddress PstlAdr { get; set; }
        string BC { get; set; }
        string ClrSysId { get; set; }
        string Nm { get; set; }
        string Id { get; set; }
    }

    public interface IDocumentInformation
    {
        ItemType ItemType { get; set; }
        DocumentTypeCode DocType { get; set; }
        string Prtry { get; set; }
        string Nb { get; set; }
        DateTime RltdDt { get; set; }
        string Ref { get; set; }
    }

    public interface IStandartRemittanceInformation
    {
        List<IDocumentInformation> RfrdDocInf { get; set; }
        CreditorReferenceInformation CdtrRefInf { get; set; }
    }

    public interface IRemittanceInformation
    {
        List<string> Ustrd { get; set; }
        List<IStandartRemittanceInformation> Strd { get; set; }
    }

    public interface ICreditorPaymentDetail
    {
        string InstrId { get; set; }
        string EndToEndId { get; set; }
        decimal Amount { get; set; }
        string CurrencyCode { get; set; }
        ChargeBearerTypeCode ChrgBr { get; set; }
        IBank Bank { get; set; }
        IAccount CdtrAcct { get; set; }
        ItemType PurposeType { get; set; }
        string Purpose { get; set; }
        IRemittanceInformation RmtInf { get; set; }
        IParty Cdtr { get; set; }
        string LclInstrm { get; set; }
        string SvcLvl { get; set; }
        IParty UltmtCdtr { get; set; }
        string UETR { get; set; }
    }

    public interface ICreditorPayment
    {
        DateTime ReqdExctnDt { get; set; }
        PaymentMethodCode PmtMtd { get; set; }
        IParty Dbtr { get; set; }
        IAccount DbtrAcct { get; set; }
        IBank Bank { get; set; }
        List<ICreditorPaymentDetail> CdtTrfTxInf { get; set; }
        string PmtInfId { get; set; }
        bool BtchBookg { get; set; }
        CashAccountType Tp { get; set; }
        string SvcLvl { get; set; }
        PriorityCode InstrPrty { get; set; }
        bool IsInstant { get; set; }
        bool UseItp { get; set; }
    }

    public interface IPaymentDetailInformation
    {
        string OrgnlEndToEndId { get; set; }
        TransactionStatusCode TxSts { get; set; }
        string StatusReason { get; set; }
    }

    public interface IOriginalPaymentInformation
    {
        string OrgnlPmtInfId { get; set; }
        TransactionStatusCode PmtInfSts { get; set; }
        string StatusReason { get; set; }
        List<IPaymentDetailInformation> TxInfAndSts { get; set; }
    }

    public interface IOriginalGroupInformation
    {
        string OrgnlMsgId { get; set; }
        string OrgnlMsgNmId { get; set; }
        TransactionStatusCode GrpSts { get; set; }
        string StatusResason { get; set; }
        DateTime CreDtTm { get; set; }
        TransactionStatusCode? GlobalGrpSts { get; set; }
    }

    public interface ISpecification
    {
        void SetCreditorReferenceInformationType(CreditorReferenceInformation info, string referenceNumber);
    }
}

using System.Xml.Serialization;
namespace ZALVILIX.pain_001_001_09 {

[System.Serializable]
[XmlInclude(typeof(PaymentInstruction30_pain001_ch))]
[System.CodeDom.Compiler.GeneratedCode("System.Xml", "4.8.4084.0")]
[System.Diagnostics.DebuggerStepThrough]
[System.ComponentModel.DesignerCategory("code")]
[XmlType(
  TypeName="PaymentInstruction30",
  Namespace="urn:iso:std:iso:20022:tech:xsd:pain.001.001.09"
)]
public class PaymentInstruction30 {
    private string _pmtInfId;
    private PaymentMethod3Code _pmtMtd;
    private bool _btchBookg;
    private bool btchBookgFieldSpecified;
    private string _nbOfTxs;
    private decimal _ctrlSum;
    private bool _ctrlSumSpecified;
    private PaymentTypeInformation26 _pmtTpInf;
    private DateAndDateTime2Choice _reqdExctnDt;
    private System.DateTime _poolgAdjstmntDt;
    private bool _poolgAdjstmntDtFieldSpecified;
    private PartyIdentification135 _dbtr;
    private CashAccount38 _dbtrAcct;
    private BranchAndFinancialInstitutionIdentification6 _dbtrAgt;
    private CashAccount38 _dbtrAgtAcct;
    private string _instrForDbtrAgt;
    private PartyIdentification135 _ultmtDbtr;
    private ChargeBearerType1Code _chrgBr;
    private bool chrgBrFieldSpecified;
    private CashAccount38 _chrgsAcct;
    private BranchAndFinancialInstitutionIdentification6 _chrgsAcctAgt;
    private System.Collections.Generic.List<CreditTransferTransaction34> _cdtTrfTxInf;

    public PaymentInstruction30() {
        _cdtTrfTxInf = new System.Collections.Generic.List<CreditTransferTransaction34>();
        _chrgsAcctAgt = new BranchAndFinancialInstitutionIdentification6();
        _chrgsAcct = new CashAccount38();
        _ultmtDbtr = new PartyIdentification135();
        _dbtrAgtAcct = new CashAccount38();
        _dbtrAgt = new BranchAndFinancialInstitutionIdentification6();
        _dbtrAcct = new CashAccount38();
        _dbtr = new PartyIdentification135();
        _reqdExctnDt = new DateAndDateTime2Choice();
        _pmtTpInf = new PaymentTypeInformation26();
    }

    public string PmtInfId {
        get {
            return _pmtInfId;
        }
        set {
            _pmtInfId = value;
        }
    }

    public PaymentMethod3Code PmtMtd {
        get {
            return _pmtMtd;
        }
        set {
            _pmtMtd = value;
        }
    }

    public bool BtchBookg {
        get {
            return _btchBookg;
        }
        set {
            _btchBookg = value;
        }
    }

    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool BtchBookgSpecified {
        get {
            return this.btchBookgFieldSpecified;
        }
        set {
            this.btchBookgFieldSpecified = value;
        }
    }

    public string NbOfTxs {
        get {
            return _nbOfTxs;
        }
        set {
            _nbOfTxs = value;
        }
    }

    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool CtrlSumSpecified {
        get {
            return this._ctrlSumSpecified;
        }
        set {
            this._ctrlSumSpecified = value;
        }
    }

    public decimal CtrlSum {
        get {
            return _ctrlSum;
        }
        set {
            _ctrlSum = value;
        }
    }

    public PaymentTypeInformation26 PmtTpInf {
        get {
            return _pmtTpInf;
        }
        set {
            _pmtTpInf = value;
        }
    }

    public DateAndDateTime2Choice ReqdExctnDt {
        get {
            return _reqdExctnDt;
        }
        set {
            _reqdExctnDt = value;
        }
    }

    [System.Xml.Serialization.XmlElementAttribute(DataType="date")]
    public System.DateTime PoolgAdjstmntDt {
        get {
            return _poolgAdjstmntDt;
        }
        set {
            _poolgAdjstmntDt = value;
        }
    }

    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool PoolgAdjstmntDtSpecified {
        get {
            return this._poolgAdjstmntDtFieldSpecified;
        }
        set {
            this._poolgAdjstmntDtFieldSpecified = value;
        }
    }

    public PartyIdentification135 Dbtr {
        get {
            return _dbtr;
        }
        set {
            _dbtr = value;
        }
    }

    public CashAccount38 DbtrAcct {
        get {
            return _dbtrAcct;
        }
        set {
            _dbtrAcct = value;
        }
    }

    public BranchAndFinancialInstitutionIdentification6 DbtrAgt {
        get {
            return _dbtrAgt;
        }
        set {
            _dbtrAgt = value;
        }
    }

    public CashAccount38 DbtrAgtAcct {
        get {
            return _dbtrAgtAcct;
        }
        set {
            _dbtrAgtAcct = value;
        }
    }

    public string InstrForDbtrAgt {
        get {
            return _instrForDbtrAgt;
        }
        set {
            _instrForDbtrAgt = value;
        }
    }

    public PartyIdentification135 UltmtDbtr {
        get {
            return _ultmtDbtr;
        }
        set {
            _ultmtDbtr = value;
        }
    }

    public ChargeBearerType1Code ChrgBr {
        get {
            return _chrgBr;
        }
        set {
            _chrgBr = value;
        }
    }

    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool ChrgBrSpecified {
        get {
            return this.chrgBrFieldSpecified;
        }
        set {
            this.chrgBrFieldSpecified = value;
        }
    }

    public CashAccount38 ChrgsAcct {
        get {
            return _chrgsAcct;
        }
        set {
            _chrgsAcct = value;
        }
    }

    public BranchAndFinancialInstitutionIdentification6 ChrgsAcctAgt {
        get {
            return _chrgsAcctAgt;
        }
        set {
            _chrgsAcctAgt = value;
        }
    }

    [System.Xml.Serialization.XmlElementAttribute("CdtTrfTxInf")]
    public System.Collections.Generic.List<CreditTransferTransaction34> CdtTrfTxInf {
        get {
            return _cdtTrfTxInf;
        }
        set {
            _cdtTrfTxInf = value;
        }
    }
}
}

using System.Xml.Serialization;
namespace ZALVILIX.pain_001_001_09 {

[System.Serializable]
[XmlInclude(typeof(CashAccount38_pain001_ch_4))]
[XmlInclude(typeof(CashAccount38_pain001_ch_3))]
[XmlInclude(typeof(CashAccount38_pain001_ch_2))]
[XmlInclude(typeof(CashAccount38_pain001_ch))]
[System.CodeDom.Compiler.GeneratedCode("System.Xml", "4.8.4084.0")]
[System.Diagnostics.DebuggerStepThrough]
[System.ComponentModel.DesignerCategory("code")]
[XmlType(
  TypeName="CashAccount38",
  Namespace="urn:iso:std:iso:20022:tech:xsd:pain.001.001.09"
)]
public class CashAccount38 {
    private AccountIdentification4Choice _id;
    private CashAccountType2Choice _tp;
    private string _ccy;
    private string _nm;
    private ProxyAccountIdentification1 _prxy;

    public CashAccount38() {
        _prxy = new ProxyAccountIdentification1();
        _tp = new CashAccountType2Choice();
        _id = new AccountIdentification4Choice();
    }

    public AccountIdentification4Choice Id {
        get {
            return _id;
        }
        set {
            _id = value;
        }
    }

    public CashAccountType2Choice Tp {
        get {
            return _tp;
        }
        set {
            _tp = value;
        }
    }

    public string Ccy {
        get {
            return _ccy;
        }
        set {
            _ccy = value;
        }
    }

    public string Nm {
        get {
            return _nm;
        }
        set {
            _nm = value;
        }
    }

    public ProxyAccountIdentification1 Prxy {
        get {
            return _prxy;
        }
        set {
            _prxy = value;
        }
    }
}
}

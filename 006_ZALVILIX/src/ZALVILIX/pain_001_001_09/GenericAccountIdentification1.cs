using System.Xml.Serialization;
namespace ZALVILIX.pain_001_001_09 {

[System.Serializable]
[XmlInclude(typeof(GenericAccountIdentification1_pain001_ch))]
[System.CodeDom.Compiler.GeneratedCode("System.Xml", "4.8.4084.0")]
[System.Diagnostics.DebuggerStepThrough]
[System.ComponentModel.DesignerCategory("code")]
[XmlType(
  TypeName="GenericAccountIdentification1",
  Namespace="urn:iso:std:iso:20022:tech:xsd:pain.001.001.09"
)]
public class GenericAccountIdentification1 {
    private string _id;
    private AccountSchemeName1Choice _schmeNm;
    private string _issr;

    public GenericAccountIdentification1() {
        _schmeNm = new AccountSchemeName1Choice();
    }

    public string Id {
        get {
            return _id;
        }
        set {
            _id = value;
        }
    }

    public AccountSchemeName1Choice SchmeNm {
        get {
            return _schmeNm;
        }
        set {
            _schmeNm = value;
        }
    }

    public string Issr {
        get {
            return _issr;
        }
        set {
            _issr = value;
        }
    }
}
}

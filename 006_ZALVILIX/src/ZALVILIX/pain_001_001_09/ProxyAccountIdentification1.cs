using System.Xml.Serialization;
namespace ZALVILIX.pain_001_001_09 {

[System.Serializable]
[System.CodeDom.Compiler.GeneratedCode("System.Xml", "4.8.4084.0")]
[System.Diagnostics.DebuggerStepThrough]
[System.ComponentModel.DesignerCategory("code")]
[XmlType(
  TypeName="ProxyAccountIdentification1",
  Namespace="urn:iso:std:iso:20022:tech:xsd:pain.001.001.09"
)]
public class ProxyAccountIdentification1 {
    private ProxyAccountType1Choice _tp;
    private string _id;

    public ProxyAccountIdentification1() {
        _tp = new ProxyAccountType1Choice();
    }

    public ProxyAccountType1Choice Tp {
        get {
            return _tp;
        }
        set {
            _tp = value;
        }
    }

    public string Id {
        get {
            return _id;
        }
        set {
            _id = value;
        }
    }
}
}

using System.Xml.Serialization;
namespace ZALVILIX.pain_001_001_09 {

[System.Serializable]
[XmlInclude(typeof(AccountIdentification4Choice_pain001_ch))]
[System.CodeDom.Compiler.GeneratedCode("System.Xml", "4.8.4084.0")]
[System.Diagnostics.DebuggerStepThrough]
[System.ComponentModel.DesignerCategory("code")]
[XmlType(
  TypeName="AccountIdentification4Choice",
  Namespace="urn:iso:std:iso:20022:tech:xsd:pain.001.001.09"
)]
public class AccountIdentification4Choice {
    private object _item;

    [XmlElement("IBAN", typeof(string))]
    [XmlElement("Othr", typeof(GenericAccountIdentification1))]
    public object Item {
        get {
            return _item;
        }
        set {
            _item = value;
        }
    }
}
}

using System.Xml.Serialization;
namespace ZALVILIX.pain_001_001_09 {

[System.Serializable]
[System.CodeDom.Compiler.GeneratedCode("System.Xml", "4.8.4084.0")]
[System.Diagnostics.DebuggerStepThrough]
[System.ComponentModel.DesignerCategory("code")]
[XmlType(
  TypeName="AccountSchemeName1Choice",
  Namespace="urn:iso:std:iso:20022:tech:xsd:pain.001.001.09"
)]
public class AccountSchemeName1Choice {
    private string _item;
    private ItemChoiceType8 _itemElementName;

    [XmlElement("Cd", typeof(string))]
    [XmlElement("Prtry", typeof(string))]
    [XmlChoiceIdentifier("ItemElementName")]
    public string Item {
        get {
            return _item;
        }
        set {
            _item = value;
        }
    }

    [XmlIgnore()]
    public ItemChoiceType8 ItemElementName {
        get {
            return _itemElementName;
        }
        set {
            _itemElementName = value;
        }
    }
}
}

using System.Xml.Serialization;
namespace ZALVILIX.pain_001_001_09 {
[System.Serializable]
[System.CodeDom.Compiler.GeneratedCode("System.Xml", "4.8.4084.0")]
[System.Diagnostics.DebuggerStepThrough]
[System.ComponentModel.DesignerCategory("code")]
[XmlType(Namespace="urn:iso:std:iso:20022:tech:xsd:pain.001.001.09")]
public class CashAccount38_pain001_ch_3 : CashAccount38 {
}
}

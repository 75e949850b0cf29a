using System.Xml.Serialization;
namespace ZALVILIX.pain_001_001_09 {

[System.Serializable]
[XmlInclude(typeof(GenericFinancialIdentification1_pain001_ch_2))]
[XmlInclude(typeof(GenericFinancialIdentification1_pain001_ch))]
[System.CodeDom.Compiler.GeneratedCode("System.Xml", "4.8.4084.0")]
[System.Diagnostics.DebuggerStepThrough]
[System.ComponentModel.DesignerCategory("code")]
[XmlType(
  TypeName="GenericFinancialIdentification1",
  Namespace="urn:iso:std:iso:20022:tech:xsd:pain.001.001.09"
)]
public class GenericFinancialIdentification1 {
    private string _id;
    private FinancialIdentificationSchemeName1Choice _schmeNm;
    private string _issr;

    public GenericFinancialIdentification1() {
        _schmeNm = new FinancialIdentificationSchemeName1Choice();
    }

    public string Id {
        get {
            return _id;
        }
        set {
            _id = value;
        }
    }

    public FinancialIdentificationSchemeName1Choice SchmeNm {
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

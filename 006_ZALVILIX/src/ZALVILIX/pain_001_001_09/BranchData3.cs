using System.Xml.Serialization;
namespace ZALVILIX.pain_001_001_09 {

[System.Serializable]
[System.CodeDom.Compiler.GeneratedCode("System.Xml", "4.8.4084.0")]
[System.Diagnostics.DebuggerStepThrough]
[System.ComponentModel.DesignerCategory("code")]
[XmlType(
  TypeName="BranchData3",
  Namespace="urn:iso:std:iso:20022:tech:xsd:pain.001.001.09"
)]
public class BranchData3 {
    private string _id;
    private string _lEI;
    private string _nm;
    private PostalAddress24 _pstlAdr;

    public BranchData3() {
        _pstlAdr = new PostalAddress24();
    }

    public string Id {
        get {
            return _id;
        }
        set {
            _id = value;
        }
    }

    public string LEI {
        get {
            return _lEI;
        }
        set {
            _lEI = value;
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

    public PostalAddress24 PstlAdr {
        get {
            return _pstlAdr;
        }
        set {
            _pstlAdr = value;
        }
    }
}
}

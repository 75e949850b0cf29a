namespace ZALVILIX.pain_001_001_04 {

[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1064.2")]
[System.SerializableAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:iso:std:iso:20022:tech:xsd:pain.001.001.04")]
[System.Xml.Serialization.XmlRootAttribute(Namespace="urn:iso:std:iso:20022:tech:xsd:pain.001.001.04", IsNullable=false)]
public class Document {
    
    private CustomerCreditTransferInitiationV04 cstmrCdtTrfInitnField;
    
    public Document() {
        this.cstmrCdtTrfInitnField = new CustomerCreditTransferInitiationV04();
    }
    
    public CustomerCreditTransferInitiationV04 CstmrCdtTrfInitn {
        get {
            return this.cstmrCdtTrfInitnField;
        }
        set {
            this.cstmrCdtTrfInitnField = value;
        }
    }
}
}

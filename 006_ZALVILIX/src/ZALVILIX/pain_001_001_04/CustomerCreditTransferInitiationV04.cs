namespace ZALVILIX.pain_001_001_04 {

[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1064.2")]
[System.SerializableAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:iso:std:iso:20022:tech:xsd:pain.001.001.04")]
[System.Xml.Serialization.XmlRootAttribute(Namespace="urn:iso:std:iso:20022:tech:xsd:pain.001.001.04", IsNullable=true)]
public class CustomerCreditTransferInitiationV04 {
    
    private GroupHeader48 grpHdrField;
    
    private System.Collections.Generic.List<PaymentInstruction6> pmtInfField;
    
    private System.Collections.Generic.List<SupplementaryData1> splmtryDataField;
    
    public CustomerCreditTransferInitiationV04() {
        this.splmtryDataField = new System.Collections.Generic.List<SupplementaryData1>();
        this.pmtInfField = new System.Collections.Generic.List<PaymentInstruction6>();
        this.grpHdrField = new GroupHeader48();
    }
    
    public GroupHeader48 GrpHdr {
        get {
            return this.grpHdrField;
        }
        set {
            this.grpHdrField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute("PmtInf")]
    public System.Collections.Generic.List<PaymentInstruction6> PmtInf {
        get {
            return this.pmtInfField;
        }
        set {
            this.pmtInfField = value;
        }
    }

    [System.Xml.Serialization.XmlElementAttribute("SplmtryData")]
    public System.Collections.Generic.List<SupplementaryData1> SplmtryData {
        get {
            return this.splmtryDataField;
        }
        set {
            this.splmtryDataField = value;
        }
    }
}
}

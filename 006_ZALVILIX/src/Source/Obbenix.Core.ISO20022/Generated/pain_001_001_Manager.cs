/*
 * Overridable hooks fill a dynamically typed payment instruction: the debtor account type, the
 * requested execution date, and the debtor postal address copied from _client.
 */
namespace ZALVILIX {
    using System.Xml.Serialization;
    using System.Xml.Schema;
    
    
    /// <remarks/>
    public abstract partial class pain_001_001Manager : XmlDocumentManager  {

        protected virtual void OnFillDebtorAccountType(dynamic tp, CashAccountType paymentTp) {
            // CashAccountType.NONE becomes null, so no type is set; any other value is stored as
            // its enum name.
            tp.Item = (paymentTp != CashAccountType.NONE ? paymentTp.ToString() : null);
        }    

        protected virtual void OnSetPaymentDate(dynamic instruction, ICreditorPayment payment) {
            instruction.ReqdExctnDt = payment.ReqdExctnDt;
        }    

        protected virtual dynamic OnCreatePaymentInstruction(dynamic instruction) {
            // Dbtr and PstlAdr must already exist, since dynamic member access on null fails at
            // runtime.
            instruction.Dbtr.PstlAdr.StrtNm = ConvertText(_client.PstlAdr.StrtNm);
            instruction.Dbtr.PstlAdr.BldgNb = ConvertText(_client.PstlAdr.BldgNb);
            instruction.Dbtr.PstlAdr.PstCd = ConvertText(_client.PstlAdr.PstCd);
            instruction.Dbtr.PstlAdr.TwnNm = ConvertText(_client.PstlAdr.TwnNm);
            instruction.Dbtr.PstlAdr.Ctry = ConvertText(_client.PstlAdr.Ctry);
            // Runs after every address field is assigned, so it sees the final converted values.
            this.TrancatePartyStrings(instruction.Dbtr);
            return instruction;
        }
    }
}

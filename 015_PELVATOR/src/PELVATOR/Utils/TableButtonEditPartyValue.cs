/*
 * Table button value holding a party name and a multi-payment-methods flag, displayed as the name
 * or a placeholder.
 */
using PelriDor;
using IxtaVik;

namespace PelvaTor
{
    public class TableButtonEditPartyValue : TableButtonEditValue
    {
        public readonly string Name;
        public readonly bool IsMultiPaymethods;

        public TableButtonEditPartyValue( string name = null, bool isMultiPaymethods = false) 
            : base(fid: -1)           
        {
            Name = name;
            IsMultiPaymethods = isMultiPaymethods;
        }

        public override string ToString()
        {
            // A null name shows localized text in angle brackets, while an empty name is returned
            // as is.
            if (Name == null)
                return $"<{TzLocalization.CreateText(306086, "unknown party")}>";
            return Name;
        }
    }
}

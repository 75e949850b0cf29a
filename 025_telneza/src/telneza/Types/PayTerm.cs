/*
 * Data row for a payment term with its column mapping and a list of PayTermDetail rows, seen by
 * COM only through IPayTerm. Reset starts Details as a new empty list.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace TelneZa
{
    [ComVisible(true), Guid("A3A52965-0B5F-4058-BC8A-4A23B2454306"), ClassInterface(ClassInterfaceType.None)]
    [Map("PayTerm")]
    public class PayTerm : TzDataRow<int>, IPayTerm
    {
        [Map("payTermID")]
        public override int ID { get => base.ID; set => base.ID = value; }
        [Map("code")]
        public string Code { get; set; }
        [Map("description")]
        public string Description { get; set; }
        [Map("dueDays")]
        public int DueDays { get; set; }
        [MapHide]
        public List<PayTermDetail> Details { get; internal set; }
        /// <summary>
        /// Exposes the same list object as a non-generic IList for the COM interface.
        /// </summary>
        [MapHide]
        IList IPayTerm.Details { get { return Details; } }

        public override void Reset()
        {
            Details = new List<PayTermDetail>();
            base.Reset();
        }

        public override string ToString()
        {
            // E.g. code "30" and description "Net" give "30 - Net".
            return Code + " - " + Description;
        }
    }
}

/*
 * PaymentData built from a given record list whose Type always reports LSV.
 */
using System;
using System.Collections;

namespace IxtaVik.Impl
{
    internal class DTAPaymentData : PaymentData
    {
        public DTAPaymentData(IList records)
        {
            Records = records;
        }
        public override PAYMENT_DATA_TYPE Type
        {
            get
            {
                return PAYMENT_DATA_TYPE.LSV;
            }
        }
    }

}

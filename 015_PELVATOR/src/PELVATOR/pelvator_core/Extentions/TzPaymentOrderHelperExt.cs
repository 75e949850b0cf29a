using System;
using System.Drawing;
using IxtaVik;

namespace PelvaTor
{
    public static class TzPaymentOrderHelperExt
    {
        public static Color GetOrderStateColor(this int status)
        {
            if (Enum.IsDefined(typeof(TzPaymentOrderState), status))
            {
                TzPaymentOrderState state = (TzPaymentOrderState)status;

                switch (state)
                {
                    // Zustände dieses Schemas: nicht gesendet (neu), gesendet, abgewiesen, pendent (Freigabe nötig)
                    case TzPaymentOrderState.NOT_SENT: return Color.Blue;
                    case TzPaymentOrderState.SENT: return SystemColors.ControlText;
                    case TzPaymentOrderState.RJCT:
                        return Color.Red;
                    case TzPaymentOrderState.PDNG:
                        return Color.Yellow;
                    default:
                        return Color.Green;
                }
            }
            else
            {
                return Color.Blue;
            }
        }
    }
}

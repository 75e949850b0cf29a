using System;
using System.Drawing;
using IxtaVik;

namespace PelvaTor
{
    public static class TzPaymentOrderHelperExt
    {
        public static Color GetOrderStateColor(int status)
        {
            if (Enum.IsDefined(typeof(TzPaymentOrderState), status))
            {
                TzPaymentOrderState state = (TzPaymentOrderState)status;

                switch (state)
                {
                    case TzPaymentOrderState.NEW: return Color.Blue;
                    case TzPaymentOrderState.NEW_TRANSFER: return SystemColors.ControlText;
                    case TzPaymentOrderState.ERROR:
                    case TzPaymentOrderState.CANCELED:
                        return Color.Red;
                    case TzPaymentOrderState.AUTHORIZATION_REQUIRED:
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

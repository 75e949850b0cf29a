/*
 * Extension methods on IPaymentOrderSettings that read the person role and help topic from
 * attributes on the settings' order type value, and choose the settings editor control that
 * matches the concrete settings class.
 */
using System;
using IxtaVik;
using IxtaVik.PaymentOrder;

namespace PelvaTor.Classes.PaymentOrder {
    public static class PaymentOrderHelper {
        public static TzPersonRole GetPersonRole(this IPaymentOrderSettings settings) {
            // The role is read from the TzPersonRoleAttribute on the order type value, and the
            // attribute result is dereferenced without a check.
            return settings.OrderType.GetAttribute<TzPersonRoleAttribute>().PersonRole;
        }

        public static TzHelpTopic GetHelpTopic(this IPaymentOrderSettings settings) {
            return settings.OrderType.GetAttribute<TzHelpTopicAttribute>().HelpTopic;
        }

        public static PaymentOrderSettingsControl GetControlBySettings(this IPaymentOrderSettings settings) {
            // Equals compares exact runtime types, so a subclass of a listed settings class
            // matches no branch and reaches the exception.
            Type settingsType = settings.GetType();

            // Payables and instant pain.001 settings share one editor control.
            if (settingsType.Equals(typeof(PayblesOrderSettings_Pain001)) ||	
                settingsType.Equals(typeof(InstantOrderSettings_Pain001))) {
                return new PaymentOrderSettingsControl_Payables_Pain001();
            }
            if (settingsType.Equals(typeof(ReceivablesOrderSettings_Pain008))) {
                return new PaymentOrderSettingsControl_Receivables_Pain008();
            }
            if (settingsType.Equals(typeof(ReceivablesOrderSettings_LSV))) {
                return new PaymentOrderSettingsControl_Receivables_LSV();
            }
            if (settingsType.Equals(typeof(ReceivablesOrderSettings_DebitDirect))) {
                return new PaymentOrderSettingsControl_Receivables_DebitDirect();
            }
            // DTA- und EZAG-Aufträge der Kreditoren (ältere Einstellungen PayblesOrderSettings_DTA/_EZAG)
            if (settingsType.Equals(typeof(PayblesOrderSettings_DTA))) {
                return new PaymentOrderSettingsControl_Payables_DTA();
            }
            if (settingsType.Equals(typeof(PayblesOrderSettings_EZAG))) {
                return new PaymentOrderSettingsControl_Payables_EZAG();
            }
            // Any settings class not listed above throws here, so each new settings class needs
            // its own branch.
            throw new ArgumentException("Unknown Settings Type");
        }

        
    }
}

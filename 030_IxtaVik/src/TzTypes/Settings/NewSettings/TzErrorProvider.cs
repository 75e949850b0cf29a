/*
 * Turns a command error code into what a message box needs: caption, text and icon. Caption and
 * icon both read the TzErrorLevelAttribute attached to the enum value, while the message text
 * localizes the code itself.
 */
using System;
using System.Windows.Forms;

namespace IxtaVik
{
    public class TzErrorProvider
    {
        public static String ErrorCaption(TzCommandError value)
        {
            // The caption names the severity, so a Warning-level code gets the localized text of
            // TzErrorLevel.Warning rather than its own text.
            TzErrorLevel lev = ((TzErrorLevelAttribute)TzAttributProvider.GetAttribute(value, typeof(TzErrorLevelAttribute))).Level;
            return TzLocalization.GetEnumText(lev);
        }

        public static String ErrorMessage(TzCommandError value)
        {
            return TzLocalization.GetEnumText(value);
        }

        public static MessageBoxIcon Icon(TzCommandError value)
        {
            TzErrorLevel lev = ((TzErrorLevelAttribute)TzAttributProvider.GetAttribute(value, typeof(TzErrorLevelAttribute))).Level;
            // Several levels share an icon: every error kind shows Hand and the information kinds
            // Asterisk; a level not listed falls to None.
            switch (lev)
            {
                case TzErrorLevel.None:
                    return MessageBoxIcon.None;
                case TzErrorLevel.Error:
                case TzErrorLevel.SQLError:
                case TzErrorLevel.Unknown:
                    return MessageBoxIcon.Hand;
                case TzErrorLevel.Help:
                    return MessageBoxIcon.Question;
                case TzErrorLevel.Information:
                case TzErrorLevel.SQLInformation:
                case TzErrorLevel.ErrorMessage:
                    return MessageBoxIcon.Asterisk;
                case TzErrorLevel.Warning:
                    return MessageBoxIcon.Exclamation;
                default:
                    return MessageBoxIcon.None;
            }
        }
    }
}

/*
 * Pairs a TzLicenseProtectResult value with the TzCommandErrorAttribute that TzAttributProvider
 * supplies for it, so callers can move between a protect result, its command error and its message
 * text. One constructor maps a result to its attribute, and the other searches the results for a
 * given error. GetIfoList builds one info per result and marks those whose integer value appears
 * in the hidden-items array.
 */
using System.Collections.Generic;

namespace IxtaVik
{
    public class TzLicenseProtectResultInfo
    {
        TzLicenseProtectResult m_protectResult;
        TzCommandErrorAttribute m_error;
        bool m_hided;


        public TzLicenseProtectResultInfo(TzLicenseProtectResult protectResult)
        {
            m_protectResult = protectResult;
            m_error = TzAttributProvider.GetCommandErrorAttribute(protectResult);
        }

        public TzLicenseProtectResultInfo(TzCommandError error)
        {
            // Starts at 1, so enum value 0 is never matched. The first result whose attribute
            // carries the error wins, so when several results share an error, the lowest number is
            // chosen.
            for (int i = 1; i < TzAttributProvider.GetEnums(typeof(TzLicenseProtectResult)).Count; i++) // Alias-Member nur einmal
            {
                TzCommandErrorAttribute commandErrorAttribute = TzAttributProvider.GetCommandErrorAttribute((TzLicenseProtectResult)i);
                if (commandErrorAttribute.Error == error)
                {
                    m_protectResult = (TzLicenseProtectResult)i;
                    m_error = commandErrorAttribute;
                    return;
                }
            }
            // Reached only when no result from 1 upward carries the requested error.
            throw new System.Exception("There is no protect result with this error ");
        }

        public TzCommandError Error { get { return m_error.Error; } }
        public TzCommandErrorAttribute ErrorAttribute { get { return m_error; } }
        public TzLicenseProtectResult ProtectResult { get { return m_protectResult; } }

        public override string ToString()
        {
            // The text comes from the error, not the result, so results that share an error print
            // the same message.
            return TzErrorProvider.ErrorMessage(m_error.Error);
        }

        public bool Hided
        {
            get { return m_hided; }
            set { m_hided = value; }
        }

        public static List<TzLicenseProtectResultInfo> GetIfoList(TzConfigArray hidedItems)
        {
            List<TzLicenseProtectResultInfo> list = new List<TzLicenseProtectResultInfo>();
            // Uses the same range as the error constructor: integer values from 1 up to the enum's
            // member count minus one.
            for (int i = 1; i < TzAttributProvider.GetEnums(typeof(TzLicenseProtectResult)).Count; i++) // Alias-Member nur einmal
            {
                TzLicenseProtectResultInfo info = new TzLicenseProtectResultInfo((TzLicenseProtectResult)i);
                // Hidden state is keyed by the result's integer value; for example, an array
                // containing 3 hides result 3.
                info.Hided = hidedItems.Contains(i);
                list.Add(info);
            }
            return list;
        }
    }
}

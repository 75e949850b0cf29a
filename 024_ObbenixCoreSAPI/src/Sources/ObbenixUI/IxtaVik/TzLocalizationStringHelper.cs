/*
 * Turns an enum value into localized text. It reads the value's TzLocalizationStringAttribute,
 * returns an empty string when the value is marked not localizable, and otherwise looks up a key
 * with the attribute text as the fallback.
 */
using System;

namespace IxtaVik
{
    /// <summary>
    /// Helper class for localization of enum values marked with TzLocalizationStringAttribute.
    /// </summary>
    public static class TzLocalizationStringHelper
    {
        public static string Localize(this Enum cnumValue)
        {
            var stringAttribute = TzAttributProvider.GetAttribute<TzLocalizationStringAttribute>(cnumValue);
            if (!stringAttribute.localizable)
                return String.Empty;

            var typeName = cnumValue.GetType().Name;
            var defaultString = stringAttribute.text;
            // The key is the type name and the value name joined by an underscore, for example
            // "Color_Red" for Color.Red.
            return TzLocalization.LocalizeDef(String.Format("{0}_{1}", typeName, cnumValue), defaultString);
        }
    }
}

/*
 * Marks enum members with a default text and a flag that says whether they are localizable.
 * Localize<T> runs the Localize extension over every value of an enum type.
 */
using System;

namespace IxtaVik
{
    /// <summary>
    /// Attribute for localization of enums
    /// </summary>
    public class TzLocalizationStringAttribute : Attribute
    {
        public readonly bool localizable = true;
        public readonly string text;

        public TzLocalizationStringAttribute(string text, bool localizable = true)
        {
            this.text = text;
            this.localizable = localizable;
        }

        public static void Localize<T>()
        {
            // T must be an enum type, otherwise Enum.GetValues throws ArgumentException; each
            // resulting string is discarded.
            foreach (var v in Enum.GetValues(typeof(T)))
            {
                ((Enum)v).Localize();
            }
        }
    }
}

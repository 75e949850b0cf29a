/*
 * Checks a nine-digit identifier with a weighted mod-11 check digit taken from its last character;
 * null or empty counts as valid.
 */
using System.Linq;

namespace IxtaVik
{
    public static class PartyHelper
    {
        private static readonly byte[] UID_multipliers 
            = new byte[] { 5, 4, 3, 2, 7, 6, 5, 4 };

        /// <summary>
        /// Проверка корректности УНП
        /// </summary>
        /// <param name="uid"></param>
        /// <returns></returns>
        public static bool IsValidUID(string uid)
        {
            if (string.IsNullOrEmpty(uid))
                return true;

            // char.IsDigit also accepts non-ASCII Unicode digits; GetNumericValue below converts
            // them to their numeric value.
            if ((uid.Length != 9) || uid.Any(c => !char.IsDigit(c))) 
                return false;

            int sum = 0;
            for (int i = 0; i < 8; i++)
                sum += (byte)char.GetNumericValue(uid[i]) * UID_multipliers[i];

            // For "123456789" the weighted sum of the first eight digits is 168, 168 % 11 is 3 and
            // 11 - 3 gives 8, so only "123456788" passes. A remainder of 1 yields 10, which no
            // digit can match, so such numbers are always rejected.
            var rem = sum % 11;
            if (rem > 0) rem = 11 - rem;

            return rem == (int)char.GetNumericValue(uid[8]);
        }
    }
}

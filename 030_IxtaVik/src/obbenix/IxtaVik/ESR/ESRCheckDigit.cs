/*
 * Computes and checks ESR check digits by walking a digit table. Row 0 is the start; each digit
 * picks a column, and the value there becomes the next row. Column 10 of the last row reached is
 * the check digit. CheckESR compares that value with the string's final character.
 */
using System;

namespace IxtaVik.ESR
{
    public class ESRCheckDigit
    {
        public static int[][] moduloArray = {
                                                new int[]{0, 9, 4, 6, 8, 2, 7, 1, 3, 5, 0},
                                                new int[]{9, 4, 6, 8, 2, 7, 1, 3, 5, 0, 9},
                                                new int[]{4, 6, 8, 2, 7, 1, 3, 5, 0, 9, 8},
                                                new int[]{6, 8, 2, 7, 1, 3, 5, 0, 9, 4, 7},
                                                new int[]{8, 2, 7, 1, 3, 5, 0, 9, 4, 6, 6},
                                                new int[]{2, 7, 1, 3, 5, 0, 9, 4, 6, 8, 5},
                                                new int[]{7, 1, 3, 5, 0, 9, 4, 6, 8, 2, 4},
                                                new int[]{1, 3, 5, 0, 9, 4, 6, 8, 2, 7, 3},
                                                new int[]{3, 5, 0, 9, 4, 6, 8, 2, 7, 1, 2},
                                                new int[]{5, 0, 9, 4, 6, 8, 2, 7, 1, 3, 1}
                                            };

        public static bool CheckESR(string esr)
        {
            try
            {
                // An empty string, a non-digit character or a null input throws here or in
                // GetCheckDigit, and the catch returns false.
                char lastChar = esr[esr.Length - 1];
                if (Convert.ToInt32(lastChar.ToString()) != GetCheckDigit(esr.Substring(0, esr.Length - 1), TzCommandError.OK))
                    return false;
                return true;
            }
            catch
            {
                return false;
            }
        }

        public static int GetCheckDigit(string strESRNum, TzCommandError exceptionError)
        {
            try
            {
                return GetNextDigit(strESRNum.Trim(), 0);
            }
            catch
            {
                // Any failure, such as a non-digit character, is rethrown as ESRException carrying
                // the caller's error code.
                throw new ESRException(exceptionError);
            }
        }

        private static int GetNextDigit(string strESRNum, int rowIndex)
        {
            if (strESRNum.Length > 0)
            {
                string remainingString = strESRNum.Remove(0, 1);
                int numberpart = Convert.ToInt32(strESRNum[0].ToString());
                int nextRowIndex = moduloArray[rowIndex][numberpart];
                return GetNextDigit(remainingString, nextRowIndex);
            }
            // For an empty string the result is column 10 of row 0. For "12", column 1 of row 0
            // gives the next row, and that row's column 2 gives the row whose column 10 is
            // returned.
            return moduloArray[rowIndex][10];
        }

    }
}

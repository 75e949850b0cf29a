using System;

namespace TordaVo
{
    public class PayslipHelper
    {
        #region fields
        /// <summary>
        /// This is the comon matrix for the 10metho of ESR/BVR number
        /// </summary>
        public static int[][] moduloArray = new int[][] 
                                {
                                    new int[] {0, 9, 4, 6, 8, 2, 7, 1, 3, 5, 0},
                                    new int[] {9, 4, 6, 8, 2, 7, 1, 3, 5, 0, 9},
                                    new int[] {4, 6, 8, 2, 7, 1, 3, 5, 0, 9, 8},
                                    new int[] {6, 8, 2, 7, 1, 3, 5, 0, 9, 4, 7},
                                    new int[] {8, 2, 7, 1, 3, 5, 0, 9, 4, 6, 6},
                                    new int[] {2, 7, 1, 3, 5, 0, 9, 4, 6, 8, 5},
                                    new int[] {7, 1, 3, 5, 0, 9, 4, 6, 8, 2, 4},
                                    new int[] {1, 3, 5, 0, 9, 4, 6, 8, 2, 7, 3},
                                    new int[] {3, 5, 0, 9, 4, 6, 8, 2, 7, 1, 2},
                                    new int[] {5, 0, 9, 4, 6, 8, 2, 7, 1, 3, 1}
                                }; 
        #endregion

        #region public methods
        /// <summary>
        /// Calculates the ESR/BVR chek digit corresponding to the referense number or to the amount.
        /// </summary>
        /// <param name="strESRNum">This is either an reference number or amount from ESR/BVR</param>
        /// <returns>int32 wi the vlue of the cjeck digit</returns>
        public static int GetCheckDigit(string strESRNum)
        {
            return GetNextDigit(strESRNum.Trim(), 0);
        }

        /// <summary>
        /// Rrecursive function which steps thou the array step if taken for esch nonweiging digit received
        /// </summary>
        /// <param name="strESRNum">is either an reference number or amount from ESR/BVR. If lenght is greeatr than zero you can proseed with looward</param>
        /// <param name="rowIndex">index of array for given step</param>
        /// <returns>int32 of CheckDigit if strESRNum.Lenght == 0 otherwise contune with the next setp passing new nummber and index from array</returns>
        private static int GetNextDigit(string strESRNum, int rowIndex)
        {
            int intDigit;
            int intParsedIndex;

            if (strESRNum.Length > 0)
            {
                string strReducedESRNum = strESRNum.Remove(0, 1);
                intDigit = Convert.ToInt32(strESRNum[0].ToString());
                intParsedIndex = PayslipHelper.moduloArray[rowIndex][intDigit];

                return GetNextDigit(strReducedESRNum, intParsedIndex);
            }
            else
            {
                return PayslipHelper.moduloArray[rowIndex][10];
            }
        }

        /// <summary>
        /// Swithes betwen the two cases for checking ESR/BVT/POST numbers
        /// </summary>
        /// <param name="check">string that we want to chek, it can eitwer be amount or refernce number</param>
        public static bool CheckString(string check)
        {
            return GetCheckDigit(check.Substring(0, check.Length - 1)) == Int32.Parse(check.Substring(check.Length - 1, 1));
        }
        #endregion
    }
}

using System;
using System.Collections.Generic;
using System.Linq;

namespace IxtaVik.ESR
{
    /// <summary>
    /// Reads payslip code and provide access to details of payslip code
    /// </summary>
    public class PayslipReader
    {
        private bool _ignoreAmountErrors;
        /// <summary>
        /// Checks if payslip code is valid
        /// </summary>
        /// <param name="payslipCode">ESR or EPS payslip code</param>
        /// <returns>true if valid, false otherwise</returns>
        public static bool IsValid(string payslipCode, bool ignoreAmountErrors = false)
        {
            return CreateReader(payslipCode, ignoreAmountErrors) != null;
        }

        /// <summary>
        /// Creates payslip code from string
        /// </summary>
        /// <param name="payslipCode">ESR or EPS payslip code</param>
        /// <returns>Created reader</returns>
        public static PayslipReader CreateReader(string payslipCode, bool ignoreAmountErrors = false)
        {
            try
            {
                return new PayslipReader(payslipCode, ignoreAmountErrors);
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Payment type. One of the three - ESR, RoterESPost, RoterESBank.
        /// </summary>
        public TzPaymentType PaymentType { get; private set; }

        /// <summary>
        /// Bank number. Will be empty for RoterESPost
        /// </summary>
        public string BankNum { get; set; } = String.Empty;

        /// <summary>
        /// Party number. 
        /// </summary>
        public string BankAccountNum { get; private set; } = String.Empty;

        /// <summary>
        /// Payment number used for find invoce. 
        /// </summary>
        public string PayslipCode { get; private set; } = String.Empty;

        /// <summary>
        /// Payment number without Party number
        /// </summary>
        public string NotUniquePayslipCode { get; private set; } = String.Empty;

        private string payslip = String.Empty;
        private readonly string m_correctSymbols = "0123456789<>+";

        
        /// <summary>
        /// Constructs a reader
        /// </summary>
        /// <param name="payslip">ESR or EPS payslip code</param>
        public PayslipReader(string payslip, bool ignoreAmountErrors = false)
        {
            this._ignoreAmountErrors = ignoreAmountErrors;
            this.payslip = payslip.Trim();
            this.Parse();
        }

        private void Parse()
        {
            string payslipCopy = this.payslip;
            this.payslip = this.payslip.Replace(" ", "");
            if (this.payslip == String.Empty)
            {
                throw new ESRException(TzCommandError.ESR_INVALID_PAYSLIP_CODE);
            }
            
            if (this.payslip[0] == '-')
            {
                this.payslip = this.payslip.Remove(0, 1);
            }

            if (this.payslip[this.payslip.Length - 1] != '>')
            {
                throw new ESRException(TzCommandError.ESR_INVALID_PAYSLIP_CODE);
            }

            foreach (char sym in this.payslip)
            {
                if (this.m_correctSymbols.IndexOf(sym.ToString()) == -1)
                {
                    throw new ESRException(TzCommandError.ESR_INVALID_PAYSLIP_CODE);
                }
            }

            List<string> parts = new List<string>();
            List<bool> greater = new List<bool>();
            while (this.payslip.IndexOf('>') != -1 || this.payslip.IndexOf('+') != -1)
            {
                int greaterIndex = this.payslip.IndexOf('+');
                int lowerIndex = this.payslip.IndexOf('>');
                int splitIndex = Math.Min(greaterIndex, lowerIndex) == -1 ? Math.Max(greaterIndex, lowerIndex) : Math.Min(greaterIndex, lowerIndex);

                string part = this.payslip.Substring(0, splitIndex);
                parts.Add(part);
                greater.Add(splitIndex == greaterIndex);

                this.payslip = this.payslip.Remove(0, splitIndex + 1);
            }

            // ESR payslip pattern: ?<BankNumber>BankAccount+RefNum> or ?<BankNum>Bank+RefNum>
            // Resulting payslipcode: Bank+RefNum
            if (parts.Count == 3 && !greater[0] && greater[1] && !greater[2])
            {
                if (parts[1].Length < 6)
                {
                    throw new ESRException(TzCommandError.ESR_INVALID_PAYSLIP_CODE);
                }

                this.BankAccountNum = parts[2];
                this.PayslipCode = parts[2] + parts[1].Substring(0, 6);
                ESRNumber esrNumber = new ESRNumber(payslipCopy, this._ignoreAmountErrors);
                this.PayslipCode = esrNumber.UniquePartyNum != String.Empty ? esrNumber.UniquePartyNum : esrNumber.PartyNum;
                this.NotUniquePayslipCode = esrNumber.PartyNum;

                // sometimes esr payslip not contains party number, 
                // then the reference number is used.
                if (this.PayslipCode == String.Empty)
                {
                    this.PayslipCode = esrNumber.ReferenceNum;
                }
                this.PaymentType = TzPaymentType.ESR;
            }
            // Post payslip patter: ?<BankAccount>
            // Post code pattern: BankAccount
            else if (parts.Count == 1 && !greater[0])
            {
                this.BankAccountNum = parts[0];
                this.PayslipCode = parts[0];
                this.PaymentType = TzPaymentType.RoterESPost;
            }
            // Bank payslip pattern: ?<Bank+PayslipCode>
            // Bank Payslip-code: PayslipCode
            // Bank number: 5 digits subsequence after first two. Leading zeros are removed
            else if (parts.Count == 2 && greater[0] && !greater[1])
            {
                if (parts[1].Length < 7)
                {
                    throw new ESRException(TzCommandError.ESR_INVALID_PAYSLIP_CODE);
                }
                this.PayslipCode = parts[1];
                this.PaymentType = TzPaymentType.RoterESBank;
                this.BankNum = this.PayslipCode.Substring(2, 5);
                while (this.BankNum.Length > 0)
                {
                    if (this.BankNum[0] != '0')
                    {
                        break;
                    }
                    else
                    {
                        this.BankNum = this.BankNum.Remove(0, 1);
                    }
                }
            }
            else
            {
                throw new ESRException(TzCommandError.ESR_INVALID_PAYSLIP_CODE);
            }
        }
    }
}

/*
 * Payment record of type TA_870 that carries three free-text message lines and a check for whether
 * they are all blank.
 */
using System;
using IxtaVik;

namespace IxtaVik.Impl
{
    public class TA870PaymentRecord : PaymentRecord
    {
        private string messageLine1;
        private string messageLine2;
        private string messageLine3;        

        public override TRANSACTION_TYPE TransactionType{ get{ return TRANSACTION_TYPE.TA_870;} }

        public string MessageLine1
        {
            get
            {
                return this.messageLine1;
            }
            set
            {
                this.messageLine1 = value;
            }
        }

        public string MessageLine2
        {
            get
            {
                return this.messageLine2;
            }
            set
            {
                this.messageLine2 = value;
            }
        }

        public string MessageLine3
        {
            get
            {
                return this.messageLine3;
            }
            set
            {
                this.messageLine3 = value;
            }
        }

        /// <summary>
        /// Joins the three lines and trims them, with null counting as empty; the third line is
        /// read through MessageLine3, which returns the same field. For example, null, " ", null
        /// gives true.
        /// </summary>
        public virtual bool IsMessageEmpty()
        {
            return (this.messageLine1 + messageLine2 + MessageLine3).Trim().Length == 0;
        }
    }
}

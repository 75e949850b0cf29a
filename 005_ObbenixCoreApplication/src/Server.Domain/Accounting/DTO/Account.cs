/*
 * Holds an account's Id, Code, numeric Type, StartingBalance, StartingBalanceFc and VatCode as
 * plain settable properties with no behaviour.
 */
using System;

namespace Obbenix.Core.Server.Domain.Accounting.DTO
{
    public class Account
    {
        public int Id { get; set; }
        public string Code { get; set; }
        public int Type { get; set; }
        public decimal StartingBalance { get; set; }
        public decimal StartingBalanceFc { get; set; }
        public string VatCode { get; set; }
    }
}

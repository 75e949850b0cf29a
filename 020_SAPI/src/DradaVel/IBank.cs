using System;
using System.Runtime.InteropServices;

namespace DradaVel
{
    /// <summary>
    /// Type for EFCA bank
    /// </summary>
    [Guid("780A86D3-A43D-4077-A379-02F1B3DF8C17")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IBank
    {
        /// <summary>
        /// Bank ID
        /// </summary>
        [DispId(0)]
        int ID { get; set; }
        /// <summary>
        /// Bank code
        /// </summary>
        [DispId(1)]
        string Code { get; set; }
        /// <summary>
        /// Name of the bank
        /// </summary>
        [DispId(2)]
        string Name { get; set; }
        /// <summary>
        /// Address
        /// </summary>
        [DispId(3)]
        string Address { get; set; }
        /// <summary>
        /// Post code
        /// </summary>
        [DispId(4)]
        string BankPC { get; set; }
        /// <summary>
        /// City
        /// </summary>
        [DispId(5)]
        string City { get; set; }
        /// <summary>
        /// PO box
        /// </summary>
        [DispId(6)]
        string PostAddress { get; set; }
        /// <summary>
        /// Swift code
        /// </summary>
        [DispId(7)]
        string Swift { get; set; }
        /// <summary>
        /// Zip code
        /// </summary>
        [DispId(8)]
        string ZipCode { get; set; }
        /// <summary>
        /// Country code
        /// </summary>
        [DispId(9)]
        string CountryCode { get; set; }
        /// <summary>
        /// Country ID
        /// </summary>
        [DispId(10)]
        int CountryFID { get; set; }

        /// <summary>
        /// Reset interface
        /// </summary>
        [DispId(100)]
        void Reset();
    }
}

/*
 * Defines a contact person for COM clients. It holds references to a party and a person role, name
 * parts, title and salutation, contact numbers and email, and an obsolete IsMale flag, with Reset
 * at dispatch ID 100.
 */
using System;
using System.Runtime.InteropServices;

namespace TelneZa
{
    /// <summary>
    /// The fixed Guid and dispatch IDs 0 to 13 are the binding contract for compiled COM clients.
    /// </summary>
    [ComVisible(true)]
    [Guid("E084F3B8-EE49-4C1E-9563-DCD594F5688E")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IPerson
    {
        #region IPerson Members

        [DispId(0)]
        int ID
        {
            get;
            set;
        }

        /// <summary>
        /// PartyFID and PersonRoleFID are plain integers, and the interface holds no object
        /// reference to the party itself.
        /// </summary>
        [DispId(1)]
        int PartyFID
        {
            get;
            set;
        }

        [DispId(2)]
        int PersonRoleFID
        {
            get;
            set;
        }

        [DispId(3)]
        string FirstName
        {
            get;
            set;
        }

        [DispId(4)]
        string MiddleName
        {
            get;
            set;
        }

        [DispId(5)]
        string LastName
        {
            get;
            set;
        }

        [DispId(6)]
        string Email
        {
            get;
            set;
        }

        [DispId(7)]
        string JobTitle
        {
            get;
            set;
        }

        [DispId(8)]
        string Mobile
        {
            get;
            set;
        }

        [DispId(9)]
        string Salutation
        {
            get;
            set;
        }

        [DispId(10)]
        string Telephone
        {
            get;
            set;
        }

        [DispId(11)]
        string Title
        {
            get;
            set;
        }

        [DispId(12)]
        string TitleSuffix
        {
            get;
            set;
        }

        /// <summary>
        /// Obsolete only raises a compiler warning for .NET callers, and COM clients still reach
        /// IsMale through dispatch ID 13.
        /// </summary>
        [Obsolete]
        [DispId(13)]
        bool IsMale
        {
            get; set;
        }

        #endregion

        [DispId(100)]
        void Reset();
    }
}

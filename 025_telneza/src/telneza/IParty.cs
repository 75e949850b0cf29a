/*
 * Defines the party record that COM clients read and write by dispatch ID. It holds stored fields
 * for numbering, names, address lines, contact data and country and language references. It then
 * gives read-only views of the linked person, debtor and creditor objects and of the country and
 * language codes. Reset sits at ID 100, apart from the property IDs.
 */
namespace TelneZa
{
    using System;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Compiled COM clients bind to the Guid and to each DispId, so changing either breaks clients
    /// built against the old values.
    /// </summary>
    [ComVisible(true)]
    [Guid("C3241AAC-2685-49BC-BE0A-914650566844")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IParty
    {
        #region Properties when party

        [DispId(0)]
        int ID
        {
            get;
            set;
        }

        [DispId(1)]
        int CountryFID
        {
            get;
            set;
        }

        [DispId(2)]
        int LanguageFID
        {
            get;
            set;
        }

        [DispId(3)]
        string ShortName
        {
            get;
            set;
        }

        [DispId(4)]
        string Name
        {
            get;
            set;
        }

        [DispId(5)]
        string Line1
        {
            get;
            set;
        }

        [DispId(6)]
        string Line2
        {
            get;
            set;
        }

        [DispId(7)]
        string City
        {
            get;
            set;
        }


        [DispId(8)]
        string Address1
        {
            get;
            set;
        }

        [DispId(9)]
        string Address2
        {
            get;
            set;
        }

        [DispId(10)]
        string AddressBlock
        {
            get;
            set;
        }

        [DispId(11)]
        string Email
        {
            get;
            set;
        }

        [DispId(12)]
        string Remarks
        {
            get;
            set;
        }

        [DispId(13)]
        string Telefax
        {
            get;
            set;
        }

        [DispId(14)]
        string Telephone
        {
            get;
            set;
        }

        [DispId(15)]
        string Web
        {
            get;
            set;
        }

        [DispId(16)]
        bool IsPrivate
        {
            get;
            set;
        }

        [DispId(17)]
        int PartyNum
        {
            get;
            set;
        }


        [DispId(18)]
        string FreePartyNum
        {
            get;
            set;
        }

        #endregion

        /// <summary>
        /// Both flags are get-only, and nothing in this interface creates the debtor or creditor.
        /// </summary>
        [DispId(19)]
        bool IsHaveDebtor
        {
            get;
        }

        [DispId(20)]
        bool IsHaveCreditor
        {
            get;
        }

        /// <summary>
        /// Person, Debtor and Creditor return other dispatch interfaces, so a script can chain
        /// calls such as Party.Person.LastName.
        /// </summary>
        [DispId(21)]
        IPerson Person
        {
            get;
        }

        [DispId(22)]
        IDebtor Debtor
        {
            get;
        }

        [DispId(23)]
        ICreditor Creditor
        {
            get;
        }

        /// <summary>
        /// CountryCode and LanguageCode have no setters, so a client that wants to change the
        /// country or language writes CountryFID or LanguageFID instead.
        /// </summary>
        [DispId(24)]
        string CountryCode
        {
            get;
        }

        [DispId(25)]
        string LanguageCode
        {
            get;
        }

        /// <summary>
        /// Zip takes dispatch ID 26, after the read-only members, although it is a read-write
        /// field.
        /// </summary>
        [DispId(26)]
        string Zip
        {
            get;
            set;
        }

        [DispId(100)]
        void Reset();
    }
}

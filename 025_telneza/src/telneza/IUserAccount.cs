/*
 * Defines a user account exposed to COM. Clients can set the ID, name, login, address and contact
 * fields, and can read the login time, user group name and LocLanguageCode.
 */
namespace TelneZa
{
    using System;
    using System.Runtime.InteropServices;

    [ComVisible(true)]
    [Guid("FD31ABA1-7ABE-4116-83A5-AB48B459C3B4")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IUserAccount
    {
        /// <summary>
        /// Dispatch IDs here start at 1 and no member uses 2, and existing numbers must not shift
        /// when members are added because compiled clients bind to them.
        /// </summary>
        [DispId(1)]
        int ID
        {
            get;
            set;
        }

        [DispId(3)]
        string Name
        {
            get;
            set;
        }

        [DispId(4)]
        string Login
        {
            get;
            set;
        }

        /// <summary>
        /// LoginTime, UserGroup and LocLanguageCode have no setters, and UserGroup is a string, not
        /// an IUserGroup object.
        /// </summary>
        [DispId(5)]
        DateTime LoginTime
        {
            get;
        }

        [DispId(6)]
        string Street
        {
            get;
            set;
        }

        [DispId(7)]
        string ZipCode
        {
            get;
            set;
        }

        [DispId(8)]
        string City
        {
            get;
            set;
        }

        [DispId(9)]
        string Country
        {
            get;
            set;
        }

        [DispId(10)]
        string BusinessEMail
        {
            get;
            set;
        }

        [DispId(11)]
        string BusinessEMail2
        {
            get;
            set;
        }

        [DispId(12)]
        string PrivateEMail
        {
            get;
            set;
        }

        [DispId(13)]
        string BusinessPhone
        {
            get;
            set;
        }

        [DispId(14)]
        string MobilePhone
        {
            get;
            set;
        }

        [DispId(15)]
        string UserGroup
        {
            get;
        }

        /// <summary>
        /// LocLanguageCode is an int, while IRepLanguage carries its Code as a string.
        /// </summary>
        [DispId(16)]
        int LocLanguageCode
        {
            get;
        }
    }
}

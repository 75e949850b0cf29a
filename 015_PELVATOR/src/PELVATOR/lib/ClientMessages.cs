/*
 * Declares client action flags, login choices, and two delegates for command errors and login
 * events.
 */
namespace PelvaTor
{
    using System;

    using IxtaVik;

    /// <summary>
    /// Each value is a distinct bit, so actions combine: MODAL | TIMER gives 0x03, and NONE (0)
    /// means no action is set.
    /// </summary>
    [Flags]
    public enum ClientAction
    {
        NONE                  = 0x00
        , MODAL               = 0x01
        , TIMER               = 0x02
        , SET_EINVOICE_INBOX  = 0x04
        , SET_SCAN_INBOX      = 0x08
        , SET_CREDENTIALS     = 0x10
        , FILL_COMPANY        = 0x20
    }

    public delegate TzCommandError CommandErrorEventHandler();

    public enum LoginAction
    {
        None               = 0
        , RegisterNewUser  = 1
        , AnonymousLogin   = 2
    }

    public delegate void LoginEventHandler( Boolean isAnonymous, String userName, String password );
}

/*
 * Shows the password dialogs modally over the owner control and returns the entered text, or
 * throws PasswordNotEnteredException when the dialog closes with anything but OK. Both methods
 * first move themselves onto the owner's UI thread, so callers on worker threads can use them.
 */
using System;
using System.Windows.Forms;
using IxtaVik.Encryption;
using IxtaVik;

namespace PelvaTor.Encryption
{
    /// <summary>
    /// OBBENIX implementation of <see cref="IPasswordProvider"/>
    /// </summary>
    public class PasswordProvider : IPasswordProvider
    {
        private readonly Control _owner;

        public PasswordProvider(Control owner)
        {
            _owner = owner;
        }

        public string ChangePasword()
        {
            // When called off the owner's UI thread, re-invokes itself there and returns that
            // call's result; a null owner skips this and shows the dialog on the calling thread
            // with no owner.
            if(_owner != null && _owner.InvokeRequired)
            {
                return (string)_owner.Invoke(new Func<string>(ChangePasword));
            }

            // Password is read before the using block disposes the form.
            using(FormPasswordCreate form = new FormPasswordCreate())
            {
                if(form.ShowDialog(_owner).Equals(DialogResult.OK))
                {
                    return form.Password;
                }
                else
                {
                    throw new PasswordNotEnteredException();
                }
            }
        }

        public string GetPassword()
        {
            if(_owner != null && _owner.InvokeRequired)
            {
                return (string)_owner.Invoke(new Func<string>(GetPassword));
            }

            using(FormPassword form = new FormPassword())
            {
                if(form.ShowDialog(_owner) == DialogResult.OK)
                {
                    return form.Password;
                }
                else
                {
                    throw new PasswordNotEnteredException();
                }
            }
        }
    }
}

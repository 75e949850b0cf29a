/*
 * Keeps a single wait-message form in a static field that every caller shares. ShowWaitMessage
 * creates the form on first use, gives it an owner, sets its text, options and id, and shows it
 * modally or modelessly. HideWaitMessage forwards an id to the form's own Hide. The Disposed
 * handler clears the field, so the next call builds a new form.
 */
using System.Windows.Forms;
using System.Linq;
using PelvaTor;

namespace IxtaVik
{
    public static class TzWaitMessageUtils
    {
        private static TzFormWaitMessage formWaitMessage;

        public static void ShowWaitMessage(Form owner, string caption, string message, TzWaitOptionsEnum options, bool isModal, TzWaitEnum id)
        {
            if (formWaitMessage == null)
            {
                formWaitMessage = new TzFormWaitMessage();
                formWaitMessage.Name = "FormWaitMessage";
                formWaitMessage.Caption = "Please wait...";
                formWaitMessage.Message = "Load Template Settings";
                formWaitMessage.Disposed += delegate(object sender, System.EventArgs args) { formWaitMessage = null; };
            }
            else
                formWaitMessage.Owner = null; // Reset the owner
            // Take the last active form of the
            // application as owner.
            formWaitMessage.Owner = owner ?? 
                                    (Application.OpenForms.Count == 0 // no open forms at all
                                     ? null  // the wait message will stand alone
                                     : Application.OpenForms.Cast<Form>().LastOrDefault(f => f != formWaitMessage)); 

            // Caption and message set during creation are replaced here on every call.
            formWaitMessage.Caption = caption;
            formWaitMessage.Message = message;
            formWaitMessage.WaitOptions = options;
            formWaitMessage.ID = id;
            
            // ShowDialog throws on a form that is already visible, so the form is hidden first;
            // the call then blocks until the dialog closes.
            if (isModal)
            {
                if (formWaitMessage.Visible) formWaitMessage.Hide();
                formWaitMessage.ShowDialog();
            }
            else if (!formWaitMessage.Visible)
            {
                formWaitMessage.Show();
                formWaitMessage.BringToFront();
            }
        }

        /// <summary>
        /// Does nothing when no form exists or the last one was disposed.
        /// </summary>
        public static void HideWaitMessage(TzWaitEnum id)
        {
            if (formWaitMessage != null)
                formWaitMessage.Hide(id);
        }
    }
}

/*
 * Holds settings text, reports whether it is activated, and asks for credentials, returning a
 * DialogResult.
 */
using System.Windows.Forms;

namespace PelvaTor
{
  public interface IEinvoiceManager
  {
    string Settings { get; set; }

    bool Activated { get; }

    DialogResult SetCredentials();
  }
}

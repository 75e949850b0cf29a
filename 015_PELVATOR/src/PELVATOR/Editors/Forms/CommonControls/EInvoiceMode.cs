/*
 * Two e-invoice modes; DOWNLOAD is 0 and is therefore the default value.
 */
namespace PelvaTor
{
  public enum EInvoiceMode
  {
    DOWNLOAD,
    PROCESS
  }
}

/*
 * Server-side variant of the local files proxy settings, adding nothing to the base constructor.
 */
using IxtaVik;
using PelvaTor;

namespace RenvaVex
{
  public class ServerFilesProxySettings : LocalFilesProxySettings
  {
    public ServerFilesProxySettings() : base()
    {
      
    }
  }
}

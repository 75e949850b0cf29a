/*
 * Carries a source folder and a nested file proxy settings object for a file copy action.
 */
using System;

using IxtaVik;
using PelvaTor;


namespace RenvaVex
{
  public class CopyFilesSettings: Settings
  {
    public CopyFilesSettings()
    {

    }
    public String SourceFolder { get; set; }
    public ISettings FileProxySettings { get; set; }
  }
 

}

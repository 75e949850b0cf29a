/*
 * Two task kinds plus a handler delegate that receives one DefferedTask.
 */
namespace PelvaTor
{
  public enum DefferedTaskEnum
  {
    MonitorProperties,
    ImportProperties
  }

  public delegate void DefferedTaskEventHandler( DefferedTask task );  
}

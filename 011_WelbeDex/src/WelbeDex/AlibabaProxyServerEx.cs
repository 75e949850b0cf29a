/*
 * Service type hosted by App. Every call is forwarded to AlibabaProxyServer, and Done additionally
 * shuts down the whole host application.
 */
using ATM;
using System.ServiceModel;
using System.Threading;
using System.Windows.Forms;

namespace LORRADEX
{
  /// <summary>
  /// Lets exception details reach the client inside WCF faults.
  /// </summary>
  [ServiceBehavior(IncludeExceptionDetailInFaults = true)]
  public class AlibabaProxyServerEx : AlibabaProxyServer
  {
    public override bool Init(out string message)
    {
      return base.Init(out message);
    }

    public override void Done()
    {
      base.Done();
      // Shutdown runs as a thread-pool item after a 100 ms pause, so Done returns to the caller
      // before the icon is removed and the application exits.
      ThreadPool.QueueUserWorkItem((x) =>
        {
          Thread.Sleep(100);
          App.instance.DoneIcon();
          Application.DoEvents();
          Application.Exit();
        });
    }

    public override IAlibabaMandantResult CreateMandant()
    {
      return base.CreateMandant();
    }

    public override IAlibabaObjectResult InvokeMethod(IAlibabaObject obj, string method, object[] args)
    {
      return base.InvokeMethod(obj, method, args);
    }

    public override IAlibabaObjectResult GetProperty(IAlibabaObject obj, string property)
    {
      return base.GetProperty(obj, property);
    }

    public override IAlibabaObjectResult SetProperty(IAlibabaObject obj, string property, object value)
    {
      return base.SetProperty(obj, property, value);
    }

  }
}

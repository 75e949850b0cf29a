/*
 * Client side of a named-pipe link to a separate host process. Init starts that process with a
 * fresh GUID and waits for it to set a named event. It then opens a WCF channel to the pipe
 * address built from the same GUID and asks the host to initialise. Every later call goes through
 * that channel, and any result that is itself an IAlibabaObject is registered and given the proxy,
 * so its own calls reach the host. Done, Dispose and a channel fault all close the channel, stop
 * the process and detach the proxy from every registered object.
 */
using ATM;
using System;
using System.Diagnostics;
using System.IO;
using System.ServiceModel;
using System.Threading;
using System.Collections.Generic;
using System.ServiceModel.Channels;

namespace LORRADEX
{
  public class AlibabaProxyClient : IDisposable, IAlibabaProxy
  {
    IAlibabaProxy _proxy;
    ChannelFactory<IAlibabaProxy> _factory;
    Process _process;
    /// <summary>
    /// Holds the objects that PrepareObject gave a proxy; Done detaches and clears them.
    /// </summary>
    HashSet<IAlibabaObject> objects = new HashSet<IAlibabaObject>();


    private IContextChannel Channel
    {
      get { return (IContextChannel)_proxy; }
    }

    public bool Init(out string message)
    {
      message = null;
      Logger.LogMessage("AlibabaProxyClient.Init", "");

      string fileName = "OBBENIX Exchange" + ".exe";


      // определить глобальный проход
      Guid guid = Guid.NewGuid();
      // The N format gives the GUID without hyphens. The same text is the process argument, the
      // key of the pipe address and the suffix of the event name, and App.Main picks it up as its
      // only argument.
      string strGUID = string.Format("{0:N}", guid);
      var uri = AlibabaTypes.URI(strGUID);

      // определить сигнал о том, что порт открыт
      EventWaitHandle ewh = new EventWaitHandle(false, EventResetMode.ManualReset, "Event-" + strGUID);
      // The 15 second budget covers starting the process, waiting for the signal and every retry
      // after a failed connect.
      Stopwatch sw = new Stopwatch();
      sw.Start();
      // Each pass is one attempt. A remote Init that answers false, or an unexpected exception,
      // leads to another pass until the budget runs out.
      while (true)
        try
        {
          if (sw.Elapsed.TotalSeconds > 15)
          {
            Logger.LogMessage("AlibabaProxyClient.Init", "Timeout 15 sec expired");
            return false;
          }

          // The process is started only once; later passes reuse it.
          if (_process == null)
          {
            //определение пути к файлу на диске
            string filePath = Path.Combine(AlibabaMandant.ObbenixDirectory, "Exchange", fileName);
            Logger.LogMessage("AlibabaProxyClient.Init", "filePath: " + filePath);
            Logger.LogMessage("AlibabaProxyClient.Init", "Process file path: " + filePath);
            if (!File.Exists(filePath))
            {
              string text = String.Format("File '{0}' not found", filePath);
              Logger.LogMessage("AlibabaProxyClient.Init", text);
              throw new FileNotFoundException(text);
            }

            Logger.LogMessage("AlibabaProxyClient.Init", "runPath: " + filePath);
            Logger.LogMessage("AlibabaProxyClient.Init", "Process start: '" + filePath + "'");
            ProcessStartInfo pi = new ProcessStartInfo(filePath, strGUID);
            Process proc = System.Diagnostics.Process.Start(pi);
            _process = proc;
          }

          Logger.LogMessage("AlibabaProxyClient.Init", "Wait signal");
          // The event is manual reset, so once the host sets it every later pass sees it at once.
          // Until then each pass waits up to one second and loops.
          if (!ewh.WaitOne(1000))
          {
            Logger.LogMessage("AlibabaProxyClient.Init", "Signal wait timeout 1 sec");
            continue;
          }

          Logger.LogMessage("AlibabaProxyClient.Init", "Signal fired");

          //Connect to the WCF service 
          if (_factory == null)
          {
            Logger.LogMessage("AlibabaProxyClient.Init", "Create factory " + uri);
            // These settings match those in App.StartHost: the receive timeout is unlimited and
            // messages may be up to Int32.MaxValue bytes.
            var binding = new NetNamedPipeBinding(NetNamedPipeSecurityMode.Transport);
            binding.ReceiveTimeout = TimeSpan.MaxValue;
            binding.MaxReceivedMessageSize = Int32.MaxValue;

            _factory = new ChannelFactory<IAlibabaProxy>(binding, new EndpointAddress(uri));
            Logger.LogMessage("AlibabaProxyClient.Init", "Factory created");
          }


          Logger.LogMessage("AlibabaProxyClient.Init", "Create proxy");
          // A new channel is created on every pass, including after the host answered Init with
          // false.
          _proxy = _factory.CreateChannel();
          Logger.LogMessage("AlibabaProxyClient.Init", "Proxy created");

          // Open throws when the pipe cannot be reached, and the general catch turns that into a
          // retry.
          Channel.Open();
          if (Channel?.State != CommunicationState.Opened)
            throw new Exception("Proxy state: " + (Channel?.State.ToString() ?? "null"));

          Logger.LogMessage("AlibabaProxyClient.Init", "Set OperationTimeout");
          // The fault handler disposes this whole client, which also ends the host process; each
          // call may then run for up to ten minutes.
          Channel.Faulted += Channel_Faulted;
          Channel.OperationTimeout = new TimeSpan(0, 10, 0);

          Logger.LogMessage("AlibabaProxyClient.Init", "Init proxy");
          // The host reports a failed Init through message; here the message is only logged and
          // the loop tries again.
          if (_proxy.Init(out message))
          {
            Logger.LogMessage("AlibabaProxyClient.Init", "Proxy inited");
            return true;
          }
          else
          {
            Logger.LogMessage("AlibabaProxyClient.Init", "Init proxy fault: " + message);
          }
        }
        catch (FileNotFoundException fileNotFoundException)
        {
          // A missing executable ends Init at once, with the exception text in message and no
          // retry.
          Logger.LogException("AlibabaProxyClient.Init", fileNotFoundException);
          message = fileNotFoundException.Message;
          return false;
        }
        catch (ThreadAbortException threadAbortException)
        {
          Logger.LogException("AlibabaProxyClient.Init", threadAbortException);
          return false;
        }
        catch (Exception ex)
        {
          Logger.LogException("AlibabaProxyClient.Init", ex);
          message = ex.Message;
          // Dropping proxy and factory makes the next pass build both anew after a 100 ms pause;
          // the process keeps running.
          _proxy = null;
          _factory = null;
          Thread.Sleep(100);
        }
    }

    public void Done()
    {
      Logger.LogMessage("AlibabaProxyClient.Done", "");

      // The remote Done and Close run only while the channel is Opened; the proxy reference is
      // cleared in every case.
      if (_proxy != null)
      {
        try
        {
          if (Channel?.State == CommunicationState.Opened)
          {
            _proxy.Done();
            Channel.Close();
          }
        }
        catch (Exception ex)
        {
          Logger.LogException("AlibabaProxyClient.Done", ex);
        }
        finally
        {
          _proxy = null;
        }
      }

      if (_process != null)
      {
        try
        {
          Logger.LogMessage("AlibabaProxyClient.Done", "Wait for exit 5 sec");
          // The host gets five seconds to exit after Done; if it has not exited by then, it is
          // killed.
          if (!_process.WaitForExit(5000))
          {
            Logger.LogMessage("AlibabaProxyClient.Done", "Kill process");
            _process.Kill();
          }

          Logger.LogMessage("AlibabaProxyClient.Done", string.Format("Process ExitCode: {0}", _process.ExitCode));
        }
        catch (Exception ex)
        {
          Logger.LogException("AlibabaProxyClient.Done", ex);
        }
        finally
        {
          _process = null;
        }
      }

      // Detaching runs last, so registered objects no longer hold the closed proxy.
      foreach (var obj in objects)
        obj.SetProxy(null);
      objects.Clear();
    }

    public IAlibabaMandantResult CreateMandant()
    {
      Logger.LogMessage("AlibabaProxyClient.CreateMandant", "");
      // The returned Mandant is registered so its own calls travel through this proxy.
      var result = _proxy.CreateMandant();
      // Every call passes its result through ThrowIfExistException before using it, because the
      // host sends failures inside the result rather than as faults.
      result.ThrowIfExistException();
      PrepareObject(result.Result);
      return result;
    }

    public IAlibabaStringResult ObjectName(IAlibabaObject obj)
    {
      Logger.LogMessage("AlibabaProxyClient.ObjectName", string.Format("name: {0} id: {1}", obj.ObjectName, obj.ID));
      var result = _proxy.ObjectName(obj);
      result.ThrowIfExistException();
      return result;
    }

    public IAlibabaObjectResult GetProperty(IAlibabaObject obj, string property)
    {
      Logger.LogMessage("AlibabaProxyClient.GetProperty", string.Format("name: {0} id: {1} property: {2}", obj.ObjectName, obj.ID, property));
      var result = _proxy.GetProperty(obj, property);
      result.ThrowIfExistException();
      return result;
    }

    public IAlibabaObjectResult SetProperty(IAlibabaObject obj, string property, object value)
    {
      Logger.LogMessage("AlibabaProxyClient.SetProperty", string.Format("name: {0} id: {1} property: {2} value: {3}", obj.ObjectName, obj.ID, property, value?.ToString()));
      var result = _proxy.SetProperty(obj, property, value);
      result.ThrowIfExistException();
      return result;
    }

    public IAlibabaObjectResult InvokeMethod(IAlibabaObject obj, string method, object[] args)
    {
      Logger.LogMessage("AlibabaProxyClient.InvokeMethod", string.Format("name: {0} id: {1} method: {2} args[{3}]", obj.ObjectName, obj.ID, method, args?.Length));
      var result = _proxy.InvokeMethod(obj, method, args);
      result.ThrowIfExistException();
      // Only object results get a proxy; plain values are returned as they are.
      if (result.Result is IAlibabaObject)
        PrepareObject(result.Result as IAlibabaObject);
      return result;
    }

    public void Dispose()
    {
      Logger.LogMessage("AlibabaProxyClient.Dispose", "");
      Done();
    }

    void PrepareObject(IAlibabaObject obj)
    {
      // An object already in the set keeps its proxy and is not set again.
      if (!objects.Contains(obj))
      {
        objects.Add(obj);
        obj.SetProxy(_proxy);
      }
    }

    /// <summary>
    /// Runs when the channel faults and disposes the whole client; it logs under the Init source
    /// name.
    /// </summary>
    void Channel_Faulted(object sender, EventArgs e)
    {
      Logger.LogMessage("AlibabaProxyClient.Init", "Channel_Faulted");
      Dispose();
    }
  }
}

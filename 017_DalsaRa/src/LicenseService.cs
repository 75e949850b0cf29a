/*
 * Exposes the native license functions as a WCF service. ILicenseServiceContract lists Init, Done,
 * and one operation for each import in LicenseDLL and LicenseGuiDLL. LicenseService implements
 * each import operation by calling the matching import and returning its result unchanged. WCF
 * sends ref parameters back in the reply, so strings the DLL replaces reach the remote client. A
 * managed exception from a call, such as a missing DLL or export, is written to the Windows event
 * log and turned into -1, while Init and Done share a static toExit flag behind a delayed shutdown
 * request published through exit.
 */
using System;
using System.ServiceModel;

namespace DalsaRa
{
/// <summary>
/// The contract keeps each import's parameter order and its ref or in choice, so each message
/// carries the same values the native call sees.
/// </summary>
[ServiceContract()]
public interface ILicenseServiceContract
{
    [OperationContract()]
    void Init();

    [OperationContract()]
    void Done();

    [OperationContract()]
    int openSession(ref string ASession, ref string ALicenseFilename);

    [OperationContract()]
    int closeSession();

    [OperationContract()]
    int getLastException(ref string Msg, ref int HelpCtx);

    [OperationContract()]
    int importData(ref string AData);

    [OperationContract()]
    int importEmergencyCode(ref string AEmergencyCode);

    [OperationContract()]
    int queryProperty(ref string AQuery, ref string AResult);

    [OperationContract()]
    int registerMobileAccess(ref string AComputername, ref string AInstallationCode);

    [OperationContract()]
    int unregisterMobileAccess(ref string AComputername, ref string AInstallationCode);

    [OperationContract()]
    int getLicenseDataByDialog(int AWnd, ref string AConnection, ref string ALicense, ref string ANewLicense);

    [OperationContract()]
    int getLocLicenseDataByDialog(int AWnd, string ALocalizationXML, ref String AConnection, ref string ALicense, ref string ANewLicense);

    /// <summary>
    /// Named differently from getLastException because a contract cannot hold two operations of
    /// that name. This one reaches licensegui.dll.
    /// </summary>
    [OperationContract()]
    int getLastGUIException(ref string message, ref int helpContext);
    [OperationContract()]
    int getLicenseDataFromWeb(Int32 AWnd, ref String AConnection, ref String ALicense, ref String ANewLicense);
    [OperationContract()]
    int getLozalizedError(Int32 AWnd, String ALocalizationXML, Int32 AErorCode, ref String AErrorContent);
    [OperationContract()]
    int showEmergencyDialog(Int32 AWnd, ref String AInstallationCode, ref String AEmergencyCode);
    [OperationContract()]
    int showLocEmergencyDialog(Int32 AWnd, String ALocalizationXML, ref String AInstallationCode, ref String AEmergencyCode);
};

/// <summary>
/// Instances hold no fields of their own. toExit and exit are static, so every service instance WCF
/// creates sees the same shutdown state.
/// </summary>
public class LicenseService : ILicenseServiceContract
{
    /// <summary>
    /// Set by Done and cleared by Init. Only the delayed check that Done queues reads it.
    /// </summary>
    private static bool toExit = false;
    /// <summary>
    /// Raised once a Done's 60-second wait ends with toExit still set. Nothing in this class sets
    /// it back to false.
    /// </summary>
    public static bool exit = false;
    /// <summary>
    /// Writes ex.ToString(), which holds the type, message and stack, as an Error entry under a
    /// fixed event log source. The calling wrapper then returns -1.
    /// </summary>
    private void HandleException(Exception ex)
    {
        System.Diagnostics.EventLog.WriteEntry("Obbenix License", ex.ToString(), System.Diagnostics.EventLogEntryType.Error);
    }
    /// <summary>
    /// Clearing toExit makes any check already queued by Done find false when its 60 seconds end,
    /// so exit stays as it is.
    /// </summary>
    public void Init()
    {
        toExit = false;
    }

    /// <summary>
    /// Beendet den Dienst. Dazu gibt es eine 60 Sekunden Guard.
    /// Kommt innerhalb dieser Zeit ein Init(), dann wird der Dienst nicht beendet.
    /// </summary>
    public void Done()
    {
        toExit = true;
        // The async lambda gives its pool thread back at the await, and the check runs on a pool
        // thread after the delay. Done itself returns at once.
        System.Threading.ThreadPool.QueueUserWorkItem(async (x) => {
            await System.Threading.Tasks.Task.Delay(TimeSpan.FromSeconds(60));
            // Only the current value of toExit counts, and each Done starts its own timer.
            // Example: Done at 0 s, Init at 10 s, Done at 50 s; the first timer fires at 60 s,
            // finds toExit true and raises exit then.
            if (toExit)
            {
                exit = true;
            }
        });
    }
    
    /// <summary>
    /// Returns the DLL's status as is. On a managed exception the client gets only -1, and the
    /// exception text goes to the event log, not into the reply.
    /// </summary>
    public Int32 openSession(ref String ASession, ref String ALicenseFilename)
    {
        try
        {
            return LicenseDLL.openSession(ref ASession, ref ALicenseFilename);
        }
        catch (Exception ex)
        {
            // Catching here stops an exception such as DllNotFoundException from reaching WCF,
            // which would turn it into a fault for the client.
            HandleException(ex);
            return -1;
        }
    }

    public Int32 closeSession()
    {
        try
        {
            return LicenseDLL.closeSession();
        }
        catch (Exception ex)
        {
            HandleException(ex);
            return -1;
        }
    }
    /// <summary>
    /// Reads the last error recorded inside license.dll. Exceptions caught by this class are not
    /// included, since they go only to the event log.
    /// </summary>
    public Int32 getLastException(ref String Msg, ref Int32 HelpCtx)
    {
        try
        {
            return LicenseDLL.getLastException(ref Msg, ref HelpCtx);
        }
        catch (Exception ex)
        {
            HandleException(ex);
            return -1;
        }
    }
    public Int32 importData(ref String AData)
    {
        try
        {
            return LicenseDLL.importData(ref AData);
        }
        catch (Exception ex)
        {
            HandleException(ex);
            return -1;
        }
    }
    public Int32 importEmergencyCode(ref String AEmergencyCode)
    {
        try
        {
            return LicenseDLL.importEmergencyCode(ref AEmergencyCode);
        }
        catch (Exception ex)
        {
            HandleException(ex);
            return -1;
        }
    }
    /// <summary>
    /// AQuery and AResult both travel back in the reply, so the client sees AResult as the DLL left
    /// it.
    /// </summary>
    public Int32 queryProperty(ref String AQuery, ref String AResult)
    {
        try
        {
            return LicenseDLL.queryProperty(ref AQuery, ref AResult);
        }
        catch (Exception ex)
        {
            HandleException(ex);
            return -1;
        }
    }
    public Int32 registerMobileAccess(ref String AComputername, ref String AInstallationCode)
    {
        try
        {
            return LicenseDLL.registerMobileAccess(ref AComputername, ref AInstallationCode);
        }
        catch (Exception ex)
        {
            HandleException(ex);
            return -1;
        }
    }
    public Int32 unregisterMobileAccess(ref String AComputername, ref String AInstallationCode)
    {
        try
        {
            return LicenseDLL.unregisterMobileAccess(ref AComputername, ref AInstallationCode);
        }
        catch (Exception ex)
        {
            HandleException(ex);
            return -1;
        }
    }


    /// <summary>
    /// AWnd arrives as a number over the service and is handed unchanged to licensegui.dll, which
    /// runs inside this service's process.
    /// </summary>
    public int getLicenseDataByDialog(int AWnd, ref string AConnection, ref string ALicense, ref string ANewLicense)
    {
        try
        {
            return LicenseGuiDLL.getLicenseDataByDialog(AWnd, ref AConnection, ref ALicense, ref ANewLicense);
        }
        catch (Exception ex)
        {
            HandleException(ex);
            return -1;
        }
    }
    public int getLocLicenseDataByDialog(int AWnd, string ALocalizationXML, ref string AConnection, ref string ALicense, ref string ANewLicense)
    {
        try
        {
            return LicenseGuiDLL.getLocLicenseDataByDialog(AWnd, ALocalizationXML, ref AConnection, ref ALicense, ref ANewLicense);
        }
        catch (Exception ex)
        {
            HandleException(ex);
            return -1;
        }
    }
    /// <summary>
    /// Forwards to licensegui.dll's getLastException, so it reports errors from the dialog
    /// functions in this class, not from license.dll.
    /// </summary>
    public int getLastGUIException(ref string message, ref int helpContext)
    {
        try
        {
            return LicenseGuiDLL.getLastException(ref message, ref helpContext);
        }
        catch (Exception ex)
        {
            HandleException(ex);
            return -1;
        }
    }
    public int getLicenseDataFromWeb(Int32 AWnd, ref String AConnection, ref String ALicense, ref String ANewLicense)
    {
        try
        {
            return LicenseGuiDLL.getLicenseDataFromWeb(AWnd, ref AConnection, ref ALicense, ref ANewLicense);
        }
        catch (Exception ex)
        {
            HandleException(ex);
            return -1;
        }
    }
    /// <summary>
    /// The text comes back through AErrorContent. The int result is the DLL's own status, not the
    /// error code that was passed in.
    /// </summary>
    public int getLozalizedError(Int32 AWnd, String ALocalizationXML, Int32 AErorCode, ref String AErrorContent)
    {
        try
        {
            return LicenseGuiDLL.getLozalizedError(AWnd, ALocalizationXML, AErorCode, ref AErrorContent);
        }
        catch (Exception ex)
        {
            HandleException(ex);
            return -1;
        }
    }
    public int showEmergencyDialog(Int32 AWnd, ref String AInstallationCode, ref String AEmergencyCode)
    {
        try
        {
            return LicenseGuiDLL.showEmergencyDialog(AWnd, ref AInstallationCode, ref AEmergencyCode);
        }
        catch (Exception ex)
        {
            HandleException(ex);
            return -1;
        }
    }
    public int showLocEmergencyDialog(Int32 AWnd, String ALocalizationXML, ref String AInstallationCode, ref String AEmergencyCode)
    {
        try
        {
            return LicenseGuiDLL.showLocEmergencyDialog(AWnd, ALocalizationXML, ref AInstallationCode, ref AEmergencyCode);
        }
        catch (Exception ex)
        {
            HandleException(ex);
            return -1;
        }
    }
}
}

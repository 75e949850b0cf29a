/*
 * Exposes the native licensing calls as a WCF service contract. Its licensing operations carry the
 * same names and parameters as the LicenseDLL and LicenseGuiDLL imports, except that the GUI
 * library's error query is named getLastGUIException. Each returns the native Int32 status and
 * passes strings by ref, so changed values flow back to the client. The MarshalAs attributes only
 * affect COM and P/Invoke marshalling; WCF serialization does not use them.
 */
using System;
using System.ServiceModel;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace DalsaRa
{
    [ServiceContract]
    public interface ILicenseServiceContract
    {
        /// <summary>
        /// Init and Done return void and have no status code, so unlike the other operations they
        /// can report failure only as a fault.
        /// </summary>
        [OperationContract]
        void Init();
        [OperationContract]
        void Done();

        [OperationContract]
        Int32 openSession(ref System.String ASession, ref System.String ALicenseFilename);
        [OperationContract]
        Int32 closeSession();
        /// <summary>
        /// Matches LicenseDLL.getLastException; both Msg and HelpCtx are ref, so the message text
        /// and the help context come back together.
        /// </summary>
        [OperationContract]
        Int32 getLastException([MarshalAs(UnmanagedType.BStr)] ref System.String Msg,
                                                   ref System.Int32 HelpCtx);


        [OperationContract]
        Int32 importData(ref System.String AData);

        [OperationContract]
        Int32 importEmergencyCode([MarshalAs(UnmanagedType.BStr)] ref System.String AEmergencyCode);

        [OperationContract]
        Int32 queryProperty([MarshalAs(UnmanagedType.BStr)] ref System.String AQuery,
                            [MarshalAs(UnmanagedType.BStr)] ref System.String AResult);

        [OperationContract]
        Int32 registerMobileAccess([MarshalAs(UnmanagedType.BStr)] ref System.String AComputername,
                                   [MarshalAs(UnmanagedType.BStr)] ref System.String AInstallationCode);

        [OperationContract]
        Int32 unregisterMobileAccess([MarshalAs(UnmanagedType.BStr)] ref System.String AComputername,
                                     [MarshalAs(UnmanagedType.BStr)] ref System.String AInstallationCode);

        /// <summary>
        /// AWnd is Int32 in every dialog operation, matching the native imports, so a handle value
        /// must be narrowed to 32 bits before it is passed.
        /// </summary>
        [OperationContract]
        Int32 getLicenseDataByDialog(Int32 AWnd, [MarshalAs(UnmanagedType.BStr)] ref System.String AConnection,
                                                      [MarshalAs(UnmanagedType.BStr)] ref System.String ALicense,
                                                      [MarshalAs(UnmanagedType.BStr)] ref System.String ANewLicense);
        /// <summary>
        /// ALocalizationXML is passed by value, so it is input only; the connection and license
        /// strings are ref and can come back changed.
        /// </summary>
        [OperationContract]
        Int32 getLocLicenseDataByDialog(Int32 AWnd, [MarshalAs(UnmanagedType.BStr)] System.String ALocalizationXML,
                                        [MarshalAs(UnmanagedType.BStr)] ref System.String AConnection,
                                        [MarshalAs(UnmanagedType.BStr)] ref System.String ALicense,
                                        [MarshalAs(UnmanagedType.BStr)] ref System.String ANewLicense);

        /// <summary>
        /// Named apart from getLastException because licensegui.dll exports its own
        /// getLastException, and a WCF contract cannot hold two operations with the same name.
        /// </summary>
        [OperationContract]
        Int32 getLastGUIException([MarshalAs(UnmanagedType.BStr)] ref System.String message,
                                                  ref System.Int32 helpContext);

        [OperationContract]
        Int32 getLicenseDataFromWeb(Int32 AWnd, [MarshalAs(UnmanagedType.BStr)] ref System.String AConnection,
                                                       [MarshalAs(UnmanagedType.BStr)] ref System.String ALicense,
                                                       [MarshalAs(UnmanagedType.BStr)] ref System.String ANewLicense);
        [OperationContract]
        Int32 getLozalizedError(Int32 AWnd, [MarshalAs(UnmanagedType.BStr)] System.String ALocalizationXML,
                                                   Int32 AErorCode, [MarshalAs(UnmanagedType.BStr)] ref System.String AErrorContent);

        [OperationContract]
        Int32 showEmergencyDialog(Int32 AWnd, [MarshalAs(UnmanagedType.BStr)] ref System.String AInstallationCode,
                                                     [MarshalAs(UnmanagedType.BStr)] ref System.String AEmergencyCode);

        [OperationContract]
        Int32 showLocEmergencyDialog(Int32 AWnd, [MarshalAs(UnmanagedType.BStr)] System.String ALocalizationXML,
                                                            [MarshalAs(UnmanagedType.BStr)] ref System.String AInstallationCode,
                                                            [MarshalAs(UnmanagedType.BStr)] ref System.String AEmergencyCode);
    }
}

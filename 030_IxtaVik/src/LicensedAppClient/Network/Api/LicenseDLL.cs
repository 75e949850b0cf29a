/*
 * Declares P/Invoke bindings for two native libraries: LicenseDLL maps the session, import,
 * property query and mobile registration calls to license.dll, and LicenseGuiDLL maps the dialog,
 * web and localized-error calls to licensegui.dll. Every import returns an int status, marshals
 * its strings as BSTR and sets ExactSpelling and SetLastError. Each class declares its own
 * getLastException, bound to that library's export. A library is located and loaded on the first
 * call into it, and a missing file surfaces at that point as a DllNotFoundException.
 */
using System;
using System.Runtime.InteropServices;

namespace DalsaRa
{
    public static class LicenseDLL
    {
        /// <summary>
        /// ExactSpelling makes the runtime look up only the EntryPoint name as written, without A
        /// or W suffixes; SetLastError saves the Win32 error after the call for
        /// Marshal.GetLastWin32Error. CharSet changes nothing for these strings, since each one
        /// carries an explicit BStr marshalling.
        /// </summary>
        [DllImport("license.dll", CharSet = CharSet.Unicode,
                EntryPoint = "openSession", ExactSpelling = true, SetLastError = true)]
        public static extern int openSession([MarshalAs(UnmanagedType.BStr)] ref System.String ASession, 
                                             [MarshalAs(UnmanagedType.BStr)] ref System.String ALicenseFilename);

        [DllImport("license.dll", CharSet = CharSet.Unicode,
                        EntryPoint = "closeSession", ExactSpelling = true, SetLastError = true)]
        public static extern int closeSession();

        /// <summary>
        /// LicenseGuiDLL declares a method with the same name; the class name decides which
        /// library's export is called.
        /// </summary>
        [DllImport("license.dll", CharSet = CharSet.Unicode,
                EntryPoint = "getLastException", ExactSpelling = true, SetLastError = true)]
        public static extern int getLastException([MarshalAs(UnmanagedType.BStr)] ref System.String Msg,
                                                   ref System.Int32 HelpCtx);

        [DllImport("license.dll", CharSet = CharSet.Unicode,
                EntryPoint = "importData", ExactSpelling = true, SetLastError = true)]
        public static extern int importData([MarshalAs(UnmanagedType.BStr)] ref System.String AData);

        [DllImport("license.dll", CharSet = CharSet.Unicode,
                EntryPoint = "importEmergencyCode", ExactSpelling = true, SetLastError = true)]
        public static extern int importEmergencyCode([MarshalAs(UnmanagedType.BStr)] ref System.String AEmergencyCode);

        [DllImport("license.dll", CharSet = CharSet.Unicode,
                EntryPoint = "queryProperty", ExactSpelling = true, SetLastError = true)]
        public static extern int queryProperty([MarshalAs(UnmanagedType.BStr)] ref System.String AQuery,
                                               [MarshalAs(UnmanagedType.BStr)] ref System.String AResult);

        /// <summary>
        /// registerMobileAccess and unregisterMobileAccess take the same two ref strings, so either
        /// may return a changed computer name or installation code.
        /// </summary>
        [DllImport("license.dll", CharSet = CharSet.Unicode,
                EntryPoint = "registerMobileAccess", ExactSpelling = true, SetLastError = true)]
        public static extern int registerMobileAccess([MarshalAs(UnmanagedType.BStr)] ref System.String AComputername,
                                                      [MarshalAs(UnmanagedType.BStr)] ref System.String AInstallationCode);

        [DllImport("license.dll", CharSet = CharSet.Unicode,
                EntryPoint = "unregisterMobileAccess", ExactSpelling = true, SetLastError = true)]
        public static extern int unregisterMobileAccess([MarshalAs(UnmanagedType.BStr)] ref System.String AComputername,
                                                        [MarshalAs(UnmanagedType.BStr)] ref System.String AInstallationCode);
    }

    /// <summary>
    /// Every method here takes AWnd as Int32, so a value held as IntPtr must fit in 32 bits; in a
    /// 64-bit process IntPtr.ToInt32 throws OverflowException when it does not.
    /// </summary>
    public static class LicenseGuiDLL
    {
        [DllImport("licensegui.dll", CharSet = CharSet.Unicode,
                EntryPoint = "getLicenseDataByDialog", ExactSpelling = true, SetLastError = true)]
        public static extern int getLicenseDataByDialog(Int32 AWnd, [MarshalAs(UnmanagedType.BStr)] ref System.String AConnection,
                                                      [MarshalAs(UnmanagedType.BStr)] ref System.String ALicense,
                                                      [MarshalAs(UnmanagedType.BStr)] ref System.String ANewLicense);

        /// <summary>
        /// ALocalizationXML is passed by value: a temporary BSTR is made for the call and freed
        /// afterwards, so changes made by the native code are not seen.
        /// </summary>
        [DllImport("licensegui.dll", CharSet = CharSet.Unicode,
                EntryPoint = "getLocLicenseDataByDialog", ExactSpelling = true, SetLastError = true)]
        public static extern int getLocLicenseDataByDialog(Int32 AWnd, [MarshalAs(UnmanagedType.BStr)] System.String ALocalizationXML,
                                                            [MarshalAs(UnmanagedType.BStr)] ref System.String AConnection,
                                                            [MarshalAs(UnmanagedType.BStr)] ref System.String ALicense,
                                                            [MarshalAs(UnmanagedType.BStr)] ref System.String ANewLicense);

        [DllImport("licensegui.dll", CharSet = CharSet.Unicode,
                EntryPoint = "getLastException", ExactSpelling = true, SetLastError = true)]
        public static extern int getLastException([MarshalAs(UnmanagedType.BStr)] ref System.String message,
                                                  ref System.Int32 helpContext);

        [DllImport("licensegui.dll", CharSet = CharSet.Unicode,
                EntryPoint = "getLicenseDataFromWeb", ExactSpelling = true, SetLastError = true)]
        public static extern int getLicenseDataFromWeb(Int32 AWnd, [MarshalAs(UnmanagedType.BStr)] ref System.String AConnection,
                                                       [MarshalAs(UnmanagedType.BStr)] ref System.String ALicense,
                                                       [MarshalAs(UnmanagedType.BStr)] ref System.String ANewLicense);

        /// <summary>
        /// Because of ExactSpelling, the EntryPoint must match the export exactly; any other
        /// spelling raises EntryPointNotFoundException on the first call.
        /// </summary>
        [DllImport("licensegui.dll", CharSet = CharSet.Unicode,
                EntryPoint = "getLozalizedError", ExactSpelling = true, SetLastError = true)]
        public static extern int getLozalizedError(Int32 AWnd,[MarshalAs(UnmanagedType.BStr)] System.String ALocalizationXML,
                                                   Int32 AErorCode, [MarshalAs(UnmanagedType.BStr)] ref System.String AErrorContent);

        [DllImport("licensegui.dll", CharSet = CharSet.Unicode,
                EntryPoint = "showEmergencyDialog", ExactSpelling = true, SetLastError = true)]
        public static extern int showEmergencyDialog(Int32 AWnd, [MarshalAs(UnmanagedType.BStr)] ref System.String AInstallationCode,
                                                     [MarshalAs(UnmanagedType.BStr)] ref System.String AEmergencyCode);

        [DllImport("licensegui.dll", CharSet = CharSet.Unicode, 
                EntryPoint = "showLocEmergencyDialog", ExactSpelling = true, SetLastError = true)]
        public static extern int showLocEmergencyDialog(Int32 AWnd, [MarshalAs(UnmanagedType.BStr)] System.String ALocalizationXML,
                                                            [MarshalAs(UnmanagedType.BStr)] ref System.String AInstallationCode,
                                                            [MarshalAs(UnmanagedType.BStr)] ref System.String AEmergencyCode);
    }
}

/*
 * Declares P/Invoke entry points into the native license.dll. They cover opening and closing a
 * session against a license file, importing data or an emergency code, querying a property,
 * registering or unregistering mobile access, and reading the DLL's last error. Each function
 * returns an Int32 status whose meaning the DLL defines. Each string crosses as a BSTR passed by
 * reference, so the native side can replace it and the new text is copied back into the caller's
 * variable. LicenseService wraps all eight of these one-to-one.
 */
using System;

namespace DalsaRa
{
public static class LicenseDLL
{
    /// <summary>
    /// ExactSpelling stops the runtime from probing for A- or W-suffixed names, so the DLL must
    /// export exactly these names. A missing DLL or export shows up on the first call as
    /// DllNotFoundException or EntryPointNotFoundException. SetLastError lets a caller read the
    /// native error code with Marshal.GetLastWin32Error right after the call.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("license.dll", EntryPoint = "openSession", ExactSpelling = true, CharSet = System.Runtime.InteropServices.CharSet.Unicode, SetLastError = true)]
    public static extern Int32 openSession([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] ref String ASession, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] ref String ALicenseFilename);
    [System.Runtime.InteropServices.DllImport("license.dll", EntryPoint = "closeSession", ExactSpelling = true, CharSet = System.Runtime.InteropServices.CharSet.Unicode, SetLastError = true)]
    public static extern Int32 closeSession();
    /// <summary>
    /// Fills Msg and HelpCtx through ref parameters, so the caller must pass initialised variables
    /// rather than out ones. The error it reports is the one kept by license.dll, separate from the
    /// one in licensegui.dll.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("license.dll", EntryPoint = "getLastException", ExactSpelling = true, CharSet = System.Runtime.InteropServices.CharSet.Unicode, SetLastError = true)]
    public static extern Int32 getLastException([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] ref String Msg, ref Int32 HelpCtx);
    [System.Runtime.InteropServices.DllImport("license.dll", EntryPoint = "importData", ExactSpelling = true, CharSet = System.Runtime.InteropServices.CharSet.Unicode, SetLastError = true)]
    public static extern Int32 importData([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] ref String AData);
    [System.Runtime.InteropServices.DllImport("license.dll", EntryPoint = "importEmergencyCode", ExactSpelling = true, CharSet = System.Runtime.InteropServices.CharSet.Unicode, SetLastError = true)]
    public static extern Int32 importEmergencyCode([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] ref String AEmergencyCode);
    /// <summary>
    /// The answer comes back by the DLL replacing AResult. AQuery is ref as well, so its text may
    /// also come back changed.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("license.dll", EntryPoint = "queryProperty", ExactSpelling = true, CharSet = System.Runtime.InteropServices.CharSet.Unicode, SetLastError = true)]
    public static extern Int32 queryProperty([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] ref String AQuery, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] ref String AResult);
    /// <summary>
    /// registerMobileAccess and unregisterMobileAccess share one signature. Both strings are ref,
    /// so which of them the DLL reads or writes is decided on the native side.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("license.dll", EntryPoint = "registerMobileAccess", ExactSpelling = true, CharSet = System.Runtime.InteropServices.CharSet.Unicode, SetLastError = true)]
    public static extern Int32 registerMobileAccess([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] ref String AComputername, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] ref String AInstallationCode);
    [System.Runtime.InteropServices.DllImport("license.dll", EntryPoint = "unregisterMobileAccess", ExactSpelling = true, CharSet = System.Runtime.InteropServices.CharSet.Unicode, SetLastError = true)]
    public static extern Int32 unregisterMobileAccess([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] ref String AComputername, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] ref String AInstallationCode);
}
}

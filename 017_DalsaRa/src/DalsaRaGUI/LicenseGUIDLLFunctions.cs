/*
 * Declares P/Invoke entry points into the native licensegui.dll, whose exported names describe
 * dialogs that collect license data or fetch it from the web, emergency dialogs, and turning an
 * error code into text. Every function takes an Int32 AWnd first, except getLastException. That
 * function reports this DLL's own last error, separately from the one in license.dll. The Loc
 * variants add ALocalizationXML as an in-only BSTR, while the connection, license and code strings
 * are ref BSTRs the native side may replace. LicenseService forwards to each of these.
 */
using System;

namespace DalsaRa
{
public static class LicenseGuiDLL
{
    /// <summary>
    /// All three strings are ref, so each may come back changed after the call. AWnd is handed over
    /// as a plain 32-bit integer.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("licensegui.dll", EntryPoint = "getLicenseDataByDialog", ExactSpelling = true, CharSet = System.Runtime.InteropServices.CharSet.Unicode, SetLastError = true)]
    public static extern Int32 getLicenseDataByDialog(
        Int32 AWnd,
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] ref String AConnection,
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] ref String ALicense,
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] ref String ANewLicense);
    /// <summary>
    /// Takes the same arguments as getLicenseDataByDialog, plus ALocalizationXML. That argument has
    /// no ref, so it is marshalled in only, and any change the DLL makes to it is not seen by the
    /// caller.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("licensegui.dll", EntryPoint = "getLocLicenseDataByDialog", ExactSpelling = true, CharSet = System.Runtime.InteropServices.CharSet.Unicode, SetLastError = true)]
    public static extern Int32 getLocLicenseDataByDialog(
        Int32 AWnd,
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] String ALocalizationXML,
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] ref String AConnection,
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] ref String ALicense,
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] ref String ANewLicense);
    /// <summary>
    /// Uses the same export name as license.dll's function but is a different import, because
    /// DllImport binds it to licensegui.dll. LicenseService exposes it as getLastGUIException.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("licensegui.dll", EntryPoint = "getLastException", ExactSpelling = true, CharSet = System.Runtime.InteropServices.CharSet.Unicode, SetLastError = true)]
    public static extern Int32 getLastException(
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] ref String message,
        ref Int32 helpContext);
    /// <summary>
    /// Has the same parameter list as getLicenseDataByDialog, so a caller can pass the same set of
    /// ref strings to either.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("licensegui.dll", EntryPoint = "getLicenseDataFromWeb", ExactSpelling = true, CharSet = System.Runtime.InteropServices.CharSet.Unicode, SetLastError = true)]
    public static extern Int32 getLicenseDataFromWeb(
        Int32 AWnd,
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] ref String AConnection,
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] ref String ALicense,
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] ref String ANewLicense);
    /// <summary>
    /// AErorCode is passed by value. The text comes back only through AErrorContent, which must be
    /// an initialised variable because it is ref.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("licensegui.dll", EntryPoint = "getLozalizedError", ExactSpelling = true, CharSet = System.Runtime.InteropServices.CharSet.Unicode, SetLastError = true)]
    public static extern Int32 getLozalizedError(
        Int32 AWnd,
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] String ALocalizationXML,
        Int32 AErorCode,
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] ref String AErrorContent);
    /// <summary>
    /// Both codes are ref BSTRs, so after the call the caller reads whichever of them the native
    /// dialog has set.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("licensegui.dll", EntryPoint = "showEmergencyDialog", ExactSpelling = true, CharSet = System.Runtime.InteropServices.CharSet.Unicode, SetLastError = true)]
    public static extern Int32 showEmergencyDialog(
        Int32 AWnd,
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] ref String AInstallationCode,
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] ref String AEmergencyCode);
    /// <summary>
    /// The localized form of showEmergencyDialog. As in the other Loc variants, ALocalizationXML
    /// comes second and is in-only.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("licensegui.dll", EntryPoint = "showLocEmergencyDialog", ExactSpelling = true, CharSet = System.Runtime.InteropServices.CharSet.Unicode, SetLastError = true)]
    public static extern Int32 showLocEmergencyDialog(
        Int32 AWnd,
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] String ALocalizationXML,
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] ref String AInstallationCode,
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] ref String AEmergencyCode);
}
}

/*
 * Settings kinds; IsSysLogin is fixed for USER and SYS and uses the stored flag otherwise.
 */
using System.Runtime.InteropServices;

using IxtaVik;

namespace DradaVel
{
    [ComVisible(false)]
    public enum SettingsType : int { USER = 0, SYS = 1, ALL = 2 }
}

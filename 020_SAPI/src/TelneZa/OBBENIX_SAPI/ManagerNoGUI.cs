/*
 * Makes Manager creatable from COM under its own Guid, with IManager as the default interface,
 * passing false to the base constructor.
 */
using System;
using System.Runtime.InteropServices;

namespace DradaVel
{
    /// <summary>
    /// Summary description for ManagerNoGUI.
    /// </summary>
    [Guid("5C9C09AA-A45B-43D0-8343-1D6567371031"),
    ClassInterface(ClassInterfaceType.None), ComVisible(true), ComDefaultInterface(typeof(IManager))]
    public class ManagerNoGUI : Manager
    {
        public ManagerNoGUI() : base(false) { }
    }
}

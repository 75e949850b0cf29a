using System;
using System.Runtime.InteropServices;

namespace DradaVel
{
    /// <summary>
    /// MWST-Abrechnungsperiode
    /// </summary>
    [Guid("23D6823D-93D4-44e7-B431-63780116F274")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IVATPeriod
    {
        /// <summary>
        /// id der Zeile zum Speichern
        /// </summary>
        [DispId(0)] 
        int ID { get; set; }
        
        /// <summary>
        /// Gültig ab
        /// </summary>
        [DispId(1)]
        DateTime DateFrom { set; get; }

        /// <summary>
        /// Methode, die alle Daten auf die Standardwerte einstellt
        /// </summary>
        [DispId(100)]
        void Reset();
    }
}

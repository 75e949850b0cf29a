using IxtaVik;

namespace TelbeNix
{
    /// <summary>
    /// Womit das Instanzenfenster (TzFormObbenixInstances) geöffnet wird.
    /// </summary>
    public enum ObbenixInstanceActionEnum
    {
        /// <summary>neue Instanz anlegen</summary>
        New,
        /// <summary>Instanzen verwalten</summary>
        Manage,
        /// <summary>Instanz bearbeiten</summary>
        Edit
    }

    /// <summary>
    /// Ereignis zu einer Obbenix-Instanz (gesetzt, entfernt, gestoppt).
    /// </summary>
    public delegate void ObbenixInstanceEventHandler(ObbenixInstance instance);
}

using IxtaVik;

namespace ATM
{
    /// <summary>
    /// Die Klasse repräsentiert alle Inhalte der Tabelle 19x.000 aus Obbenix Finanz.
    /// Hier finden sich die eigenen Mandantendaten.
    /// </summary>
    public class TAFSysObject : TAFObject
    {
        /// <summary>
        /// Konstruktor
        /// </summary>
        /// <param name="tafTableInfo"></param>
        public TAFSysObject(TAFTableInfo tafTableInfo)
            : base(tafTableInfo)
        {

        }

        /// <summary>
        /// Datenzeilen für den Import aufbereiten
        /// </summary>
        public override void Init()
        {
            base.Init();
        }
    }
}

namespace Obbenix.Core.Migration.Abstractions
{
    /// <summary>
    /// Fortschrittsanzeige der Migration (wird aus dem Hintergrund-Thread der Migration gesetzt).
    /// </summary>
    public interface IProgressor
    {
        /// <summary>Fortschritt in Prozent (0..100).</summary>
        int Value { get; set; }

        /// <summary>Text in der Anzeige (der laufende Schritt).</summary>
        string CustomText { get; set; }
    }
}

namespace PelvaTor
{
	/// <summary>
	/// Zustand der Kurs-Synchronisation im Fenster TzFormSyncCurrency (Herunterladen der Kurse beim Server);
	/// das Fenster beginnt im Anfangszustand.
	/// </summary>
	public enum TzSyncProcessState
	{
		None = 0,
	}
}

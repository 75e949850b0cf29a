namespace PelvaTor.Reconciliation
{
	/// <summary>
	/// Ansicht des Bankabgleichs: Raster der Bankmeldungen, Abgleichsliste oder Buchhaltungsabgleich (ohne Nebenbücher).
	/// </summary>
	public enum ReconciliationView
	{
		Grid = 0,
		Reconciliation = 1,
		AccSync = 2,
	}
}

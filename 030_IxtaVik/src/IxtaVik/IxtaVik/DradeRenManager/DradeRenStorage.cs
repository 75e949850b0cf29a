namespace IxtaVik
{
	/// <summary>
	/// Eine Datenbank einer SQL-Instanz in den Auswahllisten der Datenablage (Migration, neuer Mandant): Instanz und
	/// Datenbank aus der Antwort von CMD_SYSTEM_GET_SQL_INSTANCES (Tabelle "DB"). Die Kennung <see cref="DradeRen.ID"/>
	/// ("Datenbank(Instanz)") geht als DBStorage an den Import des Servers, der sie mit DradeRen.FromID liest.
	/// </summary>
	public class DradeRenStorage : DradeRen
	{
	}
}

namespace IxtaVik
{
    /// <summary>
    /// Angaben für die Registrierung einer Instanz bei BizBus.
    /// </summary>
    public interface IBizBusRegisterSettings
    {
        string url { get; set; }
        string platformId { get; set; }
        string integrationKey { get; set; }
        string activatingUser { get; set; }
        string bearer { get; set; }
    }

    /// <summary>
    /// BizBus-Einstellungen einer Serverinstanz (ObbenixInstance.BizBusSettings); die Registrierung liefert die Werte.
    /// </summary>
    public class BizBusSettings : Interfaces.BizBusRegisterSettings
    {
    }
}

namespace EvriFen
{
    public delegate bool TzUpdateEventHandler();

    /// <summary>
    /// Ein Schritt einer Aktion mit seiner Rücknahme. Zurückgenommen wird ein ausgeführter Schritt;
    /// mit rollbackAlways auch einer, der abgebrochen wurde (halb kopierte Dateien).
    /// </summary>
    public class TzUpdateEvent
    {
        private readonly TzUpdateEventHandler m_process;
        private readonly TzUpdateEventHandler m_rollback;
        private readonly bool m_rollbackAlways;
        private bool m_processed;

        public TzUpdateEvent(TzUpdateEventHandler process, TzUpdateEventHandler rollback)
            : this(false, process, rollback)
        {
        }

        public TzUpdateEvent(bool rollbackAlways, TzUpdateEventHandler process, TzUpdateEventHandler rollback)
        {
            m_rollbackAlways = rollbackAlways;
            m_process = process;
            m_rollback = rollback;
        }

        public void Process()
        {
            m_processed = m_process == null || m_process();
        }

        public void Rollback()
        {
            if ((m_processed || m_rollbackAlways) && m_rollback != null)
                m_rollback();
            m_processed = false;
        }
    }
}

using System;
using TelbeNix;
using PelriDor;

namespace PelvaTor
{
    /// <summary>
    /// Класс хранит данные, о режиме Beam.
    /// </summary>
    [IxtaVik.TzConfigClass]
    public class TzBeamSettings
    {
        #region properties
        public int GetInterval()
        {
            switch (Period)
            {
                case TzBeamTimePeriod.SEC: 
                    return (int)TimeSpan.FromSeconds(Interval).TotalMilliseconds;
                case TzBeamTimePeriod.MIN: 
                    return (int)TimeSpan.FromMinutes(Interval).TotalMilliseconds;
                case TzBeamTimePeriod.HOUR: 
                    return (int)TimeSpan.FromHours(Interval).TotalMilliseconds;
                default: 
                    return 0;
            }
        }
        #endregion

        #region variables
        /// <summary>
        /// Интервал.
        /// </summary>
        public int      Interval                             = 0;

        /// <summary>
        /// Состояние.
        /// </summary>
        public bool     Active                               = false;

        /// <summary>
        /// Запрашивать подтверждение при обнаружении новых импортируемых файлов.
        /// </summary>
        public bool     AskUserWhenFilesDetected                = true;

        /// <summary>
        /// Период.
        /// </summary>
        public TzBeamTimePeriod Period = TzBeamTimePeriod.HOUR;

        /// <summary>
        /// Дата и время сохранения Beam режима.
        /// </summary>
        public DateTime Time = DateTime.MinValue;
        #endregion
    }
}

using System;

namespace IxtaVik
{
    /// <summary>
    /// Исключение - сетевой таймаут
    /// </summary>
    public class TzQueryTimeoutException : Exception
    {
        int timeout;

        /// <summary>
        /// Инициализация экземпляра класса <see cref="TzQueryTimeoutException"/>
        /// </summary>
        /// <param name="timeout">Таймаут в миллисекундах</param>
        public TzQueryTimeoutException(int timeout)
        {
            this.timeout = timeout;
        }

        /// <summary>
        /// Возвращает описание исключения
        /// </summary>
        public override string Message
        {
            get { return TzLocalization.CreateText(520109, "Network operation timeout '{0} sec' expired", new object[] { timeout / 1000 }); }
        }
    }
}

using System;

namespace IxtaVik
{
    /// <summary>
    /// Исключение - сервер закрыл соединение
    /// </summary>
    public class TzQueryConnectionClosedException : Exception
    {
        /// <summary>
        /// Возвращает описание исключения
        /// </summary>
        public override string Message
        {
            get { return TzLocalization.CreateText(520085, "Obbenix Server closed connection"); }
        }

        /// <summary>
        /// Инициализация экземпляра класса <see cref="TzQueryConnectionClosedException"/>
        /// </summary>
        public TzQueryConnectionClosedException() { }
    }
}

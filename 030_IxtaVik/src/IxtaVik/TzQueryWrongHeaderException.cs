using System;

namespace IxtaVik
{
    /// <summary>
    /// Исключение - некорректный заголовок команды
    /// </summary>
    public class TzQueryWrongHeaderException : Exception
    {
        /// <summary>
        /// Возвращает описание исключения
        /// </summary>
        public override string Message
        {
            // Built on every read by TzLocalization.CreateText; the base Exception message is
            // never used.
            get { return TzLocalization.CreateText(520121, "Network error: Wrong header"); }
        }

        /// <summary>
        /// Инициализация экземпляра класса <see cref="TzQueryWrongHeaderException"/>
        /// </summary>
        public TzQueryWrongHeaderException() { }
    }
}

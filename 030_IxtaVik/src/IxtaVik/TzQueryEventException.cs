using System;

namespace IxtaVik
{
    /// <summary>
    /// Исключение - отмена сетевой команды в обработчике одного из событий
    /// </summary>
    public class TzQueryEventException : Exception
    {
        /// <summary>
        /// Возвращает описание исключения
        /// </summary>
        public override string Message
        {
            get { return TzLocalization.CreateText(520120, "Cancelled by event"); }
        }

        /// <summary>
        /// Инициализация экземпляра класса <see cref="TzQueryEventException"/>
        /// </summary>
        public TzQueryEventException() { }
    }
}

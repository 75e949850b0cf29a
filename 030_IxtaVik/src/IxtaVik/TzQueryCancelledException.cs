using System;

namespace IxtaVik
{
    /// <summary>
    /// Исключение - отмена сетевой команды пользователем
    /// </summary>
    public class TzQueryCancelledException : Exception
    {
        /// <summary>
        /// Возвращает описание исключения
        /// </summary>
        public override string Message
        {
            get { return TzLocalization.CreateText(510165, "Cancelled by user"); }
        }

        /// <summary>
        /// Инициализация экземпляра класса <see cref="TzQueryCancelledException"/>
        /// </summary>
        public TzQueryCancelledException() { }
    }
}

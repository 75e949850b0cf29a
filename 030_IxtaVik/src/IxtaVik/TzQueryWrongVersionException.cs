using System;

namespace IxtaVik
{
    /// <summary>
    /// Исключение - неизвестная версия протокола
    /// </summary>
    public class TzQueryWrongVersionException : Exception
    {
        int version;

        /// <summary>
        /// Инициализация экземпляра класса <see cref="TzQueryWrongVersionException"/>
        /// </summary>
        /// <param name="version">Номер неизвестной версии протокола</param>
        public TzQueryWrongVersionException(int version)
        {
            this.version = version;
        }

        /// <summary>
        /// Возвращает описание исключения
        /// </summary>
        public override string Message
        {
            get { return TzLocalization.CreateText(520122, "Unknown query version: '{0}'", new object[] { version }); }
        }
    }
}

/*==============================================================================*/
/**
  @file     TzTableInfoAttribute.cs
  @brief    Атрибуты таблиц

*/
/*==============================================================================*/
using System;

namespace IxtaVik
{
    /// <summary>
    /// Атрибут признака ячейки таблицы Calculation, куда автоматически вносится количество дней между датами из полей
    /// с ненуловым атрибутом TzDateFieldIncreaseAttribute
    /// </summary>
    public class TzDateFieldIncreaseAttribute : Attribute
    {
        /// <summary>
        /// булевский флаг на чекнутость
        /// </summary>
        public readonly bool IsIncreaseble;
        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="increaseble">IsIncreaseble</param>
        public TzDateFieldIncreaseAttribute(bool increaseble)
        {
            IsIncreaseble = increaseble;
        }
    }

    /// <summary>
    /// Класс, обеспечивающий ссылку из таблицы на строку, имеющую GUID
    /// </summary>
    public class TzGuidValueAttribute : Attribute
    {
        /// <summary>
        /// GUID-значение на строку из таблицы, имеющую GUID
        /// </summary>
        public readonly Guid Value;
        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="value">GUID-значение в строковом виде</param>
        public TzGuidValueAttribute(string value)
        {
            Value = new Guid(value);
        }
    }

	/// <summary>
    /// Атрибут событий, которые в которых таблица является базовой
    /// </summary>
    public class TzPersonRoleAttribute : Attribute
    {
        /// <summary>
        /// Атрибут событий, которые в которых таблица является базовой
        /// </summary>
        public TzPersonRole PersonRole { get; set; }

        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="personRole">Атрибут событий, которые в которых таблица является базовой</param>
        public TzPersonRoleAttribute(TzPersonRole personRole)
        {
            PersonRole = personRole;
        }
    }

    /// <summary>
    /// Атрибут ссылки на топик помощи для записи
    /// </summary>
    public class TzHelpTopicAttribute : Attribute
    {
        /// <summary>
        /// Топик помощи для записи
        /// </summary>
        public TzHelpTopic HelpTopic { get; set; }

        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="helpTopic">Топик помощи для записи</param>
        public TzHelpTopicAttribute(TzHelpTopic helpTopic)
        {
            HelpTopic = helpTopic;
        }
    }
}

using System;
using System.Collections.Generic;
using IxtaVik;

namespace EvriFen
{
    /// <summary>
    ///  Класс описания группы обновлений
    /// </summary>
    public class TzUpdateGroup
    {
        private TzUpdateGroupType m_groupType;
        private List<TzUpdateItem> m_itemList;
        private DateTime m_maxTimeStamp;
        private long m_size;
        private int m_index = -1;
        private string m_name;
        private Version m_maxFileVersion = null;
        private string m_toolTipText;

        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="groupType">Тип группы</param>
        /// <param name="items">Элементы конфигурации</param>
        public TzUpdateGroup(TzUpdateGroupType groupType, TzUpdateItemCollection items)
        {
            Init(groupType);
            AddRange(items);
        }

        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="groupType">Тип группы</param>
        public TzUpdateGroup(TzUpdateGroupType groupType)
        {
            Init(groupType);
        }

        /// <summary>
        /// Инициализация группы
        /// </summary>
        /// <param name="groupType"> Тип группы</param>
        private void Init(TzUpdateGroupType groupType)
        {
            m_groupType = groupType;
            m_itemList = new List<TzUpdateItem>();
            m_name = TzLocalization.GetEnumText(groupType, false);
        }

        /// <summary>
        /// Добавить элемент в группу
        /// </summary>
        /// <param name="item">Элемент конфигурации</param>
        /// <returns>Возвращает признак успешного добавления (true - успешно добавлен, false - не успешно)</returns>
        public bool Add(TzUpdateItem item)
        {
            if (item.UpdateGroup == m_groupType)
            {
                m_itemList.Add(item);
                RefrecshInfo();
                return true;
            }
            return false;
        }

        /// <summary>
        /// Добавить список элементов конфигурации
        /// </summary>
        /// <param name="items">Список элементов конфигурации</param>
        /// <returns>Возвращает признак успешного добавления (true - успешно добавлен, false - не успешно)</returns>
        public bool AddRange(List<TzUpdateItem> items)
        {
            bool retVal = false;
            foreach (TzUpdateItem item in items)
                if (item.UpdateGroup == m_groupType)
                {
                    m_itemList.Add(item);
                    retVal = true;
                }
            RefrecshInfo();
            return retVal;
        }

        /// <summary>
        /// Добавить список элементов конфигурации
        /// </summary>
        /// <param name="items">Список элементов конфигурации</param>
        /// <returns>Возвращает признак успешного добавления (true - успешно добавлен, false - не успешно)</returns>
        public bool AddRange(TzUpdateItemCollection items)
        {
            bool retVal = false;
            foreach (TzUpdateItem item in items)
                if (item.UpdateGroup == m_groupType)
                {
                    m_itemList.Add(item);
                    retVal = true;
                }
            RefrecshInfo();
            return retVal;
        }

        /// <summary>
        /// Обновить информацию о группе
        /// </summary>
        private void RefrecshInfo()
        {
            m_index = -1;
            m_size = 0;
            m_toolTipText = string.Empty;
            string comma = String.Empty;
            foreach (TzUpdateItem item in m_itemList)
            {
                m_toolTipText += comma + item.FileInfo.NonArchivedName;
                if (m_maxFileVersion == null || item.FileVersion > m_maxFileVersion) 
                    m_maxFileVersion = item.FileVersion;
                if (item.FileInfo.TimeStamp > m_maxTimeStamp)
                    m_maxTimeStamp = item.FileInfo.TimeStamp;
                m_size += item.FileInfo.Size;
                if (m_index == -1)
                    m_index = item.GroupIndex;
                comma = ",";
            }
        }

        /// <summary>
        /// Тип группы
        /// </summary>
        public TzUpdateGroupType Type { get { return m_groupType; } }

        /// <summary>
        /// Индекс иконки
        /// </summary>
        public int ImageIndex
        {
            get { return (int)m_groupType; }
        }

        /// <summary>
        /// Количество элементов в группе
        /// </summary>
        public int Count { get { return m_itemList.Count; } }

        /// <summary>
        /// Дата изменения
        /// </summary>
        public DateTime TimeStamp { get { return m_maxTimeStamp; } }

        /// <summary>
        /// Информация о версии файла
        /// </summary>
        public Version FileVersion { get { return m_maxFileVersion; } }

        /// <summary>
        /// Размер файлов в группе
        /// </summary>
        public long Size { get { return m_size; } }

        /// <summary>
        /// Наименование
        /// </summary>
        public string Name { get { return m_name; } }

        /// <summary>
        /// Подсказка с информацией о файлах в группе
        /// </summary>
        public string ToolTipTex { get { return m_toolTipText; } }

        /// <summary>
        /// Индекс группы
        /// </summary>
        public int GroupIndex
        {
            get { return m_index == -1 ? 6 : m_index; }
        }
    }
}

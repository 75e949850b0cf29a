using System;
using System.Collections.Generic;
using IxtaVik;

namespace EvriFen
{
    /// <summary>
    /// Класс описания конфигурации обновлений.
    /// </summary>
    public class TzUpdateConfig : TzUpdateConfigProvider
    {
        /// <summary>
        /// Настройки провайдера
        /// </summary>
        private TzFileProviderSettings m_providerSettings;
        /// <summary>
        /// Конфигурация обновлений
        /// </summary>
        private TzUpdateItemCollection m_updateItems;
        /// <summary>
        /// Конструктор класса потомока
        /// </summary>
        /// <param name="provider">Экземплря провайдера</param>
        /// <param name="directory">Директория хранения конфигурации</param>
        private TzUpdateConfig(ITzUpdateFileProvider provider, string directory)
            : base (provider, directory)
        {
        }

        /// <summary>
        /// Конструктор класса
        /// </summary>
        /// <param name="fileProviderSettings">Настройки провайдера файлов</param>
        public TzUpdateConfig(TzFileProviderSettings fileProviderSettings)
            : base(TzUpdateManager.GetProvider(fileProviderSettings), fileProviderSettings.Directory)
        {
            m_providerSettings = fileProviderSettings;
        }

        /// <summary>
        /// Конструктор класаа
        /// </summary>
        /// <param name="provider">Тип провайдера файлов</param>
        /// <param name="fileProviderSettings">Настройки провайдера файлов</param>
        public TzUpdateConfig(ITzUpdateFileProvider provider, TzFileProviderSettings fileProviderSettings)
            : base(provider, fileProviderSettings.Directory)
        {
            m_providerSettings = fileProviderSettings;
        }

        /// <summary>
        ///  Конфигурация обновлений
        /// </summary>
        public TzUpdateItemCollection UpdateItems
        {
            get
            {
                if (m_updateItems == null)
                    m_updateItems = new TzUpdateItemCollection(Items);
                return m_updateItems;
            }
        }

        /// <summary>
        /// Файл конфигурации дистрибутива
        /// </summary>
        public TzUpdateItem UpdateConfigItem
        {
            get
            {
                if (ConfigItem != null)
                    return new TzUpdateItem(ConfigItem);
                return null;
            }
        }

        /// <summary>
        /// Директория распаковки
        /// </summary>
        public string InitDirectory
        {
            get { return m_providerSettings.Directory; }
        }

        /// <summary>
        /// Сгенерировать список групп обновлений
        /// </summary>
        /// <returns>Список групп файлов обновлений на основании конфигурации обновлений</returns>
        public List<TzUpdateGroup> GenerateGroupList()
        {
            List<TzUpdateGroup> retVal = new List<TzUpdateGroup>();
            for (int i = 0; i < Enum.GetValues(typeof(TzUpdateGroupType)).Length; i++)
                if (TzAttributProvider.GetAttribute((Enum)(TzUpdateGroupType)i, typeof(TzUpdateFileGroupAttribute)) is TzUpdateFileGroupAttribute)
                    retVal.Add(new TzUpdateGroup((TzUpdateGroupType)i, UpdateItems));
            return retVal;
        }

        /// <summary>
        /// Удалить описание элемента обновлений
        /// </summary>
        /// <param name="item">Описание элеальтного обновлений</param>
        public void DeleteItem(TzUpdateItem item)
        {
            DeleteItem(item.InnerItem);
        }  

        /// <summary>
        /// Получить конфигурационный элемент по TzFileInfo
        /// </summary>
        /// <param name="fileInfo">Информация о файле</param>
        public TzUpdateItem GetItem(TzFileInfo fileInfo)
        {
            foreach (TzUpdateItem item in UpdateItems)
                if (item.FileName == fileInfo.Name)
                    return item;
            return null;
        }

        /// <summary>
        /// Метод чтения файла конфигурации в указанной директории
        /// </summary>
        /// <param name="directory">Директория, к которой обрабатываются файлы конфигурации</param>
        /// <param name="provider">Типы провайдеров</param>
        public static TzUpdateItemCollection GetItems(string directory, ITzUpdateFileProvider provider)
        {
            return new TzUpdateConfig(provider, directory).UpdateItems;
        }
    }
}

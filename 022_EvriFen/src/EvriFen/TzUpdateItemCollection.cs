using System;
using System.Collections.Generic;
using System.Linq;
using IxtaVik;
using System.Collections;

namespace EvriFen
{
    /// <summary>
    /// Класс коллекции конфигурации
    /// </summary>
    public class TzUpdateItemCollection : IEnumerable
    {
        TzUpdateItemAttributeCollection m_items;

        /// <summary>
        /// Конструктор класаа
        /// </summary>
        /// <param name="items">Атрибуты</param>
        public TzUpdateItemCollection(TzUpdateItemAttributeCollection items)
        {
            m_items = items;
        }

        /// <summary>
        /// Конструктор класса
        /// </summary>
        public TzUpdateItemCollection()
        {
            m_items = new TzUpdateItemAttributeCollection();
        }

        /// <summary>
        /// Добавить конфигурацию элемента
        /// </summary>
        /// <param name="item">Элемент конфигурации</param>
        public void Add(TzUpdateItem item)
        {
            m_items.Add(item.InnerItem);
        }

        /// <summary>
        /// Добавить элементы конфигурации
        /// </summary>
        /// <param name="items">Элементы конфигурации</param>
        public void AddRange(TzUpdateItemCollection items)
        {
            foreach (TzUpdateItem item in items)
                Add(item);
        }

        /// <summary>
        /// Очистить список элементов конфигурации
        /// </summary>
        public void Clear()
        {
            m_items.Clear();
        }

        /// <summary>
        /// количество элементов в списке
        /// </summary>
        public int Count
        {
            get { return m_items.Count; }
        }

        /// <summary>
        /// Удалить элемент по индексу
        /// </summary>
        /// <param name="index">Индекс удаляемого элемента</param>
        public void RemoveAt(int index)
        {
            m_items.RemoveAt(index);
        }

        /// <summary>
        /// Удалить конфигурацию элемента
        /// </summary>
        /// <param name="item">Конфигурация элемента</param>
        public void Remove(TzUpdateItem item)
        {
            m_items.Remove(item.InnerItem);
        }

        /// <summary>
        /// Свойство, которое возвращает конфигурацию файла по индексу
        /// </summary>
        /// <param name="index">Индекс конфигурации</param>
        /// <returns>Конфигурация файла</returns>
        public TzUpdateItem this[int index]
        { get { return new TzUpdateItem(m_items[index]); } }

        /// <summary>
        /// Метод, реализующий интерфейс IEnumerable
        /// </summary>
        public IEnumerator GetEnumerator()
        {
            return new Enumerator(m_items);
        }
    }

    /// <summary>
    ///  Класс, реализующий логику работы класса TzUpdateItemCollection
    /// </summary>
    class Enumerator : IEnumerator
    {
        private TzUpdateItemAttributeCollection list;
        private int index = -1;

        /// <summary>
        /// Конструктор класаа
        /// </summary>
        internal Enumerator(TzUpdateItemAttributeCollection list)
        {
            this.list = list;
        }

        /// <summary>
        /// Текущее значение в коллекции
        /// </summary>
        public object Current
        {
            get { return new TzUpdateItem(list[index]); }
        }

        /// <summary>
        /// Метод сбрасыывает выбор значения
        /// </summary>
        public void Reset()
        {
            index = -1;
        }

        /// <summary>
        /// Метод определяет, выбран ли следующий элемент
        /// </summary>
        /// <returns>Признак, выбран ли следующий элемент (true - выбран, false - не выбран)</returns>
        public bool MoveNext()
        {
            return (++index < list.Count);
        }
    }
}

using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.ServiceProcess;
using System.Text;

using System.Xml;
using System.Xml.Serialization;


namespace IxtaVik
{    
    /// <summary>
    /// Типизированное поле таблицы. Обертка для свойства Value типа System.Object.
    /// </summary>
    public class TzDataCell : IComparable
    {
        /// <summary>
        /// Колонка данного поля.
        /// </summary>
        public readonly TzDataColumn Column;
        /// <summary>
        /// Строка данного поля.
        /// </summary>
        public readonly TzDataRow Row;
        /// <summary>
        /// Хранилище значения.
        /// </summary>
        private Object m_Value = null;
        /// <summary>
        /// Свойство, устанавливающее либо получающее значение в таблицу объедениенную с данным полем.
        /// </summary>
        public Object Value
        {
            get
            {
                // Reads fall back to the column default while nothing is stored. Use Assigned to
                // tell the two cases apart.
                return (m_Value == null) ? DefValue : m_Value;
            }
            set
            {
                // последние изменения: добавил возможность установки значения null, в этом случае записывается значение по умолчанию
                try
                {
                    // Null and DBNull both store the column default. The early return still passes
                    // through finally, so the row receives that default as well.
                    if (value == null || value is DBNull)
                    {
                        m_Value = this.Column.DefValue;
                        return;
                    }
                    // если пытаются преобразовать не того типа
                    #region преобразование

                    if (value.GetType() != Column.Type)
                    {
                        if (value is string)
                        {
                            string svalue = value.ToString().Trim();
                            switch (Column.FieldType)
                            {
                                #region специльные типы
                                // A string that is not a valid Guid throws FormatException, and
                                // the row keeps its previous value.
                                case TzFieldType.Guid:
                                    //Create from string
                                    m_Value = new Guid(svalue);
                                    break;
                                // Convert.FromBase64String throws FormatException on bad Base64
                                // input.
                                case TzFieldType.Array:
                                    // Создание из Base64String
                                    m_Value = Convert.FromBase64String(svalue);
                                    break;
                                case TzFieldType.VarBinary:
                                    // Assigning a string to a VarBinary field always throws.
                                    throw new NotSupportedException();
                                #endregion
                                #region decimal
                                case TzFieldType.Decimal0:
                                case TzFieldType.Decimal1:
                                // An empty or whitespace-only string gives decimal.Zero, not the
                                // column default.
                                case TzFieldType.Decimal100:
                                    // преобразование чисел с плавающей запятой
                                    if (string.IsNullOrEmpty(svalue))
                                        m_Value = decimal.Zero;
                                    else
                                    {
                                        // определяем разделитель ',' или '.'
                                        string separator = System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
                                        // Both ',' and '.' are replaced by the current culture's
                                        // decimal separator before decimal.Parse, which also uses
                                        // the current culture. With a ',' culture, "1.5" becomes
                                        // "1,5" and parses as 1.5. With a '.' culture, "1,5"
                                        // becomes "1.5" and gives the same number.
                                        m_Value = decimal.Parse(svalue.Replace(",", separator).Replace(".", separator));
                                    }
                                    break;
                                #endregion
                                // An empty string for a non-string column takes the default. Other
                                // text goes through Convert.ChangeType, which uses the current
                                // culture.
                                default:
                                    // просто строка
                                    if (Column.Type == typeof(string))
                                        m_Value = value.ToString();
                                    else if (svalue.Length == 0) // leere Eingabe (z. B. Belegnummer ohne Nummernkreis): Vorgabewert wie bei null
                                        m_Value = this.Column.DefValue;
                                    else // числовое свойство
                                        m_Value = Convert.ChangeType(value, Column.Type);
                                    break;
                            }
                        }
                        else// любые другие типы
                            m_Value = Convert.ChangeType(value, Column.Type);
                    }
                    // Конвертировать не надо.
                    else
                    {
                        // The value is stored by reference. An array assigned here is shared with
                        // the caller.
                        m_Value = value;
                    }

                    #endregion преобразование

                    #region Work с char-полями

                    // Проверяем поле с ограничением по размерности
                    if (Column.Type == typeof(string))
                    {
                        // Trimming here applies only when the column's useTrim is set. The string
                        // branch above stores value.ToString() untrimmed.
                        string mvalue = (UseTrim) ? m_Value.ToString().Trim() : m_Value.ToString();
                        // Если 1ц допустимый размер больше нуля, тогда проверяемся на пересечение с точной размерностью поля
                        // Иначе пропускаем ограничение

                        if (Column.maxSymbols > 0)
                        {
                            // Проверяем на пересечение максимальной длинны и фактической
                            if ((Column.maxSymbols - mvalue.Length) < 0)
                            {
                                // With maxSymbols 5, "abcdefg" is stored as "abcde". The length is
                                // measured after the optional trim.
                                m_Value = mvalue.Substring(0, Math.Min((Column.maxSymbols), mvalue.Length));
                                // String columns return here and never reach the date step. The
                                // finally block still runs.
                                return;
                            }

                            m_Value = mvalue;
                            return;
                        }

                        m_Value = mvalue;
                        return;
                    }
                    // Проверяем на тип значений DateTime
                    // FIXED: ловило datetime, который SQL представляет как 1900, 1, 1
                    if (this.Column.FieldType == TzFieldType.Date)
                    {
                        var date = (DateTime)m_Value;
                        // Only the date part is kept, so a value with a time of 14:30 is stored at
                        // midnight of the same day. The cast requires m_Value to be a DateTime at
                        // this point.
                        m_Value = (DateTime)date.Date;
                    }

                    #endregion
                }

                finally
                {
                    if (this.Row != null)
                    {
                        // The finally block writes m_Value back to the row on every exit path:
                        // after a normal set, after the early returns, and after an exception.
                        // When a conversion throws, m_Value still holds the previous value, so the
                        // row receives that value again and the cell and row stay equal. A cell
                        // built without a row keeps its value only locally.
                        this.Row.SetValue(this.Column.Index, m_Value);
                    }
                }
            }
        }
        /// <summary>
        /// Значение по умолчанию для поля таблицы.
        /// </summary>
        public object DefValue
        {
            get { return this.Column.DefValue; }
        }
        /// <summary>
        /// Свойство есть ли значение 
        /// </summary>
        public bool Assigned { get { return this.m_Value != null; } }
        /// <summary>
        /// Свойство проверяет соответствует ли значение DefValue
        /// </summary>
        public bool IsDefValue { get { return ((this.m_Value == null) || (this.m_Value.Equals(this.Column.DefValue))); } }
        /// <summary>
        /// Метод, возвращает либо устанавливает строковое значение для данного поля.
        /// </summary>
        public string StringValue
        {
            get { return Value.ToString(); }
        }
        /// <summary>
        /// Строковое представление данного поля без пробелов с двух сторон.
        /// </summary>
        public string StringTrimValue
        {
            get { return StringValue.Trim(); }
        }
        /// <summary>
        /// Значение поля как логического типа.
        /// </summary>
        public bool BooleanValue
        {
            get
            {
                // A non-bool column always reads as false. No conversion is attempted.
                return ((Column.Type == typeof(bool)) && (Convert.ToBoolean(Value)));
            }
        }
        /// <summary>
        /// Метод, возвращает либо устанавливает целое значение для данного поля.
        /// </summary>
        public int IntValue
        {
            get
            {
                // Any column type other than int, decimal or byte reads as -1, the same value that
                // IsNew treats as an unsaved int key. Convert.ToInt32 rounds decimals to the
                // nearest even number, so 2.5 gives 2 and 3.5 gives 4.
                if ((Column.Type == typeof(int)) || (Column.Type == typeof(decimal)) || (Column.Type == typeof(byte)))
                    return Convert.ToInt32(Value);
                else return -1;
            }
        }
        /// <summary>
        /// Метод, возвращает либо устанавливает целое значение для данного поля.
        /// </summary>
        public decimal DecimalValue
        {
            get
            {
                // A column type other than byte, int or decimal reads as zero.
                if ((Column.Type == typeof(byte)) || (Column.Type == typeof(int)) || (Column.Type == typeof(decimal)))
                    return Convert.ToDecimal(Value);
                else return decimal.Zero;
            }
        }
        /// <summary>
        /// Метод, возвращает либо устанавливает значение даты для данного поля.
        /// </summary>
        public DateTime DateTimeValue
        {
            get
            {
                if (Column.Type == typeof(DateTime))
                {
                    var d = (DateTime)Value;
                    // A stored value earlier than TzDataColumn.SqlMinDateTime is raised to that
                    // floor. Non-DateTime columns return the floor as well.
                    return d >= TzDataColumn.SqlMinDateTime ? d : TzDataColumn.SqlMinDateTime;
                }
                return TzDataColumn.SqlMinDateTime;
            }
        }
        /// <summary>
        /// Метод, возвращает только дату 
        /// </summary>
        public DateTime DateValue
        {
            get
            {
                if (Column.Type == typeof(DateTime))
                {
                    var d = (DateTime)Value;
                    // This uses the same floor as DateTimeValue, with the time of day dropped.
                    return d >= TzDataColumn.SqlMinDateTime ? d.Date : TzDataColumn.SqlMinDateTime.Date;
                }
                return TzDataColumn.SqlMinDateTime.Date;
            }
        }
        /// <summary>
        /// Свойство, возвращает в случае, если DateTimeValue == SqlMinDateTime.
        /// </summary>
        public bool IsSQLMin
        {
            // The comparison runs on the clamped DateTimeValue against the System.Data.SqlTypes
            // minimum, not on the raw stored value.
            get { return DateTimeValue == System.Data.SqlTypes.SqlDateTime.MinValue.Value; }
        }
        /// <summary>
        /// Метод, возвращает либо устанавливает значение Guid для данного поля.
        /// </summary>
        public Guid GuidValue
        {
            get
            {
                // A non-Guid column reads as Guid.Empty, the value IsNew treats as unsaved.
                if (this.Column.Type == typeof(Guid))
                    return (Guid)this.Value;
                return Guid.Empty;
            }
        }
        /// <summary>
        /// Метод, возвращает либо устанавливает значение BLOB-Array для данного поля.
        /// </summary>
        public byte[] BytesValue
        {
            get
            {
                // The stored array itself is returned, so changing its bytes changes the cell's
                // value without going through the setter.
                if (this.Column.Type == typeof(byte[]))
                    return (byte[])this.Value;
                return null;
            }
        }
        /// <summary>
        /// Проверяет можно ли трогать данное поле
        /// </summary>
        public bool UseTrim { get { return Column.useTrim; } }
        #region COMPATIBLE
        /// <summary>
        /// КОМПАТИБЛЕ. Метод, возвращает как объект перечисляемого типа для данного поля.
        /// </summary>
        public Enum Enum
        {
            // The members in this region forward to the column and keep no state of their own.
            get { return this.Column.Enum; }
        }
        /// <summary>
        /// КОМПАТИБЛЕ. Метод, возвращает как объект перечисляемого типа для данного поля.
        /// </summary>
        public TzFieldType FieldType
        {
            get { return this.Column.FieldType; }
        }
        /// <summary>
        /// КОМПАТИБЛЕ. Метод, возвращает номер столбца данного поля.
        /// </summary>
        public int Index
        {
            get
            {
                return this.Column.Index;
            }
        }
        /// <summary>
        /// КОМПАТИБЛЕ. Метод, возвращает максимально допустимое количество символов данного поля.
        /// </summary>
        public int maxSymbols
        {
            get
            {
                return this.Column.maxSymbols;
            }
        }
        /// <summary>
        /// КОМПАТИБЛЕ. Метод, возвращает максимально допустимое количество символов данного поля.
        /// </summary>
        public int minSymbols
        {
            get
            {
                return this.Column.minSymbols;
            }
        }
        /// <summary>
        /// КОМПАТИБЛЕ. Метод, возвращает имя данного поля.
        /// </summary>
        public string Name
        {
            get { return this.Column.Name; }
        }
        /// <summary>
        /// КОМПАТИБЛЕ. Метод, возвращает тип данного поля.
        /// </summary>
        public Type Type
        {
            get { return this.Column.Type; }
        }
        #endregion
        /// <summary>
        /// Конструктор класса.
        /// </summary>
        /// <param name="column">Колонка данного поля.</param>
        internal TzDataCell(TzDataColumn column)
        {
            // A cell without a row starts empty, so Value reads the default, and assignments never
            // reach any row.
            this.Column = column;
        }
        /// <summary>
        /// Конструктор класса.
        /// </summary>
        /// <param name="column">Колонка данного поля.</param>
        /// <param name="row">Строка данного поля.</param>
        internal TzDataCell(TzDataColumn column, TzDataRow row)
        {
            this.Column = column;
            this.Row = row;
            // The cell takes a snapshot of the row item when it is created. Later writes made
            // through the row's int indexer or SetValue do not reach this instance. Every string
            // or enum indexer call and every GetCell call builds a fresh cell, so take a new cell
            // after such writes.
            this.m_Value = row.GetValue(column.Index);
        }

        /// <summary>
        /// Метод, возвращает строковое представление данного поля.
        /// </summary>
        /// <returns>Строковое представление данного поля.</returns>
        public override string ToString()
        {
            // This produces text such as Code " 42 ". Convert.ToString turns a null value into an
            // empty string.
            return Column.Name + " \" " + Convert.ToString(Value) + " \"";
        }

        /// <summary>
        /// Сброс в значение по умолчанию
        /// </summary>
        public void Reset()
        {
            // This bypasses the setter, so the default is stored without conversion, trimming or
            // truncation.
            this.m_Value = this.Column.DefValue;
            if (this.Row != null)
                this.Row.SetValue(this.Column.Index, m_Value);
        }

        /// <summary>
        /// Сравнение
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public int CompareTo(object obj)
        {
            var c = (TzDataCell)obj;
            if (c == null)
                return -1;

            // Cells are ordered by column name only, with a culture-sensitive comparison. A null
            // obj sorts this cell first, and a non-cell obj throws InvalidCastException.
            return string.Compare(Name, c.Name);
        }
    }

    /// <summary>
    /// Строка таблицы БД.
    /// </summary>
    [System.Runtime.InteropServices.GuidAttribute("652250B9-E368-43A8-BF1E-4E5B29051008")]
    [System.Runtime.InteropServices.ComVisibleAttribute(true)]
    public class TzDataRow: IEnumerable, ICloneable, IComparable
    {

        /// <summary>
        /// Метод ToString по умолчанию отдает строковое значение поля Name.
        /// </summary>
        public ToStringDelegate ToStringMethod;

        /// <summary>
        /// Информация о таблице БД.
        /// </summary>
        public readonly TzTableInfo TableInfo;
        /// <summary>
        /// Вспомогательное свойство для связи строки таблицы с другой информацией (например, вертолетом) не затрагивающей БД.
        /// </summary>
        public object Tag;

        /// <summary>
        /// Массив объединения-значений по столбцам.
        /// </summary>
        internal object[] m_ItemArray;
        /// <summary>
        /// Событие создается, когда обновляются данные.
        /// </summary>
        public event EventHandler OnUpdate;

        /// <summary>
        /// Свойство, возвращает или задает содержимое указанного столбца. 
        /// </summary>
        public object this[int index]
        {
            // This is raw access to the item array. No conversion, trimming or default
            // substitution takes place, and the cell setter is bypassed.
            get { return m_ItemArray[index]; }
            set { m_ItemArray[index] = value; }
        }

        /// <summary>
        /// Свойство, возвращает или задает содержимое указанного столбца. 
        /// </summary>
        /// <param name="fieldName">Имя поля.</param>
        /// <returns></returns>
        public TzDataCell this[string fieldName]
        {
            get
            {
                // An unknown name yields null, so chaining .Value on it throws. Setting .Value on
                // the returned cell reaches the row through its finally write-back.
                int index = GetIndex(fieldName);
                if (index == -1)
                    return null;

                return this.GetCell(index);
            }
        }
        /// <summary>
        /// Свойство, возвращает или задает содержимое указанного столбца. 
        /// </summary>
        /// <param name="fieldEnum">
        /// Перечисляемый тип, представляющий имя поля.
        /// </param>
        /// <returns>
        /// Содержимое указанного столбца.
        /// </returns>
        /// <filterpriority>1</filterpriority>
        public TzDataCell this[Enum fieldEnum]
        {
            get
            {
                int index = GetIndex(fieldEnum);
                if (index == -1)
                    return null;
                
                return this.GetCell(index);
            }
        }

        /// <summary>
        /// Свойство, возвращает имя таблицы, которой принадлежит данная строка.
        /// </summary>
        /// <returns>
        /// Имя таблицы.
        /// </returns>
        /// <filterpriority>1</filterpriority>
        /// <exception cref="T:System.InvalidOperationException">Строка не имеет таблицы.</exception>
        public string TableName
        {
            get { return this.TableInfo.TableName; }
        }

        /// <summary>
        /// Свойство, возвращает имя таблицы, которой принадлежит данная строка.
        /// </summary>
        /// <returns>
        /// Имя таблицы.
        /// </returns>
        /// <filterpriority>1</filterpriority>
        /// <exception cref="T:System.InvalidOperationException">Строка не имеет таблицы.</exception>
        public Enum TableEnum
        {
            get { return this.TableInfo.Table; }
        }

        /// <summary>
        /// Свойство, возвращает или задает все значения для данной строки, используя массив объектов.
        /// </summary>
        /// <returns>
        /// Массив объектов.
        /// </returns>
        public object[] ItemArray
        {
            get
            {
                // The internal array itself is returned, not a copy. The setter replaces it
                // without a length check.
                return this.m_ItemArray;
            }
            set
            {
                this.m_ItemArray = value;
            }
        }

        /// <summary>
        /// Метод, возвращает список ячеек таблицы, связанных с данной строкой.
        /// </summary>
        /// <returns>Список ячеек таблицы.</returns>
        public List<TzDataCell> Cells
        {
            get
            {
                var res = new List<TzDataCell>(this.TableInfo.CountFields);
                for (int i = 0; i < this.TableInfo.CountFields; i++)
                {
                    res.Add(new TzDataCell(this.TableInfo.Columns[i], this));
                }
                return res;
            }
        }

        /// <summary>
        /// Компарер полей по именам
        /// </summary>
        public class FieldComparer : IComparer<TzDataCell>
        {
            public int Compare(TzDataCell x, TzDataCell y)
            {
                return String.Compare(x.Name, y.Name);
            }
        }

        /// <summary>
        /// Метод, возвращает список ячеек таблицы, связанных с данной строкой.
        /// </summary>
        /// <returns>Список ячеек таблицы.</returns>
        public List<TzDataCell> CellsByName
        {
            get
            {
                var res = new List<TzDataCell>(this.TableInfo.CountFields);
                for (int i = 0; i < this.TableInfo.CountFields; i++)
                {
                    res.Add(new TzDataCell(this.TableInfo.Columns[i], this));
                }
                // Cells are sorted by column name with a culture-sensitive comparison. Cells gives
                // them in column index order instead.
                res.Sort(new FieldComparer());
                return res;
            }
        }

        /// <summary>
        /// PKey поле - это ID или GUID.
        /// </summary>
        public TzDataCell PKey
        {
            get
            {
                return this[PKeyEnum];
            }
        }

        /// <summary>
        /// Свойство для поля, становящегося идентификатором.
        /// </summary>
        public int ID
        {
            get { return (IsInt) ? this[PKeyEnum].IntValue : -1; }
            set
            {
                // The value goes through the cell setter. An int assigned to a key column of
                // another type is converted with Convert.ChangeType, which may throw.
                this[PKeyEnum].Value = value;
            }
        }
        /// <summary>
        /// Свойство для поля, становящегося идентификатором.
        /// </summary>
        public Guid Guid
        {
            get { return (IsGuid) ? this[PKeyEnum].GuidValue : Guid.Empty; }
            set
            {
                this[PKeyEnum].Value = value;
            }
        }
        /// <summary>
        /// Определяет какое поле таблицы является ID (ключевым полем).
        /// </summary>
        public Enum PKeyEnum
        {
            get { return this.TableInfo.settingsAttribute.KeyEnum; }
        }

        /// <summary>
        /// Определяет какой тип фильтра будет использоваться.
        /// </summary>
        public Type FilterType
        {
            get { return this.TableInfo.settingsAttribute.FilterType; }
        }
        /// <summary>
        /// Определяет какой тип фильтра будет использоваться.
        /// </summary>
        public Type ForeignFilterType
        {
            get { return this.TableInfo.settingsAttribute.ForeignFilterType; }
        }
        /// <summary>
        /// Проверка на то, что данные не сохранены в БД.
        /// </summary>
        public bool IsNew
        {
            get
            {
                // A freshly initialized row has all items null, so this check reads the key
                // column's default. The row counts as new only if that default is -1 for an int
                // key or Guid.Empty for a Guid key. A key of any other type never counts as new.
                if ((this.PKey.Type == typeof(int)) && (this.PKey.IntValue == -1))
                    return true;
                else if ((this.PKey.Type == typeof(Guid)) && (this.PKey.GuidValue == Guid.Empty))
                    return true;
                else return false;
            }
        }

        /// <summary>
        /// Проверяет, что PKey содержит ID - INT, иначе - GUID.
        /// </summary>
        public bool IsInt {  
            // IsInt and IsGuid each build a new key cell on every call.
            get { return (PKey.Type == typeof(int)); }
        }

        public bool IsGuid
        {
            get { return (PKey.Type == typeof(System.Guid)); }
        }
        /// <summary>
        /// Конструктор.
        /// Делается для того, чтобы можно было создавать экземпляры производных классов без параметров.
        /// Для этого нужно проставить атрибут TzTableAttribute.
        /// </summary>
        protected TzDataRow()
        {
            // Without the attribute, TableInfo and m_ItemArray stay null. TableInfo is readonly,
            // so members that touch the table then throw NullReferenceException.
            TzTableNameAttribute attr = TzAttributProvider.GetTableNameAttribute(GetType());
            if (attr != null)
            {
                TableInfo = TzTableProvider.Instance[attr.Table];
                Init();
            }
        }
        /// <summary>
        /// Конструктор.
        /// </summary>
        /// <param name="tableName">Имя таблицы.</param>
        public TzDataRow(string tableName)
        {
            this.TableInfo = TzTableProvider.Instance[tableName];
            Init();
        }
        /// <summary>
        /// Конструктор.
        /// </summary>
        /// <param name="tableEnum">Перечисляемый тип, представляющий имя таблицы.</param>
        public TzDataRow(Enum tableEnum)
        {
            this.TableInfo = TzTableProvider.Instance[tableEnum];
            Init();
        }
        /// <summary>
        /// Конструктор.
        /// </summary>
        /// <param name="dr">На основе какой строки будет инициализация.</param>
        /// <param name="newID">True - ID будет перигинирован, False - ID не будет трогаться.</param>
        public TzDataRow(TzDataRow dr, bool newID = false)
        {
            TableInfo = TzTableProvider.Instance[dr.TableEnum];
            // Init is virtual. An override runs here, before the body of the derived constructor.
            Init();
            Import(dr);
            // The key is reset only after Import, because Import replaces the whole item array and
            // would otherwise overwrite the reset. After the reset, IsNew reports true.
            if (newID)
            {
                if (IsInt)
                    ID = -1;
                else Guid = Guid.Empty;
            }
        }
    
        /// <summary>
        /// Конструктор.
        /// </summary>
        /// <param name="dr">На основе какой строки будет инициализация.</param>
        public TzDataRow(DataRow dr)
        {
            if ((dr != null) && (dr.Table != null))
            {
                // The table is looked up by the DataTable's name.
                TableInfo = TzTableProvider.Instance[dr.Table.TableName];
                Init();
                Import(dr);
            }
            else throw new Exception("DataRow or DataTable is null");
        }
        /// <summary>
        /// Конструктор.
        /// </summary>
        /// <param name="tableEnum">На основе какого имени таблицы будет инициализирована данная строка.</param>
        /// <param name="dr">На основе какой строки будет инициализация.</param>
        public TzDataRow(Enum tableEnum, DataRow dr)
        {
            if ((dr != null) && (dr.Table != null))
            {
                // The table comes from tableEnum, and the DataTable's name is ignored.
                TableInfo = TzTableProvider.Instance[tableEnum];
                Init();
                Import(dr);
                return;
            }
            throw new Exception("DataRow or DataTable is null");
        }
        /// <summary>
        /// Конструктор.
        /// </summary>
        /// <param name="dr">На основе какой строки будут созданы экземпляры полей филдтайп.</param>
        /// <param name="filter">Фильтр.</param>
        public TzDataRow(DataRow dr, TzFilter filter)
        {
            if ((dr != null) && (dr.Table != null))
            {
                TableInfo = TzTableProvider.Instance[dr.Table.TableName];
                Init();
                FilterImport(dr, filter);
                return;
            }
            throw new Exception("DataRow or DataTable is null");
        }
        /// <summary>
        /// Инициализация класса в конструкторе.
        /// </summary>
        protected virtual void Init()
        {
            // All items start null, so every cell reads its column default until set.
            m_ItemArray = new object[this.TableInfo.CountFields];
        }

        /// <summary>
        /// Устанавливает значение value в Index m_ItemArray. 
        /// </summary>
        /// <param name="index">Номер элемента.</param>
        /// <param name="value">Устанавливаемое значени.</param>
        public void SetValue(int index, object value)
        {
            m_ItemArray[index] = value;
        }

        /// <summary>
        /// Устанавливает значение value в Index m_ItemArray. 
        /// </summary>
        /// <param name="index">Номер элемента.</param>
        public object GetValue(int index)
        {
            return m_ItemArray[index];
        }
        /// <summary>
        /// Метод, возвращает номер столбца по его имени.
        /// </summary>
        /// <param name="fieldName">Имя поля, по которому будет определен его номер.</param>
        /// <returns>Номер столбца. -1 - ошибка, не найдено поле.</returns>
        public int GetIndex(string fieldName)
        {
            if (this.TableInfo.FieldIndexByName.ContainsKey(fieldName))
                return this.TableInfo.FieldIndexByName[fieldName];
            else
                return -1;
        }

        /// <summary>
        /// Метод, возвращает номер столбца по его имени.
        /// </summary>
        /// <param name="fieldEnum">Перечисляемый тип, представляющий имя поля, по которому будет определен его номер.</param>
        /// <returns>Номер столбца. -1 - ошибка, не найдено поле.</returns>
        public int GetIndex(Enum fieldEnum)
        {
            if (this.TableInfo.FieldIndexByEnum.ContainsKey(fieldEnum))
                return this.TableInfo.FieldIndexByEnum[fieldEnum];
            else
                return -1;
        }

        /// <summary>
        /// Возвращает ячейку заданной колонки
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public TzDataCell GetCell(int index)
        {
            return new TzDataCell(this.TableInfo.Columns[index], this);
        }

        /// <summary>
        /// Метод, помогает установить записи строки таблицы в состояние по умолчанию.
        /// </summary>
        public virtual void Reset()
        {
            // A separate copy of the table's template array is made, so edits to this row leave
            // the template unchanged. The copy is shallow.
            this.m_ItemArray = (object[])this.TableInfo.ItemArray.Clone();
        }

        /// <summary>
        /// Метод, возвращает список совпадающих строк в заданной таблице.
        /// </summary>
        /// <returns>Список строк DataRow выбранной таблицы совпадающих с данной строкой.</returns>
        public List<DataRow> FindCoincedenceRows(DataTable dt)
        {
            var coincedenceRows = new List<DataRow>();
            // определяем условия для отбора строк, дублирующих 'это'
            var filter = new TzFilter(TableInfo.FilterCoincedence);

            // если имеем дело с идентификатором клиентской строки, то добавляем его в условия для поиска
            if (this.TableInfo.enumClientFID != null)
                filter ^= (TzFilter.EmptyFilter | this.TableInfo.enumClientFID);

            // The guard keeps an empty condition string away from DataTable.Select, which would
            // return every row for an empty filter. With no conditions the result stays empty.
            if (filter.Count > 0)
            {
                StringBuilder sbCondition = new StringBuilder();
                foreach (Enum key in filter)
                {
                    if (sbCondition.Length != 0)
                        sbCondition.Append(" AND ");
                    // получаем значение поля, взятого за условие для фильтрации
                    object value = this[key].Value;
                    // Spaltenname aus dem TzField-Attribut (Monos Enum.ToString() kann einen Aliasnamen liefern)
                    string column = TzAttributProvider.GetShortName(key);

                    if (value is decimal)
                    {
                        string based_value = TzIxtaVikHelper.EscapeLikeValue(value.ToString());
                        // Decimals are compared as strings, with the conditions joined by AND. An
                        // example condition is [Sum] holding 12.50m, which gives Convert([Sum],
                        // 'System.String')='12.50'. decimal.ToString keeps the scale, so 12.5m and
                        // 12.50m produce different literals.
                        sbCondition.Append(string.Format("Convert([{0}], 'System.String')='{1}'", column, based_value));
                    }
                    else if (value is DateTime)
                    {
                        // DateValue is used here, so the time of day is dropped and values below
                        // the SQL minimum are raised to it. The empty format string means the
                        // general pattern, applied with the table's Locale rather than the current
                        // culture.
                        string based_value = this[key].DateValue.ToString("", dt.Locale);
                        sbCondition.Append(string.Format("[{0}]='{1}'", column, based_value));
                    }
                    else
                    {
                        // остальные проверяем на равенство строкам
                        string based_value = TzIxtaVikHelper.EscapeLikeValue(value.ToString());
                        sbCondition.Append(string.Format("[{0}]='{1}'", column, based_value));
                    }
                }
             
                // A malformed expression, for example from an unusual column name, makes Select
                // throw instead of returning an empty list.
                coincedenceRows.AddRange(dt.Select(sbCondition.ToString()));
            }
            return coincedenceRows;
        }

        /// <summary>
        /// Метод проверяет, нет ли в БД таких строк, которые дублируют данную запись
        /// </summary>
        /// <param name="dbm">менеджер БД</param>
        /// <param name="dt">таблица, которая содержит совпадающие строки</param>
        /// <returns></returns>
        public TzCommandError CheckCoincedence(IDBManager dbm, out DataTable dt)
        {
            var result = TzCommandError.OK;
            dt = null;

            // получаем атрибут совпадения
            TzCoincedenceClassAttribute attrCoin = this.TableInfo.coincedenceAttribute;
            // Without a coincidence attribute, the result is OK and dt stays null.
            if (attrCoin != null)
            {
                // вызываем функцию метода роверки совпадения
                result = attrCoin.CheckCoincedence(dbm, this, out dt);
            }
            return result;
        }
        /// <summary>
        /// Metod checked coincedence
        /// </summary>
        /// <param name="dbm"></param>
        /// <param name="dt"></param>
        /// <returns></returns>
        public TzCommandError CheckCoincedence(IDBManager dbm, out TzDataTable dt)
        {
            dt = null;
            DataTable tmpTbl = null;
            var result = CheckCoincedence(dbm, out tmpTbl);
            // On error, dt stays null and the table is not wrapped.
            if (result != TzCommandError.OK)
                return result;
            dt = new TzDataTable(tmpTbl);
            return result;
        }

        /// <summary>
        /// Метод проверяет, что данная строка таблицы полностью проинициализирована.
        /// </summary>
        /// <param name="filter">Сигнатура для определения свойств строки.</param>
        /// <returns>True - строка полностью проинициализирована.</returns>
        public bool IsValidFilter(TzFilter filter)
        {
            // A null filter is invalid, and EmptyFilter is always valid. A filter with up to two
            // enum types is valid only if each type is FilterType or ForeignFilterType. A filter
            // with more than two types is never valid.
            if (filter == null)
                return false;
            else if (filter == TzFilter.EmptyFilter)
                return true;
            else if (filter.EnumTypes.Count <= 2)
            {
                foreach (System.Type filterType in filter.EnumTypes)
                if ((filterType != this.FilterType) && (filterType != this.ForeignFilterType))
                    return false;

                return true;
            }
            return false;
        }
        /// <summary>
        /// Метод, копирует данную таблицу в строку. !ВНИМАНИЕ! Копирование идет только для строк одинаковой сигнатуры, иначе будет исключение.
        /// </summary>
        /// <param name="row">Строка, в которую будут скопированы все поля данной строки.</param>
        /// <returns>Строка созданная на основе данной строки.</returns>
        public TzDataRow CopyTo(TzDataRow row)
        {
            // This is a shallow clone that replaces the target's whole array. Array elements such
            // as byte[] are shared between both rows, and the target's length follows the source,
            // whatever TableInfo the target has.
            row.ItemArray = (object[])this.ItemArray.Clone();
            return row;
        }

        public bool Contains(string name)
        {
            return this.TableInfo.AllStringEnum.ContainsKey(name);
        }

        public bool Contains(Enum enumValue)
        {
            return this.TableInfo.AllEnumString.ContainsKey(enumValue);
        }

        /// <summary>
        /// Заготовка таблицы DataTable, содержит только структуру и только заданные поля
        /// </summary>
        /// <param name="filter">фильтр, содержащий только необходимые поля</param>
        /// <returns></returns>
        public DataTable CreateTableSchema(TzFilter filter = null)
        {
            var dt = new DataTable(TableName);
            if (filter == null)
                filter = this.TableInfo.Filter;

            foreach (Enum field in filter)
            {
                int fieldIndex = GetIndex(field);
                var fieldColumn = TableInfo.Columns[fieldIndex];
                // Columns appear in the filter's order. A field outside this table makes the index
                // -1, and the Columns lookup then throws. Repeated names make Columns.Add throw
                // DuplicateNameException.
                dt.Columns.Add(fieldColumn.Name, fieldColumn.Type);
            }
            return dt;
        }

        /// <summary>
        /// Заготовка таблицы DataTable, содержит только структуру
        /// </summary>
        /// <returns></returns>
        public DataTable CreateFullTableSchema()
        {
            return CreateTableSchema(TzFilter.EmptyFilter | TableInfo.FilterPrimary | TableInfo.FilterSecondary);
        }

        /// <summary>
        /// Метод копирует в данную строку данные из другой строки.
        /// </summary>
        /// <param name="row">Строка для копированию.</param>
        public virtual void Import(TzDataRow row)
        {
            // The item array is copied as is, with no table check and no conversion.
            row.CopyTo(this);
        }
        /// <summary>
        /// Метод копирует в данную строку данные из datarow. Все потомки функции обязательно должны вызывать базовый класс.
        /// </summary>
        /// <param name="row">Строка для копированию.</param>
        /// <param name="allowExceptions">True - при невозможности импортировать строку - исключений не будет, false - будет.</param>
        public virtual void Import(DataRow row, bool allowExceptions = false)
        {
            var columns = row.Table.Columns;
            for (int i = 0; i < columns.Count; i++)
            {
                var column = columns[i];
                // Null source cells are skipped, so the target keeps its current item rather than
                // getting a default. Columns the table does not know are skipped too. Known
                // columns go through the cell setter, so they are parsed, trimmed and truncated
                // like any other assignment.
                if (row.IsNull(column.Ordinal) == false)
                {
                    var cell = this[column.ColumnName];
                    // проверяем существует ли текущая колонка   
                    if (cell != null)
                    {
                        try
                        {
                            cell.Value = row[column.Ordinal];
                        }
                        catch (Exception ex)
                        {
                            var newEx = new TzDataRowCellException(string.Format(TzLocalization.Localize("ID_INVALID_VALUE_ON_CELL"),
                                row[column.Ordinal], column.ColumnName), ex, column.ColumnName);
                            // If allowExceptions is true, the failing cell is skipped and keeps
                            // its previous value, because the setter's finally restores it. If it
                            // is false, the first bad cell aborts the import, and cells already
                            // imported keep their new values.
                            if (allowExceptions)
                                continue;
                            else
                                throw newEx;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Метод копирует в данную строку данные из другой строки.
        /// </summary>
        /// <param name="row">Строка для копированию.</param>
        /// <param name="filter">Маска при копировании.</param>
        public void Import(TzDataRow row, TzFilter filter)
        {
            // Importing a row into itself does nothing.
            if ( row.Equals(this) )
                return;
            // The rows must belong to tables with the same name. Values go through the Value
            // getter, so nulls arrive as the source's defaults, and then through the setter, so
            // they are converted again.
            if (TableName != row.TableName)
                throw new ArgumentException();

            foreach (Enum key in filter)
                this[key].Value = row[key].Value;
        }

        /// <summary>
        /// Метод копирует в данную строку данные из другой строки.
        /// </summary>
        /// <param name="row">Строка для копированию. (Все, что не соответствует фильтру в параметре - пропускается).</param>
        public void FilterImport(DataRow row)
        {
            FilterImport(row, this.TableInfo.Filter);
        }
        /// <summary>
        /// Метод копирует в данную строку данные из другой строки.
        /// </summary>
        /// <param name="row">Строка для копированию. (Все, что не соответствует фильтру в параметре - пропускается).</param>
        public void FilterImport(DataRow row, TzFilter filter)
        {
            foreach (Enum key in filter)
            { // по всем полям
                // определяем индекс поля таблицы-источника  
                int index = GetIndex(key);
                // берем колонку поля 
                var column = this.TableInfo.Columns[index];
                // заполняем значение по индексу
                this[index] = row[column.Name];
            }
        }

        /// <summary>
        /// Метод, создает DataTable с темплэйтом данной строки.
        /// </summary>
        /// <returns>Таблица с шаблоном данной строки.</returns>
        public DataTable ExportToDataTable(TzFilter filter)
        {
            /* Убрал создание таблицы из структуры и пошел по более простому пути
               - создали таблицу
               - добавили данные за один проход
             */
            DataTable dt = CreateTableSchema(filter);
            // The schema built from the filter receives exactly one row, this one.
            ExportToDataRow(dt, filter);
            return dt;
        }

        /// <summary>
        /// Метод, создает DataTable с темплэйтом данной строки.
        /// </summary>
        /// <returns>Таблица с шаблоном данной строки.</returns>
        public DataTable ExportToDataTable()
        {
            return ExportToDataTable(this.TableInfo.Filter);
        }

        /// <summary>
        /// Метод, создает DataTable с темплэйтом данной строки.
        /// </summary>
        /// <returns>Таблица с шаблоном данной строки.</returns>
        public DataTable ExportPrimaryToDataTable()
        {
            return ExportToDataTable(this.TableInfo.FilterPrimary);
        }

        /// <summary>
        /// Метод, создает FullDataTable с темплэйтом данной строки.
        /// </summary>
        /// <returns>Таблица с шаблоном данной строки.</returns>
        public DataTable ExportToFullDataTable()
        {
            return ExportToDataTable(TzFilter.EmptyFilter | this.TableInfo.FilterPrimary | this.TableInfo.FilterSecondary);
        }

        /// <summary>
        /// Метод, создает строку, которая будет содержать все необходимые филды данной строки.
        /// </summary>
        /// <param name="dt">Таблица, для которой будет создан новый объект строки.</param>
        /// <param name="filter">Филтр поиска полей.</param>
        /// <returns>Новая строка таблицы с заданными полями.</returns>
        public DataRow ExportToDataRow(DataTable dt = null, TzFilter filter =null, int rowIndex = -1)
        {
            // The filter is used only when dt is null, and a null filter falls back to
            // TableInfo.Filter. A supplied table is filled by matching column names.
            if (dt == null)
                dt = CreateTableSchema(filter);
            DataRow dr = dt.NewRow();
            CopyToDataRow(dr);
            // -1 appends the row. DataRowCollection.InsertAt appends when the position is past the
            // end.
            if (rowIndex == -1)
                dt.Rows.Add(dr);
            else dt.Rows.InsertAt(dr, rowIndex);
            return dr;
        }

        /// <summary>
        /// Метод, создает строку, которая будет содержать все необходимые филды данной строки.
        /// </summary>
        /// <param name="dt">Таблица, для которой будет создан новый объект строки.</param>
        /// <param name="filter">Филтр поиска полей.</param>
        /// <returns>Новая строка таблицы с заданными полями.</returns>
        public DataRow ExportToFullDataRow(DataTable dt = null)
        {
            return ExportToDataRow(dt, (TzFilter.EmptyFilter | this.TableInfo.FilterPrimary | this.TableInfo.FilterSecondary));
        }

        /// <summary>
        /// Метод, создает строку, которая будет содержать все необходимые филды данной строки.
        /// </summary>
        /// <param name="dr">Строка таблицы, в которую все данные будут импортированны.</param>
        /// <param name="filter">Филтр поиска полей.</param>
        /// <returns>Новая строка таблицы с заданными полями.</returns>
        public DataRow ExportToDataRow(DataRow dr)
        {
            CopyToDataRow(dr);
            return dr;
        }

        /// <summary>
        /// Метод копирует данные из этой строки в строку dr.
        /// </summary>
        /// <param name="dr">Строка таблицы, в которую копируем.</param>
        public void CopyToDataRow(DataRow row)
        {
            CopyToDataRow(row, false);
        }


        /// <summary>
        /// Copies to data row.
        /// </summary>
        /// <param name="row">The row.</param>
        /// <param name="withDBNull">if set to <c>true</c> [with database null].</param>
        public void CopyToDataRow(DataRow row, bool withDBNull)
        {
            var columns = row.Table.Columns;
            for (int i = 0; i < columns.Count; i++)
            {
                var column = columns[i];
                int index = GetIndex(column.ColumnName);
                if (index != -1)
                {
                    object value = this[index];
                    // When withDBNull is false, a null item is replaced by the column default, and
                    // DBNull is written only if that default is null too. When withDBNull is true,
                    // every null item becomes DBNull. Items are read raw rather than through
                    // Value, so a stored DBNull is copied as DBNull either way.
                    if (value == null && withDBNull == false)
                        value = this.TableInfo.Columns[index].DefValue;

                    if (value == null)
                        row[column.Ordinal] = DBNull.Value;
                    else row[column.Ordinal] = value;
                }
            }
        }

        /// <summary>
        /// Метод, загружает все связанные ссылками поля в заданную строку.
        /// </summary>
        /// <param name="row">строка, которая может быть связана ссылками с данной строкой</param>
        public void ImportRefFields(TzDataRow row)
        {
            if (row == null)
                return;

            foreach (Enum key in this.TableInfo.FilterSecondary)
            {
                // Only secondary fields that have a reference attribute, and whose referenced
                // field exists in the given row, are copied through the setter.
                var attr = this.TableInfo.ReferenceAttributes[key];
                if (attr != null)
                { // если нашли ссылочный атрибут            
                    // проверяем, есть ли поле в заданной строке
                    var refField = attr.ReferenceEnum;
                    if (row.TableInfo.AllEnumString.ContainsKey(refField))
                        this[key].Value = row[refField].Value;
                }
            }
        }


        /// <summary>
        /// Метод, обновляет данные в строке заданной таблицы (Все, что не вошло в фильтр - пропускается).
        /// </summary>
        /// <param name="row"></param>
        /// <param name="filter"></param>
        public virtual void Update(DataRow row)
        {
            foreach (DataColumn dc in row.Table.Columns)
            {
                string colName = dc.ColumnName;
                if (this.TableInfo.AllStringEnum.ContainsKey(colName))
                {
                    var Key = this.TableInfo.AllStringEnum[colName];
                    // Values come through the Value getter, so unset items are written as the
                    // column default. DataRow columns unknown to the table are left untouched.
                    row[colName] = this[colName].Value;
                }
            }
        }

        /// <summary>
        /// Вызывает событие OnUpdate.
        /// </summary>
        public void InvokeUpdate()
        {
            // Nothing in this class raises this event implicitly, so setting values does not fire
            // it.
            if (OnUpdate != null)
                OnUpdate(this, System.EventArgs.Empty);
        }

        /// <summary>
        /// Метод возвращает строковое значение данной строки.
        /// </summary>
        /// <returns>Строка.</returns>
        public override string ToString()
        {
            if (ToStringMethod != null)
                return ToStringMethod(this);

            // Without a delegate, object.ToString returns the type's full name.
            return base.ToString();
        }

        /// <summary>
        /// Метод, возвращает интерфейс перечислителя для работы с базовой таблицей.
        /// </summary>
        /// <returns></returns>
        public IEnumerator GetEnumerator()
        {
            // The enumeration yields raw items, including nulls, in column index order.
            return m_ItemArray.GetEnumerator();
        }

        /// <summary>
        /// Метод "клонирует" данную строку в новый объект-строку.
        /// </summary>
        /// <returns></returns>
        public Object Clone()
        {
            // The copy is always a plain TzDataRow, even for a derived row. Tag, ToStringMethod
            // and OnUpdate handlers are not carried over, and the items are copied shallowly.
            var tr = new TzDataRow(TableEnum);
            this.CopyTo(tr);
            return tr;
        }

        /// <summary>
        /// Метод сравнивает строки по имени таблиц
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public int CompareTo(object obj)
        {
            var dr = obj as TzDataRow;
            // If no ToStringMethod is set, ToString returns the type name, so every row of the
            // same type compares equal. An obj that is not a TzDataRow leaves dr null, and the
            // call then throws NullReferenceException.
            return this.ToString().CompareTo(dr.ToString());
        }
    }
    /// <summary>
    /// Exception для переданной ячейки
    /// </summary>
    public class TzDataRowCellException : Exception
    {
        public readonly string ColumnName;

        /// <summary>
        /// Initializes a new instance of the <see cref="TzDataRowCellException" /> class.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="ex">The ex.</param>
        /// <param name="columnName">Name of the column.</param>
        public TzDataRowCellException(string message, Exception ex, string columnName)
            : base(message, ex)
        {
            // ColumnName lets a caller find the column whose value failed to convert without
            // parsing the localized message.
            ColumnName = columnName;
        }        
    }

    public static class DataRowExtentions
    {
        public static TzDataRow ToRow(this DataRow dr)
        {
            // This throws when the DataRow or its table is null, and the table is resolved by the
            // DataTable's name.
            return new TzDataRow(dr);
        }

        
    }

    /// <summary>
    /// Набор строк таблицы БД.
    /// </summary>
    public class TzDataRowCollection : IEnumerable<TzDataRow>
    {
        /// <summary>
        /// Таблица, которой принадлежит набор строк.
        /// </summary>
        private TzDataTable table;

        private List<TzDataRow> rows;

        /// <summary>
        /// Свойство для получения строки.
        /// </summary>
        /// <param name="index">Номер строки.</param>
        /// <returns>Строка с номером index.</returns>
        public TzDataRow this[int index]
        {
            get
            {
                return rows[index];
            }
            set
            {
                rows[index] = value;
            }
        }
        /// <summary>
        /// Свойство, возвращает количество элементов в набора строк.
        /// </summary>
        public int Count
        {
            get { return rows.Count; }
        }
        /// <summary>
        /// Конструктор.
        /// </summary>
        /// <param name="table">Таблица, которой принадлежит набор строк.</param>
        public TzDataRowCollection(TzDataTable table)
        {
            this.rows = new List<TzDataRow>();
            this.table = table;
        }
        /// <summary>
        /// Метод, удаляет все строки из набора.
        /// </summary>
        public void Clear()
        {
            rows.Clear();
        }
        /// <summary>
        /// Метод, добавляет заданную строку в набор строк.
        /// </summary>
        /// <param name="row">Строка для добавления.</param>
        /// <returns>
        /// True -  операция успешна, false - ошибка.
        /// </returns>
        public bool Add(TzDataRow row)
        {
            // Add and AddRow skip the ValidRow check that Insert applies. They accept rows of any
            // table, null, and duplicates, and Add always returns true.
            this.AddRow(row);
            return true;
        }
        /// <summary>
        /// Добавляет строку в набор на позицию index (если строка уже есть в таблице, то она удаляется из таргета).
        /// </summary>
        /// <param name="index">Позиция вставки строки.</param>
        /// <param name="row">Вставляемая строка.</param>
        /// <returns></returns>
        public bool Insert(int index, TzDataRow row)
        {
            if (ValidRow(row))
            {
                if (Contains(row))
                    rows.Remove(row);
                // The existing entry is removed before the insert, so the index refers to the
                // shortened list. With [A,B,C], Insert(2, A) gives [B,C,A]. Insert(3, A) throws
                // ArgumentOutOfRangeException, because only two rows remain after the removal.
                rows.Insert(index, row);
                return true;
            }
            else return false;
        }

        /// <summary>
        /// Метод, добавляет заданную строку в набор строк.
        /// </summary>
        /// <param name="row">Строка для добавления.</param>
        /// <returns>
        /// True -  операция успешна, false - ошибка.
        /// </returns>
        public void AddRow(TzDataRow row)
        {
            this.rows.Add(row);
        }
        /// <summary>
        /// Метод, добавляет набор строк в набор строк.
        /// </summary>
        /// <param name="rows">Набор строк для добавления.</param>
        /// <returns>
        /// True -  операция успешна, false - ошибка.
        /// </returns>
        public void AddRows(IEnumerable<TzDataRow> collection)
        {
            this.rows.AddRange(collection);
        }
        /// <summary>
        /// Метод, проверяет, есть ли в наборе строк заданная строка.
        /// </summary>
        /// <param name="row">Строка для проверки.</param>
        /// <returns>
        /// True -  операция успешна, строка есть, false - ошибка.
        /// </returns>
        public bool Contains(TzDataRow row)
        {
            return rows.Contains(row);
        }
        /// <summary>
        /// Метод, возвращает номер строки.
        /// </summary>
        /// <param name="row">Строка по которой требуется определить номер.</param>
        /// <returns>
        /// Номер строки в наборе, -1 - ошибка.
        /// </returns>
        public int IndexOf(TzDataRow row)
        {
            return (Contains(row)) ? rows.IndexOf(row) : -1;
        }
        /// <summary>
        /// Метод, удаляет из набора строк заданную строку.
        /// </summary>
        /// <param name="row">Строка для удаления.</param>
        /// <returns>
        /// True -  операция успешна, строка удалена, false - ошибка.
        /// </returns>
        public bool Remove(TzDataRow row)
        {
            int index = IndexOf(row);
            if (index != -1)
                return RemoveAt(index);

            return false;
        }
        /// <summary>
        /// Метод, удаляет из набора строку у которой номер равен заданному значению.
        /// </summary>
        /// <param name="index">Номер строки для удаления.</param>
        /// <returns>
        /// True -  операция успешна, строка удалена, false - ошибка.
        /// </returns>
        public bool RemoveAt(int index)
        {
            // An index out of range returns false instead of throwing.
            if (ValidIndex(index))
            {
                rows.RemoveAt(index);
                return true;
            }
            return false;
        }
        /// <summary>
        /// Метод, проверяет, можно ли данную строку добавить в этот набор.
        /// </summary>
        /// <param name="row">Строка для проверки.</param>
        /// <returns>
        /// True - строка может быть добавлена, false - иначе.
        /// </returns>
        public bool ValidRow(TzDataRow row)
        {
            // A null row, or a row from another table, is rejected.
            if ((row != null) && (row.  TableEnum == table.Table))
                return true;
            return false;
        }
        /// <summary>
        /// Метод, проверяет, сущесвует ли в наборе строка с заданным номером.
        /// </summary>
        /// <param name="index">Номер строки для проверки.</param>
        /// <returns>
        /// True - строка существует, false - иначе.
        /// </returns>
        public bool ValidIndex(int index)
        {
            if ((index >= 0) && (index < Count))
                return true;
            return false;
        }

        /// <summary>
        /// Метод, сортирует все строки в наборе.
        /// </summary>
        public void Sort()
        {
            // The default sort orders rows by TzDataRow.CompareTo, which means by their ToString
            // text.
            rows.Sort();
        }

        /// <summary>
        /// Метод, сортирует все строки в наборе используя компаратор.
        /// </summary>
        public void Sort(IComparer<TzDataRow> comparer)
        {
            rows.Sort(comparer);
        }
        #region Implements IEnumerable interface
        /// <summary>
        /// Метод, возвращает интерфейс перечислителя для работы с набором строк.
        /// </summary>
        /// <returns></returns>
        public IEnumerator<TzDataRow> GetEnumerator()
        {
            return rows.GetEnumerator();
        }

        // foreach mit var liefert TzDataRow (009 BizBus-Mapper und -Handler)
        IEnumerator IEnumerable.GetEnumerator()
        {
            return rows.GetEnumerator();
        }
        #endregion
    }

    /// <summary>
    /// Набор таблиц БД.
    /// 
    /// Для каждой строки в таблице, создается экземпляр класса опредленного производного класса базового класса TzDataRow
    /// </summary>
    public class TzDataSet:IDisposable
    {
        private TzDataTableCollection tables;
        /// <summary>
        /// Набор таблиц.
        /// </summary>
        public TzDataTableCollection Tables
        {
            get { return tables; }
        }
        /// <summary>
        /// Свойство, возвращает таблицу по имени.
        /// </summary>
        /// <param name="name">Имя таблицы.</param>
        /// <returns>Экземпляр таблицы.</returns>
        public TzDataTable this[Enum tableEnum] 
        {
            get 
            {
                // This is a linear search that returns the first matching table, or null if none
                // matches.
                foreach(TzDataTable dt in tables)
                {
                    if (dt.Table.Equals(tableEnum) )
                        return dt;
                }

                return null;
            }
        }

        /// <summary>
        /// Конструктор.
        /// </summary>
        public TzDataSet()
        {            
            Init();

        }
        /// <summary>
        /// Инициализация класса в конструкторе.
        /// </summary>
        private void Init()
        {
            tables = new TzDataTableCollection(this);
        }


        /// <summary>
        /// Очищает все таблицы
        /// </summary>
        public void Clear()
        {
            tables.Clear();
        }

        /// <summary>
        /// Проверяет существует ли таблица
        /// </summary>
        /// <param name="tableEnum"></param>
        /// <returns></returns>
        public bool Contains(Enum tableEnum)
        {
            foreach (TzDataTable dt in tables)
            {
                if (dt.Table.Equals(tableEnum))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Загружает таблицу из файла
        /// </summary>
        /// <param name="fileName"></param>
        public void ReadXML(string fileName)
        {
            // The set is cleared first, so a failed read leaves it empty.
            Clear();  

            DataSet ds = new DataSet();
            // DTD processing is prohibited and no resolver is set, so the file cannot pull in
            // external entities or DTDs.
            var settings = new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null };
            // Tables the provider does not know are dropped without notice.
            using (var reader = XmlReader.Create(fileName, settings))
                ds.ReadXml(reader);
            // формируем таблицы
            foreach(DataTable dt in ds.Tables)            
                if (TzTableProvider.Instance.ContainTable(dt.TableName))
                    Tables.Add(new TzDataTable(dt));                                      
        }

        /// <summary>
        /// Уничтожение
        /// </summary>
        ~TzDataSet()
        {
            // Dispose(false) releases nothing here, because only the managed collection is held.
            Dispose(false);
        }

        /// <summary>
        /// Dispose(bool disposing) executes in two distinct scenarios.
        /// If disposing equals true, the method has been called directly
        /// or indirectly by a user's code. Managed and unmanaged resources
        /// can be disposed.
        /// If disposing equals false, the method has been called by the
        /// runtime from inside the finalizer and you should not reference
        /// other objects. Only unmanaged resources can be disposed.
        /// </summary>
        private void Dispose(bool disposing)
        {
            lock (this)
            {
                if (disposing)
                {
                    if (tables != null)
                    {
                        tables.Dispose();
                        // After disposal, Tables returns null, and the table indexer, Contains and
                        // Clear throw NullReferenceException. A second Dispose call does nothing.
                        tables = null;
                    }
                }
            }
        }

        public IEnumerator GetEnumerator()
        {
            return tables.GetEnumerator();
        }

        public void Dispose()
        {

            // This object will be cleaned up by the Dispose method.
           GC.SuppressFinalize( this );
           // Finalization is suppressed before cleanup runs, so the finalizer will not run even if
           // Dispose(true) throws.
           Dispose( true );
        }
    }
}

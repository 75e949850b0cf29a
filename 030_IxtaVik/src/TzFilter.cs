/*
 * Keeps an ordered, duplicate-free set of enum values, plus the enum types they may belong to, to
 * describe which tables take part in copying and working with client data. The `|` and `^`
 * operators add and remove values on their left operand and return it, so chained expressions
 * build one filter in place. CreateTableFilter widens a selection with the tables it depends on,
 * and CreateWorkFilter keeps only the available tables and locks the result. Filters round-trip
 * through a "FILTER:" string via ToString and CreateFilter, which the String property and the XML
 * methods use. Once locked, only values of already-listed enum types can be added.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace IxtaVik
{
	/// <summary>
	/// Фильтр, описывающий состав таблиц фискального года для клиентской базы
	/// </summary>
	[TzCustomConfigClass]
	public class TzFilter : System.Collections.IEnumerable
	{
		#region Закрытые поля
		/// <summary>
		/// Values in insertion order; AddValue skips duplicates, so Count is the number of distinct
		/// values.
		/// </summary>
		List<Enum> m_Enums;
		List<Type> m_EnumTypes;
		/// <summary>
		/// When true, CheckType rejects any enum type not already in m_EnumTypes.
		/// </summary>
		bool typeChecked;
		/// <summary>
		/// When true, CheckType throws for every add or remove that goes through it.
		/// </summary>
		bool readOnly;
		#endregion

		#region Открытые статические свойства
		/// <summary>
		/// Фильтр доступных таблиц
		/// </summary>
		public static TzFilter AvaliableTableFilter
		{
			get
			{
				// Each call starts from a new EmptyFilter, and the operators mutate only that
				// instance, so callers always get a fresh filter.
				return EmptyFilter
					| TzTable.UserGroup
					| TzTable.UserAccount
					| TzTable.Client
					| TzTable.IsDefault
					| TzTable.RepLanguage
					| TzTable.FiscalYear
					| TzTable.NumRange
					| TzTable.DefaultText
					| TzTable.ESRDetail
					| TzTable.VATPeriod
					| TzTable.VATGroup
					| TzTable.VATPeriodGroup
					| TzTable.Country
					| TzTable.Language
					| TzTable.Currency
					| TzTable.CurrencyRate
					| TzTable.Bank
					| TzTable.Depreciation
					| TzTable.Partner
					| TzTable.ReminderFee
					| TzTable.CostCenter
					| TzTable.CostCenterMethod
					| TzTable.AccountArea
					| TzTable.Interest
					| TzTable.InterestRate
					| TzTable.PayTerm
					| TzTable.PayTermDetail
					| TzTable.BankConnectionSettings
					| TzTable.BankAccount
					| TzTable.VAT
					| TzTable.VATRate
					| TzTable.VATGroupDetail
					| TzTable.COA
					| TzTable.COAView
					| TzTable.COATreeView
					| TzTable.COATreeViewState
					| TzTable.CounterDetail
					| TzTable.Account
					| TzTable.Assignment
					| TzTable.FRTree
					| TzTable.FRTreeView
					| TzTable.FRFormulaItem
					| TzTable.FRGroupItem
					| TzTable.Budget
					| TzTable.BudgetPeriod
					| TzTable.Party
					| TzTable.PayMethod
					| TzTable.Debtor
					| TzTable.Creditor
					| TzTable.Person
					| TzTable.PartyProduct
					| TzTable.Transaction
					| TzTable.Reminder
					| TzTable.ReminderDetail
					| TzTable.ReminderMessage
					| TzTable.ReminderMessageTitle
					| TzTable.PaymentOrder
					| TzTable.CamtReport
					| TzTable.Report
					| TzTable.ReportBody
					| TzTable.ReportFilter
					| TzTable.ReportFilterBody
					| TzTable.ReportString
					| TzTable.ReportTitle
					| TzTable.ReportTransaction
					| TzTable.RecurrentTransaction
					| TzTable.RecurrentTransactionLink
					| TzTable.StandingOrder
					| TzTable.StandingOrderInvoice
					| TzTable.Template
					| TzTable.TemplateRecord
					| TzTable.AutoText
					| TzTable.COAGridColumn
					| TzTable.DataView
					| TzTable.SelectField
					| TzTable.OrderField
					| TzTable.CriteriaField
					| TzTable.ZipCode
					| TzTable.UserClient
					| TzTable.UserFiscalYear
					| TzTable.TemplateSettings;
			}
		}

		/// <summary>
		/// Фильтр доступных и используемых таблиц
		/// </summary>
		public static TzFilter DefTableFilter
		{
			get
			{
				// Adds six tables that are not in AvaliableTableFilter; CreateWorkFilter drops
				// them again when it intersects with that list.
				return AvaliableTableFilter
					| TzTable.Posting
					| TzTable.Invoice
					| TzTable.Payment
					| TzTable.PaymentRun
					| TzTable.TransactionLink
					| TzTable.BankLink;
			}
		}

		/// <summary>
		/// Создает колнлекцию фильтров, достаточную для копирования данных таблиц, описанных в фильтре 
		/// </summary>
		/// <param name="filter"></param>
		/// <param name="isNewClient"></param>
		/// <returns></returns>
		public static TzFilter CreateTableFilter(TzFilter filter, bool isNewClient = true, IxtaVik.Shared.CheckState systemDataState = IxtaVik.Shared.CheckState.Checked)
		{
			// Works on a copy, so the caller's filter is not changed by the mutating operators
			// below.
			TzFilter tableFilter = new TzFilter(filter);
			if (isNewClient)
			{
				tableFilter = tableFilter | TzTable.UserClient | TzTable.IsDefault;
			}
			//Зависимые данные
			if (tableFilter.Contains(TzTable.BankAccount))
				tableFilter |= TzTable.BankConnectionSettings;
			if (tableFilter.Contains(TzTable.COA))
				tableFilter |= TzTable.COAView;
			if (tableFilter.Contains(TzTable.PayTerm))
				tableFilter |= TzTable.PayTermDetail;
			if (tableFilter.Contains(TzTable.Interest))
				tableFilter |= TzTable.InterestRate;
			if (tableFilter.Contains(TzTable.FRTreeView))
				tableFilter |= TzTable.FRFormulaItem;
			if (tableFilter.Contains(TzTable.FRFormulaItem))
				tableFilter |=  TzTable.FRTreeView;

			// This is a single pass in fixed order, so a table added here is checked only by later
			// tests. For example, VATRate adds VAT and VATPeriod, and the VATPeriod test then adds
			// VATGroup and VATPeriodGroup.
			if (tableFilter.Contains(TzTable.VATRate))
				tableFilter = tableFilter
					| TzTable.VAT
					| TzTable.VATPeriod;
			if (tableFilter.Contains(TzTable.VAT))
				tableFilter = tableFilter
					| TzTable.VATRate
					| TzTable.VATPeriod;
			if (tableFilter.Contains(TzTable.VATPeriod))
				tableFilter = tableFilter
					| TzTable.VATGroup
					| TzTable.VATPeriodGroup;
			// Example: a filter holding only Invoice gains Transaction and Posting here; the
			// Posting and Transaction tests below then add UserAccount.
			if (tableFilter.Contains(TzTable.Payment)
				|| tableFilter.Contains(TzTable.PaymentRun)
				|| tableFilter.Contains(TzTable.Invoice))
				tableFilter = tableFilter | TzTable.Transaction | TzTable.Posting;
			if (tableFilter.Contains(TzTable.PaymentRun))
				tableFilter |= TzTable.PaymentOrder;
			if (tableFilter.Contains(TzTable.Party)
				|| tableFilter.Contains(TzTable.Debtor)
				|| tableFilter.Contains(TzTable.Creditor))
				tableFilter |= TzTable.Person;
			if (tableFilter.Contains(TzTable.Creditor))
				tableFilter |= TzTable.PartyProduct;
			if (tableFilter.Contains(TzTable.Posting))
				tableFilter = tableFilter | TzTable.Transaction | TzTable.UserAccount;
			if (tableFilter.Contains(TzTable.Transaction))
				tableFilter = tableFilter | TzTable.Posting | TzTable.UserAccount;
			if (tableFilter.Contains(TzTable.Reminder))
				tableFilter = tableFilter | TzTable.ReminderDetail;
			if (tableFilter.Contains(TzTable.Transaction) && tableFilter.Contains(TzTable.RecurrentTransaction))
				tableFilter = tableFilter | TzTable.RecurrentTransactionLink;

			// ZipCode is handled separately: it is added when the state is Checked and removed
			// when it is Unchecked. Any other state leaves it as the dependency pass set it.
			TzFilter systemDataFilter = TzFilter.EmptyFilter | TzTable.ZipCode;

			switch (systemDataState)
			{
				case IxtaVik.Shared.CheckState.Checked:
					tableFilter |= systemDataFilter;
					break;
				case IxtaVik.Shared.CheckState.Unchecked:
					// `^` removes values rather than toggling them, so an absent ZipCode stays
					// absent.
					tableFilter ^= systemDataFilter;
					break;
			}

			return tableFilter;
		}

		public static TzFilter CreateWorkFilter()
		{
			// The defaults apply: UserClient and IsDefault are added and ZipCode is included
			// before the result is intersected.
			return CreateWorkFilter(CreateTableFilter(DefTableFilter));
		}

		public static TzFilter CreateWorkFilter(TzFilter filter)
		{
			// Iterates the available list, so the result follows its order, and keeps only tables
			// the input contains.
			TzFilter ret = TzFilter.EmptyFilter;
			foreach (TzTable table in TzFilter.AvaliableTableFilter)
				if (filter.Contains(table))
					ret = ret | table;
			// After locking, only TzTable values can be added. If nothing matched, no type is
			// listed, so any later add throws.
			ret.Lock();
			return ret;
		}

		/// <summary>
		/// Возвращает пустой фильтр
		/// </summary>
		public static TzFilter EmptyFilter
		{
			get
			{
				return new TzFilter();
			}
		}
		#endregion

		#region Открытые свойства
		/// <summary>
		/// Создает пустой фильтр
		/// </summary>
		public TzFilter Empty
		{
			get
			{
				// The copy keeps the enum types and the lock state and loses only the values.
				TzFilter filter = new TzFilter(this);
				filter.Reset();
				return filter;
			}
		}

		/// <summary>
		/// Создает полный фильтр
		/// </summary>
		public TzFilter All
		{
			get
			{
				// Fills every listed type with all values TzAttributProvider reports for it,
				// skipping values already present.
				TzFilter filter = new TzFilter(this);
				for (int typeIndex = 0; typeIndex < EnumTypes.Count; typeIndex++)
				{
					List<Enum> enumValues = TzAttributProvider.GetEnums(EnumTypes[typeIndex]);
					for (int valueIndex = 0; valueIndex < enumValues.Count; valueIndex++)
					{
						Enum enumValue = enumValues[valueIndex];
						if (!filter.Contains(enumValue))
							filter.AddValue(enumValue);
					}
				}
				return filter;
			}

		}

		/// <summary>
		/// Возвращает список типов enum фильтра
		/// </summary>
		public List<Type> EnumTypes
		{
			get
			{
				return m_EnumTypes;
			}
		}

		/// <summary>
		/// Возвращает список enum фильтра
		/// </summary>
		public List<Enum> Enums
		{
			get
			{
				return m_Enums;
			}
		}

		/// <summary>
		/// Количество enum фильтра
		/// </summary>
		public int Count
		{
			get
			{
				return m_Enums.Count;
			}
		}

		/// <summary>
		/// Строковое представление фильтра
		/// </summary>
		[TzConfigItem]
		public string String
		{
			get
			{
				// Together with the setter, this lets the configuration store the filter in its
				// string form.
				return ToString();
			}
			set
			{
				CreateFilter(value);
			}
		}

		/// <summary>
		/// Возвращает или определяет возможность только для чтения фильтра
		/// </summary>
		public bool ReadOnly
		{
			// Only operations that pass through CheckType consult this flag; Reset and
			// RemoveValueAt do not.
			get
			{
				return readOnly;
			}
			set
			{
				readOnly = value;
			}
		}
		#endregion

		#region Индексатор
		/// <summary>
		/// Получение enum фильтра по индексу
		/// </summary>
		public Enum this[int index]
		{
			get
			{
				// Indexes follow insertion order, not the order ToString uses.
				return this.m_Enums[index];
			}
		}
		#endregion

		#region Конструкторы и финализаторы
		/// <summary>
		/// Конструктор, позволяющий создать пустой фильтр
		/// </summary>
		public TzFilter()
		{
			Init();
		}

		/// <summary>
		/// Конструктор, позволяющий создать пустой фильтр на базе одной enum
		/// </summary>
		public TzFilter(Type valueType)
		{
			Init();
			// Registers the type with no values. The new filter is unlocked, so CheckType lets any
			// type through.
			AddType(valueType, true);
		}

		/// <summary>
		/// Конструктор копирования
		/// </summary>
		public TzFilter(TzFilter filter)
		{
			// The lists are copied, so later changes to either filter's membership do not affect
			// the other. readOnly is not copied and starts false.
			m_EnumTypes = new List<Type>(filter.m_EnumTypes);
			m_Enums = new List<Enum>(filter.m_Enums);
			typeChecked = filter.typeChecked;
		}
		#endregion

		#region Открытые статические методы

		/// <summary>
		/// Возвращает строковое представление фильтра (для дальнейших преобразований)
		/// </summary>
		/// <param name="filter"></param>
		/// <returns></returns>
		public static string GetString(TzFilter filter)
		{
			return filter.ToString();
		}

		/// <summary>
		/// Статический метод, создающий фильтры из строки
		/// </summary>
		public static TzFilter Create(string strFilter)
		{
			// Parsing leaves the result locked unless the string is only the seven-character
			// prefix.
			TzFilter result = new TzFilter();
			result.CreateFilter(strFilter);
			return result;
		}

		#endregion

		#region Открытые методы

		/// <summary>
		/// Инициализация контейнеров
		/// </summary>
		private void Init()
		{
			m_EnumTypes = new List<Type>();
			m_Enums = new List<Enum>();
		}

		/// <summary>
		/// Очищает список enum фильтра
		/// </summary>
		public void Reset()
		{
			m_Enums.Clear();
		}

		/// <summary>
		/// Устнавливает ограничения за добавление
		/// новых значений enum фильтра
		/// </summary>
		public void Lock()
		{
			typeChecked = true;
		}

		/// <summary>
		/// Снимает ограничения за добавление
		/// новых значений enum фильтра
		/// </summary>
		public void Unlock()
		{
			typeChecked = false;
		}

		/// <summary>
		/// Определяет, содержит ли фильтр указанное enum
		/// </summary>
		public bool Contains(Enum enumValue)
		{
			// List.Contains compares boxed enums by type and value, so equal members of different
			// enum types do not match.
			return m_Enums.Contains(enumValue);
		}

		/// <summary>
		/// Удаляет из фильтра значения с указанным индексом
		/// </summary>
		/// <param name="index"></param>
		public void RemoveValueAt(Int32 index)
		{
			m_Enums.RemoveAt(index);
		}
		#endregion

		#region Закрытые методы
		/// <summary>
		/// With empty false, also adds every value TzAttributProvider lists for the type.
		/// </summary>
		private void AddType(Type valueType, bool empty)
		{
			CheckType(valueType);
			if (!m_EnumTypes.Contains(valueType))
				m_EnumTypes.Add(valueType);
			if (!empty)
			{
				List<Enum> enums = TzAttributProvider.GetEnums(valueType);
				for (int j = 0; j < enums.Count; j++)
				{
					Enum item = enums[j];
					AddValue(item);
				}
			}
		}

		private void CheckType(Type valueType)
		{
			// The read-only check comes before the lock check, so a read-only filter rejects every
			// type.
			if (readOnly)
				throw new Exception("Filter is readonly");
			if (!typeChecked)
				return;
			// Example: a locked filter listing only TzTable throws "Enum type" when a value of any
			// other enum is added.
			bool isChecked = true;
			for (int i = 0; i < EnumTypes.Count; i++)
			{
				Type type = EnumTypes[i];
				if (valueType == type)
				{
					isChecked = false;
					break;
				}
			}
			if (isChecked)
				throw new Exception("Enum type");
		}

		/// <summary>
		/// Добавляет в фильтр список enum
		/// </summary>
		private void AddValue(TzFilter filter)
		{
			for (int j = 0; j < filter.Count; j++)
			{
				Enum item = filter[j];
				AddValue(item);
			}
		}

		/// <summary>
		/// Добавляет в фильтр значение enum
		/// </summary>
		private void AddValue(Enum enumValue)
		{
			// The type is registered even when the value is already present.
			Type t = enumValue.GetType();
			CheckType(t);
			if (!Contains(enumValue))
				m_Enums.Add(enumValue);
			if (!m_EnumTypes.Contains(t))
				m_EnumTypes.Add(t);
		}

		/// <summary>
		/// Удаляет из фильтра список enum
		/// </summary>
		private void RemoveValue(TzFilter filter)
		{
			for (int j = 0; j < filter.Count; j++)
			{
				Enum item = filter[j];
				RemoveValue(item);
			}
		}

		/// <summary>
		/// Удаляет из фильтра значение enum
		/// </summary>
		private void RemoveValue(Enum enumValue)
		{
			// Only the value is removed. Its type stays listed, so ToString still writes an empty
			// bracket entry for it.
			CheckType(enumValue.GetType());
			if (Contains(enumValue))
				m_Enums.Remove(enumValue);
		}

		/// <summary>
		/// Создание фильтра из строки
		/// </summary>
		/// <param name="strFilter"></param>
		public void CreateFilter(string strFilter)
		{
			// Both lists are cleared and the lock is lifted first, so parsing may register any
			// type named in the string.
			m_EnumTypes.Clear();
			m_Enums.Clear();
			typeChecked = false;
			// The first seven characters are taken as the "FILTER:" prefix without being compared.
			// A shorter string makes Substring throw.
			string tempStr = strFilter.Substring(0, 7);
			if (strFilter.Length == 7)
				return;
			strFilter = strFilter.Substring(7, strFilter.Length - 7);
			// The remaining text is entries of the form "FullTypeName[name1,name2]" separated by
			// ';'. Each type is resolved with Type.GetType, and each value by comparing
			// TzAttributProvider.GetName.
			string[] typeEntries = strFilter.Split(';');
			for (int i = 0; i < typeEntries.Length; i++)
			{
				string typeEntry = typeEntries[i];
				int index = typeEntry.IndexOf("[");
				int index1 = typeEntry.IndexOf("]");
				Type ttype = Type.GetType(typeEntry.Substring(0, index));
				AddType(ttype, true);
				string valueList = typeEntry.Substring(index + 1, index1 - index - 1);
				if (valueList != string.Empty)
				{
					string[] valueNames = valueList.Split(',');
					for (int j = 0; j < valueNames.Length; j++)
					{
						string valueName = valueNames[j];
						List<Enum> enums = TzAttributProvider.GetEnums(ttype);
						for (int enumIndex = 0; enumIndex < enums.Count; enumIndex++)
						{
							Enum enumValue = enums[enumIndex];
							// A name with no matching value is skipped silently.
							if (TzAttributProvider.GetName(enumValue) == valueName)
							{
								AddValue(enumValue);
								break;
							}
						}
					}
				}
			}
			// The parsed filter ends up locked to the types it named.
			typeChecked = true;
		}

		/// <summary>
		/// Проверка на равенство фильтров
		/// </summary>
		public override bool Equals(object obj)
		{
			if (obj == null)
				return false;
			if (GetType() != obj.GetType())
				return false;
			TzFilter filter = (TzFilter)obj;
			// The value and type sets are compared without regard to order. Matching counts plus
			// one-way containment are enough because the lists hold no duplicates, so {A,B} equals
			// {B,A}.
			if (this.m_Enums.Count != filter.m_Enums.Count || !this.m_Enums.All(filter.m_Enums.Contains))
				return false;
			if (this.m_EnumTypes.Count != filter.m_EnumTypes.Count || !this.m_EnumTypes.All(filter.m_EnumTypes.Contains))
				return false;
			// The lock state is compared, but readOnly is not.
			if (!typeChecked.Equals(filter.typeChecked))
				return false;
			return true;
		}

		/// <summary>
		/// Вычисление хэша фильтра
		/// </summary>
		public override int GetHashCode()
		{
			// XOR makes the hash independent of order, which matches Equals.
			int code = 1;
			for (int i = 0; i < m_Enums.Count; i++)
			{
				Enum item = m_Enums[i];
				code = code ^ item.GetHashCode();
			}
			for (int i = 0; i < m_EnumTypes.Count; i++)
			{
				Type item = m_EnumTypes[i];
				code = code ^ item.GetHashCode();
			}
			return code;
		}

		/// <summary>
		/// Возвращает строковое представление фильтра
		/// </summary>
		public override string ToString()
		{
			string strFilter = "FILTER:";
			for (int i = 0; i < EnumTypes.Count; i++)
			{
				Type type = EnumTypes[i];
				strFilter += type + "[";
				// Values are written in the provider's order, not in insertion order.
				List<Enum> varEnum = TzAttributProvider.GetEnums(type);
				int j = 0;
				for (int varEnumIndex = 0; varEnumIndex < varEnum.Count; varEnumIndex++)
				{
					Enum var = varEnum[varEnumIndex];

					if (Contains(var))
					{
						string name = TzAttributProvider.GetName(var);
						// A comma follows every included name except when it is the provider's
						// last value. Example: with provider order A,B,C and contents A,B, this
						// gives "A,B,", and the check below trims it to "A,B".
						strFilter += name + (j == varEnum.Count - 1 ? "" : ",");
						j++;
					}
				}
				// When the type has no included values, the last character is '[', so nothing is
				// trimmed and "Type[]" is written.
				if (strFilter[strFilter.Length - 1] == ',')
					strFilter = strFilter.Substring(0, strFilter.Length - 1);
				strFilter += "]" + (i == EnumTypes.Count - 1 ? "" : ";");
			}
			return strFilter;
		}

		/// <summary>
		/// Операции
		/// </summary>
		public static TzFilter operator |(TzFilter filter, Type EnumType)
		{
			// Registers the type without values. This is subject to CheckType, so a locked filter
			// accepts only types it already lists.
			filter.AddType(EnumType, true);
			return filter;
		}
		public static TzFilter operator |(TzFilter one, TzFilter two)
		{
			// Copies every value of the right filter into the left one; their types come along
			// through AddValue.
			one.AddValue(two);
			return one;
		}
		public static TzFilter operator |(TzFilter one, Enum two)
		{
			one.AddValue(two);
			return one;
		}
		public static TzFilter operator ^(TzFilter one, TzFilter two)
		{
			// Removes the right filter's values from the left one, and the right filter is
			// unchanged.
			one.RemoveValue(two);
			return one;
		}
		public static TzFilter operator ^(TzFilter one, Enum two)
		{
			one.RemoveValue(two);
			return one;
		}
		public static bool operator ==(TzFilter one, TzFilter two)
		{
			// The casts to object keep these null checks from calling this operator recursively.
			if (((object)one == null) && ((object)two == null))
				return true;
			if (((object)one == null) || ((object)two == null))
				return false;
			return one.Equals(two);
		}
		public static bool operator !=(TzFilter one, TzFilter two)
		{
			return !(one == two);
		}
		#endregion

		public System.Collections.IEnumerator GetEnumerator()
		{
			// Enumerates values in insertion order, and CreateWorkFilter casts each one to
			// TzTable.
			return m_Enums.GetEnumerator();
		}

		#region XML сериализация

		public System.Xml.Schema.XmlSchema GetSchema()
		{
			return new System.Xml.Schema.XmlSchema();
		}

		public void ReadXml(System.Xml.XmlReader reader)
		{
			// Expects exactly the Filter/value nesting that WriteXml produces, then rebuilds the
			// filter from the text.
			reader.ReadStartElement("Filter");
			reader.ReadStartElement("value");
			string stringValue = reader.ReadString();
			reader.ReadEndElement();
			reader.ReadEndElement();
			CreateFilter(stringValue);
		}

		public void WriteXml(System.Xml.XmlWriter writer)
		{
			writer.WriteStartElement("Filter");
			writer.WriteStartElement("value");
			writer.WriteString(this.ToString());
			writer.WriteEndElement();
			writer.WriteEndElement();
		}

		#endregion
	}
}

/*==============================================================================*/
/**
  @file     TzJokerAttribute.cs
  @brief    Атрибут расширенной функциональности "джокеров" в таблицах.

*/
/*==============================================================================*/
using System;
using System.Data;
using System.Linq;

namespace IxtaVik
{
    /// <summary>
    /// Атрибут значений "джокера" типа Field
    /// </summary>
    public class TzFieldJokerAttribute : TzJokerAttribute
    {
        private string m_fieldName;
        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="stringID">ID строки в ресурсах</param>
        /// <param name="code">код "джокера" без {}</param>
        /// <param name="description">Текстовое описание "джокера"</param>
        /// <param name="enumField">Значение из enum-a, которое будет рассматриваться, как поле в DataRow</param>
        public TzFieldJokerAttribute(Int32 stringID,string code,string description, Object enumField) : 
            base(stringID,code,description)
        {
            m_fieldName = TzAttributProvider.GetName(enumField as Enum);
        }

        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="stringID">ID строки в ресурсах</param>
        /// <param name="code">код "джокера" без {}</param>
        /// <param name="description">Текстовое описание "джокера"</param>
        /// <param name="fieldName">Значение из enum-a, которое будет рассматриваться, как поле в DataRow</param>
        public TzFieldJokerAttribute(Int32 stringID,string code,string description, String fieldName) : 
            base(stringID,code,description)
        {
            m_fieldName = fieldName;
        }

        private String GetRowValue(DataRow dr)
        {
            if (dr == null || dr.Table == null || !dr.Table.Columns.Contains(m_fieldName))
                return String.Empty;

            if (dr.Table.Columns[m_fieldName].DataType == typeof(DateTime) && dr[m_fieldName] != DBNull.Value)
                return ((DateTime)dr[m_fieldName]).ToString("dd.MM.yy");
            else
                return dr[m_fieldName].ToString().Trim();
        }

        /// <summary>
        /// Получить значение "джокера"
        /// </summary>
        /// <returns>Строковое значение джокера</returns>
        public override string GetValue()
        {
            if (SearchDataTable == null)
            {
                return GetRowValue(SearchDataRow);
            }
            else
            {
                System.Collections.Hashtable htValues = new System.Collections.Hashtable();
                string valStr = String.Empty;
                htValues.Add(valStr, valStr);

                foreach (System.Data.DataRow dr in SearchDataTable.Rows)
                {
                    string curValue = GetRowValue(dr);
                    if (!htValues.ContainsKey(curValue))
                    {
                        if (valStr == String.Empty)
                            valStr += curValue;
                        else
                            valStr += "," + curValue;
                        htValues.Add(curValue, curValue);
                    }
                }
                return valStr;
            }
        }
    }

    /// <summary>
    /// Атрибут значений "джокера" типа Date
    /// </summary>
    public class TzDateJokerAttribute : TzJokerAttribute
    {
        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="stringID">ID строки в ресурсах</param>
        /// <param name="code">код "джокера" без {}</param>
        /// <param name="description">Текстовое описание "джокера"</param>
        public TzDateJokerAttribute(Int32 stringID, string code, string description, string dateFormat) :
            base(stringID, code, description)
        {
            m_dateFormat = dateFormat;
        }

        private String m_dateFormat = String.Empty;

        /// <summary>
        /// Получить значение "джокера"
        /// </summary>
        /// <returns>Строковое значение джокера</returns>
        public override string GetValue()
        {
            return DateTime.Now.ToString(m_dateFormat);
        }
    }

    /// <summary>
    /// Атрибут значений "джокера" типа Dinamic
    /// </summary>
    public abstract class TzDinamicJokerAttribute : TzJokerAttribute
    {
        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="stringID">ID строки в ресурсах</param>
        /// <param name="code">код "джокера" без {}</param>
        /// <param name="description">Текстовое описание "джокера"</param>
        public TzDinamicJokerAttribute(Int32 stringID, string code, string description) :
            base(stringID, code, description)
        {
        }

    }

    /// <summary>
    /// Атрибут значений "джокера" типа DaysAdd
    /// </summary>
    public class TzDaysAddJokerAttribute : TzDinamicJokerAttribute
    {
        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="stringID">ID строки в ресурсах</param>
        /// <param name="code">код "джокера" без {}</param>
        /// <param name="description">Текстовое описание "джокера"</param>
        public TzDaysAddJokerAttribute(Int32 stringID, string code, string description) :
            base(stringID, code, description)
        {
        }
        public override string GetValue()
        {
            string str = "0";
            if (this.Variables.Count > 0)
                str = this.Variables[0].ToString().Trim();

            Int32 res = 0;
            try{res = Convert.ToInt32(str);}catch{}
            return this.SearchDate.AddDays(res).ToString();
        }
    }
    /// <summary>
    /// Атрибут значений "джокера" типа StrongDay
    /// </summary>
    public class TzStrongDayJokerAttribute : TzDinamicJokerAttribute
    {
        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="stringID">ID строки в ресурсах</param>
        /// <param name="code">код "джокера" без {}</param>
        /// <param name="description">Текстовое описание "джокера"</param>
        public TzStrongDayJokerAttribute(Int32 stringID, string code, string description) :
            base(stringID, code, description)
        {
        }
        public override string GetValue()
        {
            string str = "0";
            if (this.Variables.Count > 0)
                str = this.Variables[0].ToString().Trim();
            DateTime searchDate = this.SearchDate;
            try
            {
                DateTime tDate = new DateTime(searchDate.Year, searchDate.Month, Convert.ToInt32(str));
                return tDate.ToString();
            }
            catch
            {
                return searchDate.ToString();
            }
        }
    }
}

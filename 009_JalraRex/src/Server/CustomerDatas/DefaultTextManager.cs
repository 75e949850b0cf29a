using System;
using System.Data;
using System.Collections.Generic;
using System.Linq;

using IxtaVik;

namespace JalraRex
{
    /// <summary>
    /// Helps to find translated text
    /// </summary>
    /// <typeparam name="T">the enum of the table's texts</typeparam>
    public class DefaultTextManager<T> where T : struct, IConvertible
    {
        private readonly Type _jockerType;
        private readonly IDictionary<T, string> _defaultTexts = new Dictionary<T, string>();

        /// <summary>
        /// /// Shoulb be called in InitDynamicStatic(TzClientLanguage lang)
        /// </summary>
        /// <param name="jockerType"></param>
        /// <param name="dt">DataTable from dev firm's database. As append rows should be addedd to customer's database</param>
        /// <param name="defaultEnum"></param>
        public DefaultTextManager(Type jockerType, DataTable dt, T defaultEnum)
        {
            if(!typeof(T).IsEnum)
                throw new ArgumentException("T is not enum");
            
            _jockerType = jockerType;

            //init dictionary with empty values
            foreach (T @enum in Enum.GetValues(typeof(T)))
                _defaultTexts.Add(@enum, null);

            var defaultString = string.Empty;
            foreach (DataRow dr in dt.Rows)
            {
                var @enum = (T)dr["textIndex"];
                if (defaultEnum.Equals(@enum))
                    defaultString = (string)dr["text"];
                _defaultTexts[@enum] = (string)dr["text"];
            }
            
            //override null values with default
            foreach (var @enum in _defaultTexts.Keys.ToList())
                if (string.IsNullOrWhiteSpace(_defaultTexts[@enum]))
                    _defaultTexts[@enum] = defaultString;
        }

        public string GetString(T @enum, DataRow dr)
        {
            return TzJokerManager.GetString(_defaultTexts[@enum], _jockerType, dr);
        }

        public string GetString(T @enum, DataTable dt)
        {
            return TzJokerManager.GetString(_defaultTexts[@enum], _jockerType, dt);
        }
    }
}

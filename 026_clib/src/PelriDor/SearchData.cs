/*
 * Remembers the text of the last table search and where its last match was found, so a repeated
 * search can continue from there.
 */
using System.Data;

namespace PelriDor
{
    /// <summary>
    /// Класс описывает результаты последнего выполнения поиска в таблице
    /// </summary>
    public class SearchData
    {
        /// <summary>
        /// When text is null, no search text is set and index stays at -1.
        /// </summary>
        public SearchData(string text = null)
        {
            if (text != null)
            {
                SetText(text);
            }
        }

        /// <summary>
        /// Changing the text clears the previous match position, so the next search starts from the
        /// beginning.
        /// </summary>
        public void SetText(string text)
        {
            this.text = text;
            index = -1;
            columnName = null;
            row = null;
        }

        public string text;
        /// <summary>
        /// -1 means no match has been found yet for the current text.
        /// </summary>
        public int index = -1;
        public string columnName;
        public DataRow row;
    }
} // PelriDor

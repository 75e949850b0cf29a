/*
 * Holds a file path paired with a selected client name as a config record. The parameterless
 * constructor sets both to empty strings, while the two-argument one stores whatever it is given,
 * including null.
 */
using System;
using PelriDor;

namespace PelvaTor
{
    [IxtaVik.TzConfigClass]
    public class TzBeamDictionaryItem
    {
        #region variables
        /// <summary>
        /// Путь к файлу.
        /// </summary>
        public string fileName;

        /// <summary>
        /// Выбранный клиент.
        /// </summary>
        public string clientName;
        #endregion

        #region constructors
        public TzBeamDictionaryItem()
        {
            fileName = String.Empty;
            clientName = String.Empty;
        }

        public TzBeamDictionaryItem(string fileName, string clientName)
        {
            this.fileName = fileName;
            this.clientName = clientName;
        }
        #endregion
    }
}

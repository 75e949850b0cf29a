/*
 * Describes one log file for the log viewer. The constructor splits the file name into a log name
 * and an archive suffix, matches the name against the Description attributes of LogType to find
 * the type, and reads that member's LogVisibility attribute. ToString supplies the caption,
 * CompareTo orders archives with the highest version first, and View hands the file to its viewer.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Reflection;

namespace IxtaVik
{
    /// <summary>
    /// Placed on LogType members; Visible false marks logs of that type as not visible, and a
    /// member without the attribute counts as visible.
    /// </summary>
    public class LogVisibility : Attribute
    {
        public bool Visible { get; set; }

        public LogVisibility(bool visible)
        {
            this.Visible = visible;
        }
    }

    /// <summary>
    /// Информация о лог-файле. Используется главным образом вместе с LogViewer-ом и позволяет выводить
    /// удобные заголовки на вкладках просмотрщика
    /// </summary>
    public class LogInfo : IComparable
    {
        private string _archVersion;

        /// <summary>
        /// Просмотрщик лога, к которому относится этот лог-файл
        /// </summary>
        public LogViewerControl LogViewer { get; set; }

        /// <summary>
        /// Полный путь к лог-файлу
        /// </summary>
        public string FileName { get; private set; }

        /// <summary>
        /// Является ли лог-файл архивным
        /// </summary>
        public bool IsArchive { get; private set; }

        /// <summary>
        /// Тип лога
        /// </summary>
        public LogType Type { get; private set; }

        /// <summary>
        /// Имя лога
        /// </summary>
        public string LogName { get; private set; }

        public bool Visible { get; private set; }

        /// <summary>
        /// Конструктор класса
        /// <param name="FileName">Полный путь к лог-файлу</param>
        /// </summary>
        public LogInfo(string FileName)
        {
            this.FileName = FileName;
            // "app-3.log" gives LogName "app", IsArchive true and version "3", while "app.log"
            // gives a non-archive log. With "a-b-c", the version is "b".
            string[] path = Path.GetFileNameWithoutExtension(FileName).Split('-');
            this.LogName = path[0];
            this.IsArchive = path.Length > 1;

            if (this.IsArchive)
                this._archVersion = path[1];

            this.Type = LogType.Unknown;

            // Every LogType whose Description equals LogName matches and the last one wins; with
            // no match, Type stays Unknown.
            foreach (LogType type in Enum.GetValues(typeof(LogType)))
            {
                if (GetEnumDescription(type) == this.LogName)
                {
                    this.Type = type;
                }
            }

            LogVisibility attribute = TzAttributProvider.GetAttribute<LogVisibility>(Type);
            // Unknown logs are visible too, unless that member carries LogVisibility(false).
            this.Visible = attribute == null || attribute.Visible;
        }

        /// <summary>
        /// Метод возвращает строковое представление данного объекта
        /// (представление лог-файла в основной машине, ком-элементе)
        /// </summary>
        /// <returns>Строковое представление объекта</returns>
        public override string ToString()
        {
            // Unknown logs show their raw name, known non-archive logs show the localized type
            // text, and archives show only their version.
            if (this.Type == LogType.Unknown)
            {
                return this.LogName;
            }
            else
            {
                if (!this.IsArchive)
                {
                    return TzLocalization.GetEnumText(this.Type, false);
                }
                else
                {
                    return this._archVersion;
                }
            }
        }

        public string GetEnumDescription(Enum enumField)
        {
            DescriptionAttribute attribute = GetAttribute(enumField, typeof(DescriptionAttribute)) as DescriptionAttribute;
            if (attribute != null)
            {
                return attribute.Description;
            }
            else
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Looks up the enum member's field by name; a value that is not a single named member,
        /// such as a combined flag, finds no field and yields null.
        /// </summary>
        public static Attribute GetAttribute(Enum enumField, Type attributType)
        {
            MemberInfo mInfo = enumField.GetType().GetField(enumField.ToString());
            if (mInfo != null && Attribute.IsDefined(mInfo, attributType))
            {
                return Attribute.GetCustomAttribute(mInfo, attributType);
            }
            else
            {
                return null;
            }
        }

        public int CompareTo(object obj)
        {
            int thisVersion = int.MinValue;
            int otherVersion = int.MinValue;

            // A missing or non-numeric version counts as int.MinValue, so non-archive logs and odd
            // suffixes sort last.
            if (string.IsNullOrEmpty(this._archVersion) || !int.TryParse(this._archVersion, out thisVersion)) { thisVersion = int.MinValue; }

            LogInfo other = obj as LogInfo;
            if (string.IsNullOrEmpty(other._archVersion) || !int.TryParse(other._archVersion, out otherVersion)) { otherVersion = int.MinValue; }

            // The operands are reversed to sort in descending order: with this version "3" and
            // other "10", 10.CompareTo(3) is positive, so version 10 comes first.
            return otherVersion.CompareTo(thisVersion);
        }

        public void View(object obj)
        {
            // Nothing happens when no viewer is assigned.
            if (this.LogViewer != null)
            {
                LogViewer.ShowLog(this);
            }
        }
    }
}

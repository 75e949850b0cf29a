using System;
using IxtaVik;

namespace PelvaTor
{
    /// <summary>
    /// Schlüssel eines Default-Texts: Joker-Typ (jokerTypeFID) und Nummer des Texts (textIndex) in der Tabelle DefaultText.
    /// TzFormDefaults und TzFormJoker ordnen damit jedem Textfeld seine Zeile zu.
    /// </summary>
    public class TzJokerTypeRecord : IEquatable<TzJokerTypeRecord>
    {
        public TzJokerTypeRecord(TzJokerType jokerType, int recordIndex)
        {
            JokerType = jokerType;
            RecordIndex = recordIndex;
        }

        public TzJokerType JokerType { get; }

        public int RecordIndex { get; }

        public bool Equals(TzJokerTypeRecord other)
        {
            return other != null && other.JokerType == JokerType && other.RecordIndex == RecordIndex;
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as TzJokerTypeRecord);
        }

        public override int GetHashCode()
        {
            return ((int)JokerType * 397) ^ RecordIndex;
        }
    }
}

/*
 * Wraps a TzZipLevel so it converts to and from int and the enum, and shows its localized name
 * through ToString, for example as a list item.
 */
namespace IxtaVik
{
    public class TzZipLevelInfo
    {
        TzZipLevel level;

        public TzZipLevelInfo(TzZipLevel level)
        {
            this.level = level;
        }

        public TzZipLevel Level
        {
            get { return level; }
        }

        public static implicit operator int(TzZipLevelInfo info)
        {
            return (int)info.Level;
        }

        public static explicit operator TzZipLevelInfo(int level)
        {
            // The enum cast does not check the range, so any int yields an instance.
            return new TzZipLevelInfo((TzZipLevel)level);
        }

        public static implicit operator TzZipLevel(TzZipLevelInfo info)
        {
            return info.Level;
        }

        public static explicit operator TzZipLevelInfo(TzZipLevel level)
        {
            return new TzZipLevelInfo(level);
        }

        public override string ToString()
        {
            return TzLocalization.GetEnumText(level);
        }
    
    }
}

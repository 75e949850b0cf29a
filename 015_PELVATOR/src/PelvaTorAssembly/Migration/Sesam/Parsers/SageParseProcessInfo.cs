
namespace Obbenix.Core.Migration.Sesam
{
    /// <summary>
    /// Allows to inform about <see cref="IParseProcess"/> progress.
    /// </summary>
    public class SageParseProcessInfo
    {
        private int _progressValue;
        public int ProgressValue
        {
            get => _progressValue <= 100 ? _progressValue : 100;
            set => _progressValue = value;
        }
    }
}

/*
 * Four thin subclasses of pain_002_001Manager, each taking one version-specific Document type and
 * passing it unchanged to the base constructor, so every version shares the base class's handling.
 */
namespace ZALVILIX
{
    public class pain_002_001_03Manager : pain_002_001Manager
    {
        public pain_002_001_03Manager(ZALVILIX.pain_002_001_03.Document document) : base(document) { }
    }
    public class pain_002_001_03_ch_02Manager : pain_002_001Manager
    {
        /// <summary>
        /// The ch_02 variant has its own Document namespace yet derives from the same base as the
        /// plain versions.
        /// </summary>
        public pain_002_001_03_ch_02Manager(ZALVILIX.pain_002_001_03_ch_02.Document document) : base(document) { }
    }
    public class pain_002_001_04Manager : pain_002_001Manager
    {
        public pain_002_001_04Manager(ZALVILIX.pain_002_001_04.Document document) : base(document) { }
    }
    public class pain_002_001_10Manager : pain_002_001Manager
    {
        public pain_002_001_10Manager(ZALVILIX.pain_002_001_10.Document document) : base(document) { }
    }
}

/*
 * Language record holding a code and a name, both fixed at construction.
 */
namespace Obbenix.Core.Migration.Model
{
    public class Language
    {
        public Language(string code, string name)
        {
            Code = code;
            Name = name;
        }

        public string Code { get; }
        public string Name { get; }
    }
}

/*
 * Returns one output parameter as a name and a string value.
 */
namespace Com.Priterel.InfoShareService.Json {
    public class OutputParameterResultContract{
        public string Name;
        public string Value;
    }
}

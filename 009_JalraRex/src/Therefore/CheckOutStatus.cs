/*
 * Carries a document's check-out state code and another user's name.
 */
using Newtonsoft.Json;
namespace Therefore
{
    public class CheckOutStatus
    {
        public int CheckOutState { get; set; }
        public string SomebodyElseName { get; set; }
    }
}

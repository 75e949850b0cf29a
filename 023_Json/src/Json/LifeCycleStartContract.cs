/*
 * Names a life cycle and gives the id of the state it starts in.
 */
namespace Com.Priterel.InfoShareService.Json {
    public class LifeCycleStartContract{
        public string Id;
        public StringGlobalContract Name;
        public string StartLifeCycleStateId;
    }
}

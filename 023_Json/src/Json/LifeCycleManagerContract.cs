/*
 * Records an object's current life cycle and state, start and end dates as strings, the state ids
 * it may move to next, and the protections that apply.
 */
namespace Com.Priterel.InfoShareService.Json {
    public class LifeCycleManagerContract{
        public string LifeCycleId;
        public string LifeCycleStateId;
        public string LifeCycleStartDate;
        public string LifeCycleEndDate;
        public string[] NextLifeCycleStates;
        public string CheckOutLifeCycleStateId;
        public string NextAutomaticLifeCycleStateId;
        public LifeCycleStateProtectionContract[] LifeCycleProtections;
    }
}

/*
 * Defines one life cycle state by id, name and key, with its protections, the next info store, and
 * the ids of states reachable next, on check-out or automatically.
 */
namespace Com.Priterel.InfoShareService.Json {
    public class LifeCycleStateContract{
        public string Id;
        public StringGlobalContract Name;
        public string Key;
        public string NextInfoStoreId;
        public LifeCycleStateProtectionContract[] LifeCycleProtections;
        public string[] NextAllowedLifeCycleStateIds;
        public string NextCheckOutLifeCycleStateId;
        public string NextAutomaticLifeCycleStateId;
    }
}

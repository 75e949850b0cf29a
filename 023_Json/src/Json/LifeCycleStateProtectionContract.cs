/*
 * Lists which changes a protection blocks, one bool per kind of change, and whether to delete
 * after expiry.
 */
namespace Com.Priterel.InfoShareService.Json {
    public class LifeCycleStateProtectionContract{
        public string Id;
        /// <summary>
        /// The duration is a raw long tick count, not a TimeSpan.
        /// </summary>
        public long ProtectionDurationTicks;
        public bool ProtectCheckOut;
        public bool ProtectContentChange;
        public bool ProtectPropertyChange;
        public bool ProtectAnnotationChange;
        public bool ProtectProtectionDomainChange;
        public bool ProtectDelete;
        public bool DeleteAfterExpiration;
    }
}

/*
 * Two modes, AccSync and CamtReports, that IPostingsPreviewControl.InitPreviewControl takes.
 */
namespace AccountingSynchronization {
    public enum SyncManagerMode {
        AccSync,
        CamtReports
    }
}

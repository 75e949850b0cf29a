namespace IxtaVik
{
    public enum TzSettingsKey
    {
        withPass = 0,
        withLocal,
        withBackupInfo,
        withBackupPath,
        withBackups,
        withChecked,
        withRestoreAction,
        withIsSetInactiveUsers,
        withoutDatabases,
    }
}
